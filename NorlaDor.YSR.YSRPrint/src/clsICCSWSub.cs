/*
 * Carries a DataTable, a search condition and a caption into R_ICCSWSub, which builds a configured
 * rep_FStatReps_ICCSWSub. SetData casts the object argument back to clsICCSWSub and binds the
 * table to the report. Before anything else, it asks the base class's IsRowChangeNecessary about
 * the ADDRESS field at that control's font size and the LABELMAX length. The answer is held until
 * the end, where a true result makes every Detail control taller and lets ADDRESS wrap over
 * several lines. In between, SetData hides denied columns, maps the patient and amount fields, and
 * writes the period and outpatient/inpatient labels.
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
    /// Holder whose constructor stores the table, condition and caption unchecked; the properties
    /// read and replace the same fields.
    /// </summary>
    public  class clsICCSWSub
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

        public clsICCSWSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
       {
           useDs = _ds;
           aCondi = _Condi;
           aSubCap = _SubCap;
       }
    }

   public class R_ICCSWSub : YSRGenReport
    {
       /// <summary>
       /// Here usePosition is assigned before SetData runs, the reverse of the other report classes
       /// in these files, so any base-class code that SetData reaches sees the position already
       /// set.
       /// </summary>
       public R_ICCSWSub(object _ds, string _position)
       {
           usePosition = _position;
           use_ar = SetData(_ds);
       }

        /// <summary>
        /// P_Ds and m_Condi are dereferenced without checks, so both must be non-null; each call
        /// creates a fresh report instance.
        /// </summary>
        ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICCSWSub rpt = new rep_FStatReps_ICCSWSub();
            clsICCSWSub OutData = (clsICCSWSub)ads;

            rpt.DataSource = OutData.P_Ds;

            #region "Address가 길경우 Row확장"
            // The check uses rpt.ADDRESS.Font.Size and the LABELMAX length from ROWLENGTH. It runs
            // before column hiding and field binding, and its result is applied only in the region
            // at the end of this method.
            bool aIsRowChange = IsRowChangeNecessary("ADDRESS", rpt.ADDRESS.Font.Size, (int)ROWLENGTH.LABELMAX, rpt);
            #endregion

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

                        // Names match exactly and case-sensitively, and only the first denying row
                        // for a column acts before the break. Example: a column "ADDRESS" with a
                        // row where AUTH is "0" and COL is "ADDRESS" hides the Detail control
                        // "ADDRESS" and the header control "address".
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                            {
                                if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                                {
                                    rpt.Detail.Controls[aContCnt].Visible = false;
                                }
                            }
                            for (int aContCnt = 0; aContCnt < rpt.PageHeader.Controls.Count; aContCnt++)
                            {
                                // The header side compares against the lower-cased column name, so
                                // only header controls with lower-case names are hidden.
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

            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.OUTIN.DataField = "OUTIN";
            rpt.PREGI.DataField = "PREGI";
            rpt.TEL.DataField = "TEL";
            rpt.TEL2.DataField = "TEL2";
            rpt.ADDRESS.DataField = "ADDRESS";
            rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.CHUNGGU.DataField = "CHUNGGU";
            rpt.BONNGY.DataField = "BONNGY";
            rpt.BONGY.DataField = "BONGY";
            rpt.RECVMONEY.DataField = "RECVMONEY";



            // StartDate and EndDate are joined exactly as they are stored, with no date
            // formatting.
            rpt.lblSearchDate.Text = "[조 회 기 간] " + OutData.m_Condi.StartDate + "~" + OutData.m_Condi.EndDate;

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

            #region "Address가 길경우 Row확장"
            // When the check is true, every Detail control, hidden ones included, gets a height of
            // 0.45 so the whole row grows evenly. ADDRESS also gets a left-aligned, 8pt, multiline
            // style so long text wraps inside the taller row.
            if (aIsRowChange)
            {

                for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                {
                    rpt.Detail.Controls[aContCnt].Height = 0.45f;

                    // The style is applied through rpt.ADDRESS directly; the name test only
                    // decides when, so it runs once for each Detail control named "ADDRESS".
                    if (rpt.Detail.Controls[aContCnt].Name == "ADDRESS")
                    {
                        rpt.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
                    }
                }



            }
            #endregion

            return rpt;
        }
    }
}
