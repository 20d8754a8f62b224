/*
 * Carries a DataTable, a search condition and a caption into R_ICCreditCardMain, which casts the
 * object argument back and builds a configured rep_FStatReps_ICCreditCardMain. SetData binds the
 * table and hides the columns the authority table denies. It then binds fifteen Detail controls to
 * their columns, labels the month taken from StartDate, and fills the outpatient/inpatient label.
 * The report goes into use_ar, and the position string goes into usePosition afterwards.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

using System.Drawing.Printing;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Holder whose constructor stores the three arguments unchecked; the properties read and
    /// replace the same fields.
    /// </summary>
    public  class clsICCreditCardMain
    {
        System.Data.DataTable useDs;
        YSRStatSearchCondi aCondi;
        public System.Data.DataTable P_Ds
        {
            set { useDs = value; }
            get { return useDs; }
        }

        public YSRStatSearchCondi m_Condi
        {
            set { aCondi = value; }
            get { return aCondi; }
        }
        public string m_SubCap
        {
            set { aSubCap = value; }
            get { return aSubCap; }
        }

        private string aSubCap = string.Empty;

        public clsICCreditCardMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    public  class R_ICCreditCardMain : YSRGenReport
    {
        public R_ICCreditCardMain(object _ds, string _position)
       {
           // SetData runs before usePosition is assigned, so nothing it reaches sees the new
           // position.
           use_ar = SetData(_ds);
           usePosition = _position;
       }


        /// <summary>
        /// 데이타소스와 파라미터를 세팅하고 순수 ActiveReport를 넘겨준다
        /// </summary>
        ActiveReport SetData(object ads)
        {
            // P_Ds and m_Condi are dereferenced without checks, so both must be non-null; each
            // call creates a new report instance.
            rep_FStatReps_ICCreditCardMain rpt = new rep_FStatReps_ICCreditCardMain();
            clsICCreditCardMain OutData = (clsICCreditCardMain)ads;

            rpt.DataSource = OutData.P_Ds;

            #region"항목별 컬럼 출력여부"
            System.Data.DataTable authDT = new System.Data.DataTable();

            authDT = YSRQueryCom.GetColumnAuth(OutData.m_Condi);

            if (OutData.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < OutData.P_Ds.Columns.Count; i++)
                {
                    DataColumn DtCol = OutData.P_Ds.Columns[i] as DataColumn;

                    for (int j = 0; j < authDT.Rows.Count; j++)
                    {
                        DataRow dr = authDT.Rows[j] as DataRow;

                        // Names are compared exactly and case-sensitively, and the break keeps
                        // only the first denying row for each column.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                        {
                            for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                            {
                                if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                                {
                                    rpt.Detail.Controls[aContCnt].Visible = false;
                                }

                                // The header control examined is the one at the same position as
                                // the current Detail control, indexed with the Detail counter and
                                // bounded by the Detail count; it is hidden when its name equals
                                // the lower-cased column name.
                                if (rpt.PageHeader.Controls[aContCnt].Name == DtCol.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[aContCnt].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }

            }

            #endregion



            // Control names carry a D prefix, and some differ further from their columns: DBonin
            // reads TBONGY and DBigeub reads TBONNGY. For these, the bound column name is not the
            // control name, which matters when matching names during column hiding.
            rpt.DDAY.DataField = "DAY";
            rpt.DAMEX.DataField = "AMEX";
            rpt.DBC.DataField = "BC";
            rpt.DDONGYANG.DataField = "DONGYANG";
            rpt.DETC.DataField = "ETC";
            rpt.DKEB.DataField = "KEB";
            rpt.DKOOKMIN.DataField = "KOOKMIN";
            rpt.DLG.DataField = "LG";
            rpt.DSAMSUNG.DataField = "SAMSUNG";
            rpt.DSHINHAN.DataField = "SHINHAN";
            rpt.DDAYSUM.DataField = "DAYSUM";
            rpt.DHYUNDAI.DataField = "HYUNDAI";
            rpt.DLOTTE.DataField = "LOTTE";
            rpt.DBonin.DataField = "TBONGY";
            rpt.DBigeub.DataField = "TBONNGY";        
              


            // Only the month is shown: StartDate goes through Convert.ToDateTime, which throws if
            // the value cannot be converted, and is then formatted as yyyy-MM. EndDate does not
            // appear in this label.
            rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(OutData.m_Condi.StartDate).ToString("yyyy-MM");

            // Only All, Out and In produce a label; any other enOutIn value leaves lblSearchCondi
            // empty.
            if (OutData.m_Condi.OutIn == enOutIn.All)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (
                OutData.m_Condi.OutIn == enOutIn.Out)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (
 OutData.m_Condi.OutIn == enOutIn.In)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rpt.lblSearchCondi.Text = "";
            }

            return rpt;

        }
    }
}
