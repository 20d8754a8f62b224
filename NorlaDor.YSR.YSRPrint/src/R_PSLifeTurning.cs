/*
 * Builds a patient list report. SetData casts the argument to clsLifeTurning, binds its table,
 * checks the ADDRESS field with IsRowChangeNecessary, hides the columns the auth table marks with
 * AUTH "0", and binds nine detail fields. It then writes a year caption and an age-band caption
 * from the search condition. When chgrow is true, every detail row is made taller and the address
 * wraps. clsLifeTurning carries the table, condition and caption into the report.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 생년월일 환자 리스트
    /// </summary>
    public class R_PSLifeTurning : YSRGenReport
    {
        /// <summary>
        /// usePosition is set before SetData, so it already holds the caller's value while the
        /// report is built.
        /// </summary>
        public R_PSLifeTurning(object _ds, string _position)
        {
            usePosition = _position;
            use_ar = SetData(_ds);
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_LifeTurning ar = new rep_FStatReps_LifeTurning();
            clsLifeTurning ds = (clsLifeTurning)ads;

            ar.DataSource = ds.P_Ds;
            // chgrow depends on the ADDRESS control's designed font size and the value 2. It is
            // read only at the end of SetData.
            bool chgrow = IsRowChangeNecessary("ADDRESS",ar.ADDRESS.Font.Size,2,ar);
            DataTable dt = new DataTable();
            dt = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = ds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // An auth row with AUTH "0" and COL equal to the column name, compared
                        // case-sensitively, hides the detail control of that name and the header
                        // control of the lower-cased name. For example, COL "TEL2" hides detail
                        // TEL2 and header tel2.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    ar.Detail.Controls[k].Visible = false;
                                }
                                if (ar.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    ar.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // The first matching auth row is enough for a column, and later rows
                            // for it are skipped.
                            break;

                        }
                    }
                }
            }
            ar.CNO.DataField = "CNO";
            ar.PATIENT.DataField = "PATIENT";
            ar.PREGI.DataField = "PREGI";
            ar.TEL.DataField = "TEL";
            ar.TEL2.DataField = "TEL2";
            ar.ADDRESS.DataField = "ADDRESS";
            ar.POSTNUM.DataField = "POSTNUM";
            ar.GUMJIN.DataField = "GUMJIN";
            ar.KTFLAG.DataField = "KTFLAG";
            // StartDate must be text that Convert.ToDateTime can parse, or a FormatException is
            // thrown. Only the four-digit year is printed.
            ar.lblSearchDate.Text = "[조 회 년 도] " + System.Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy");
            // The age caption prints AddVal2, then the word "이상", then AddVal1 in parentheses, all
            // taken as stored in the condition.
            ar.lblSubCap.Text = "연 령 대 : " + ds.m_Condi.AddVal2 +" 이상(" +ds.m_Condi.AddVal1+")" ;
            // When chgrow is true, every detail control is set to height 0.45 so the row can hold
            // the wrapped address.
            if (chgrow)
            {
                for (int k = 0; k < ar.Detail.Controls.Count; k++)
                {
                    ar.Detail.Controls[k].Height = Convert.ToSingle(0.45);
                    if (ar.Detail.Controls[k].Name == "ADDRESS")
                    {
                        // ADDRESS receives the complete style string: left alignment, 8pt font,
                        // middle vertical alignment and multi-line text.
                        ar.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
                    }
                }
            }
            return ar;
        }

    }
    /// <summary>
    /// Holds the table, search condition and caption for R_PSLifeTurning. The constructor stores
    /// them as given.
    /// </summary>
    public class clsLifeTurning
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }
        string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsLifeTurning(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
