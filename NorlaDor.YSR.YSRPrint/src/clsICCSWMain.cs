/*
 * Carries a DataTable, a YSRStatSearchCondi and a caption string into R_ICCSWMain, which turns
 * them into a configured rep_FStatReps_ICCSWMain. The caller wraps the data in a clsICCSWMain and
 * passes it as a plain object, and SetData casts it back, so any other type throws
 * InvalidCastException. SetData binds the table to the report, hides the columns that the
 * authority table denies, and maps the summary fields. It then fills the period label and the
 * outpatient/inpatient label. The finished report goes into the base class's use_ar, and the
 * position string goes into usePosition.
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
    /// Holder whose constructor stores all three arguments as given, with no null checks; the
    /// properties read and replace the same fields.
    /// </summary>
    public  class clsICCSWMain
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
       public clsICCSWMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
       {
           useDs = _ds;
           aCondi = _Condi;
           aSubCap = _SubCap;
       }
    }

   public class R_ICCSWMain : YSRGenReport
    {
       /// <summary>
       /// The report is built and stored in use_ar first; usePosition is assigned only after
       /// SetData returns.
       /// </summary>
       public R_ICCSWMain(object _ds, string _position)
       {
           use_ar = SetData(_ds);
           usePosition = _position; 
       }


        /// <summary>
        /// Builds a new report instance on each call, so each R_ICCSWMain owns its own report; P_Ds
        /// and m_Condi are dereferenced without checks, so both must be non-null.
        /// </summary>
        ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICCSWMain rpt = new rep_FStatReps_ICCSWMain();
            clsICCSWMain OutData = (clsICCSWMain)ads;

            rpt.DataSource = OutData.P_Ds;

            #region"항목별 컬럼 출력여부"
            System.Data.DataTable authDT = new System.Data.DataTable();

            // Each row of the authority table supplies an AUTH value and a COL value; a row with
            // AUTH "0" marks the column named in COL for hiding.
            authDT = YSRQueryCom.GetColumnAuth(OutData.m_Condi);

            if (OutData.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < OutData.P_Ds.Columns.Count; i++)
                {
                    DataColumn DtCol = OutData.P_Ds.Columns[i] as DataColumn;

                    for (int j = 0; j < authDT.Rows.Count; j++)
                    {
                        DataRow dr = authDT.Rows[j] as DataRow;

                        // Column names are matched exactly and case-sensitively. The break stops
                        // at the first denying row, so duplicate rows for one column change
                        // nothing. Example: a P_Ds column "PACNT" with a row where AUTH is "0" and
                        // COL is "PACNT" hides the Detail control "PACNT" and the header control
                        // "pacnt".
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
                                // Header controls are compared with the lower-cased column name,
                                // so only header controls named in lower case can be hidden this
                                // way.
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



            // Each control is bound to the P_Ds column that has the same name.
            rpt.CSWGUBUN.DataField = "CSWGUBUN";
            rpt.PACNT.DataField = "PACNT";
            rpt.SUMTOTJINRYOBI.DataField = "SUMTOTJINRYOBI";
            rpt.SUMCHUNGGU.DataField = "SUMCHUNGGU";
            rpt.SUMBONNGY.DataField = "SUMBONNGY";
            rpt.SUMBONGY.DataField = "SUMBONGY";
            rpt.SUMRECVMONEY.DataField = "SUMRECVMONEY";
            

            rpt.lblSearchDate.Text = "[조 회 기 간] " + OutData.m_Condi.StartDate + "~" + OutData.m_Condi.EndDate;
            // Only the three enOutIn values All, Out and In produce a label; any other value
            // leaves lblSearchCondi empty.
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
