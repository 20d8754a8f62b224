/*
 * Builds the list of pregnant patients by expected delivery date, using the
 * rep_FStatReps_PSDeliverySCHE layout and data from a clsDeliverySCHE holder. SetData casts the
 * argument, binds its DataTable and hides the columns the authority table blocks, then binds
 * eleven patient and pregnancy fields. The header then shows either the delivery date range or the
 * chosen pregnancy week, followed by the reference date, the department and a clinic or doctor
 * filter derived from the condition's Cli value. The constructor stores the report in use_ar and
 * the print position in usePosition.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 분만예정일별 임신부명단 레포트
    /// </summary>
    public class R_PSDeliverySCHE : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsDeliverySCHE, or SetData's cast throws InvalidCastException.
        /// </summary>
        public R_PSDeliverySCHE(object _ds, string _position)
        {
            use_ar       = SetData(_ds);
            usePosition  = _position ;
        }

        /// <summary>
        /// 레포트 출력할 data를 view와 매칭 시키는 method
        /// </summary>
        /// <param name="ds">orginal ds</param>
        /// <returns>ActiveReport</returns>  
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSDeliverySCHE ar = new rep_FStatReps_PSDeliverySCHE();
            clsDeliverySCHE ids = (clsDeliverySCHE)ads;
            ar.DataSource = ids.P_Ds ;

            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // Authority rows are looked up with the same search condition. A row with AUTH "0" and
            // a matching COL hides that column.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        // The match is exact and case-sensitive. The break stops at the first
                        // hiding row for each column.
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                // Detail controls are matched by the exact column name, e.g.
                                // "TEL".
                                if (ar.Detail.Controls[k].Name == dr_result.ColumnName)
                                    ar.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < ar.PageHeader.Controls.Count; k++)
                            {
                                // Header labels use the lower-case column name, e.g. "tel" for
                                // TEL, and are looked up among the page header's own controls.
                                if (ar.PageHeader.Controls[k].Name == dr_result.ColumnName.ToLower())
                                    ar.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion

            // Bindings are assigned after hiding, so hidden controls stay bound but unseen. The
            // result table must provide all eleven column names.
            ar.CNO.DataField = "CNO";
            ar.UNAME.DataField = "UNAME";
            ar.JINRYOSIL.DataField = "JINRYOSIL";
            ar.PGWEEK.DataField = "PGWEEK";
            ar.PATIENT.DataField = "PATIENT";
            ar.FATHER.DataField = "FATHER";
            ar.PREGI.DataField = "PREGI";
            ar.TEL.DataField = "TEL";
            ar.LASTVISIT.DataField = "LASTVISIT";
            ar.LMP.DataField = "LMP";
            ar.EDC.DataField = "EDC";

            #region 코딩추가(2005.2.11) : 분만경과일 보여지도록
            // When rbStandEdc is true, the header shows the date range. Otherwise it shows the
            // pregnancy week filter.
            if (ids.m_Condi.rbStandEdc == true)
            {
                ar.lbPregDateTxt.Text = "분만 예정일 : ";
                ar.lbPregDate.Text = ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;
            }
            else
            {
                ar.lbPregDateTxt.Text = "임신 주차 : ";
                // A cbxPgWeek of 0 shows "전체" and 41 shows "41주 이상". Any other value is printed
                // with "주", e.g. 12 gives "12주".
                if (ids.m_Condi.cbxPgWeek == 0)
                    ar.lbPregDate.Text = "전체";
                else if (ids.m_Condi.cbxPgWeek == 41)
                    ar.lbPregDate.Text = "41주 이상";
                else
                    ar.lbPregDate.Text = Convert.ToString(ids.m_Condi.cbxPgWeek) + "주";
            }
            // StandDate is printed as is.
            ar.lbStandardDate.Text = ids.m_Condi.StandDate;
            // The department label uses UBString.GetEnumDesc on UDept.
            ar.lbUdept.Text = UBString.GetEnumDesc(ids.m_Condi.UDept);
            // With Cli set to All, both filter labels are cleared.
            if (ids.m_Condi.Cli == enCli.All)
            {
                ar.lbJinryosilGubunTxt.Text = "";
                ar.lbJinryosilGubun.Text = "";
            }
            else if(((int)ids.m_Condi.Cli + 1) == (int)enCli.담당의별)
            {
                // The label describes the enum member one past Cli. If that member is 담당의별, the
                // value shown is UserName. For example, a Cli whose integer is one less than 담당의별
                // prints that member's description, then ":", then UserName.
                ar.lbJinryosilGubunTxt.Text = UBString.GetEnumDesc((enCli)((int)ids.m_Condi.Cli + 1)) + ":";
                ar.lbJinryosilGubun.Text = ids.m_Condi.UserName;
            }
            else
            {
                // For every other Cli, the label again uses the next member's description, and the
                // value comes from SubValue.
                ar.lbJinryosilGubunTxt.Text = UBString.GetEnumDesc((enCli)((int)ids.m_Condi.Cli + 1)) + ":";
                ar.lbJinryosilGubun.Text = ids.m_Condi.SubValue;
            }
            #endregion                 

            return ar;
        }
    }

    /// <summary>
    /// 분만예정일별 임신부명단 리포트글 출력할 data class
    /// </summary>
    public class clsDeliverySCHE
    {
        /// <summary>
        /// The holder keeps the caller's references. SetData reads several condition members, so
        /// m_Condi must not be null.
        /// </summary>
        private DataTable useDs = null;
        private YSRStatSearchCondi aCondi = null;

        public DataTable P_Ds
        {
            get { return this.useDs; }
            set { this.useDs = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return this.aCondi; }
            set { this.aCondi = value; }
        }

        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return this.aSubCap; }
            set { this.aSubCap = value; }
        }

        /// <summary>
        /// The arguments are stored unchanged. _SubCap is not read by this report.
        /// </summary>
        public clsDeliverySCHE(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            this.useDs      = _ds;
            this.aCondi     = _Condi;
            this.aSubCap    = _SubCap;
        }
    }
}
