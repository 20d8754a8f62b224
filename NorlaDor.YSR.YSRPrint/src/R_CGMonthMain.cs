/*
 * Produces the monthly totals ActiveReport from a clsCGMonthMain holder. The constructor hands the
 * holder to SetData, which binds P_Ds and applies the column permissions from GetColumnAuth to
 * detail fields and lower-cased header labels. It then binds six fields and writes the month and
 * the outpatient or inpatient scope into header labels. The report and the position string end up
 * in the inherited use_ar and usePosition.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Builds the monthly claim totals report grouped by GUBUN, with insurance, aid, public and
    /// summed columns.
    /// </summary>
    public class R_CGMonthMain : YSRGenReport
    {   
        public R_CGMonthMain(object _ds, string _position)
        {
            // The report is built before the position is stored, and an exception in SetData stops
            // the construction.
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGMonthMain RepDocument = new rep_FStatReps_CGMonthMain();
            // Passing any other holder type throws InvalidCastException at this cast.
            clsCGMonthMain objList = (clsCGMonthMain)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // A table with no columns skips every permission check, leaving all fields and labels
            // visible.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // ToString on a DBNull AUTH or COL gives an empty string, so such a row
                        // never matches and hides nothing.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail controls match the exact column name, so column AREA hides
                            // field AREA while the header loop below looks for label area.
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                            }
                            for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                            {
                                // Header labels are matched by the lower-cased column name among
                                // the header's own controls.
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Only the first AUTH "0" row for a column is acted on.
                            break;
                        }
                    }
                }
            }
            // These bindings run after the hiding pass, so a hidden field is still bound to its
            // column.
            RepDocument.AP.DataField = "AP";
            RepDocument.AREA.DataField = "AREA";
            RepDocument.BOHO.DataField = "BOHO";
            RepDocument.PUBLIC.DataField = "PUBLIC";
            RepDocument.SUM.DataField = "SUM";
            RepDocument.GUBUN.DataField = "GUBUN";

            // Only the month is shown, for example 2024-03.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            // Outpatient or inpatient scope goes in the condition line; an enOutIn value outside
            // the three handled leaves it empty.
            if (objList.m_Condi.OutIn == enOutIn.All)
            {
                RepDocument.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (objList.m_Condi.OutIn == enOutIn.Out)
            {
                RepDocument.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (objList.m_Condi.OutIn == enOutIn.In)
            {
                RepDocument.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                // An unhandled scope value clears the label instead of leaving its designed text.
                RepDocument.lblSearchCondi.Text = "";
            }
            // The constructor keeps the returned report in use_ar.
            return RepDocument;
        }
    }
}
