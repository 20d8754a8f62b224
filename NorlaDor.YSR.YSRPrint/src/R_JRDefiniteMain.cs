/*
 * Builds the JRDefiniteMain report from a prepared data table. The caller wraps the table, search
 * condition and caption in clsJRDefiniteMain, and the R_JRDefiniteMain constructor passes that
 * object to SetData, which returns the configured report stored in use_ar. SetData binds the
 * table, hides columns whose rights row has AUTH "0", binds the JSDATE and JSCNT fields and writes
 * the search period into the header.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports; 

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRDefiniteMain : YSRGenReport
    {

        public R_JRDefiniteMain(object _ds, string _position)
        {
            // SetData runs before usePosition is assigned; SetData here does not read usePosition,
            // so this order does not change the report.
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            // The cast throws InvalidCastException unless the caller passed a clsJRDefiniteMain;
            // P_Ds must also be non-null, since its Columns are read below.
            clsJRDefiniteMain useDs = (clsJRDefiniteMain)ads;
            rep_FStatReps_JRDefiniteMain rpt = new rep_FStatReps_JRDefiniteMain();

            rpt.DataSource = useDs.P_Ds;
            System.Data.DataTable auth;
            auth = YSRQueryCom.GetColumnAuth(useDs.m_Condi);

            // For each data column, the rights rows are scanned until one has AUTH "0" with a
            // matching COL; rows with any other AUTH value leave the column visible.
            if (useDs.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < useDs.P_Ds.Columns.Count; i++)
                {

                    System.Data.DataColumn field = useDs.P_Ds.Columns[i];

                    for (int j = 0; j < auth.Rows.Count; j++)
                    {
                        System.Data.DataRow ro = auth.Rows[j];
                        // Columns are hidden by data column name; detail controls may carry
                        // an LB prefix in front of that name.
                        if (ro["AUTH"].ToString() == "0" && ro["COL"].ToString() == field.ColumnName)
                        {
                            for (int k = 0; k < rpt.Detail.Controls.Count; k++)
                            {
                                // Here detail controls are named LBJSDATE and similar, so a rights
                                // row for JSDATE matches them through the LB prefix.
                                if (rpt.Detail.Controls[k].Name == field.ColumnName || rpt.Detail.Controls[k].Name == "LB" + field.ColumnName) rpt.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < rpt.PageHeader.Controls.Count; k++)
                            {
                                if (rpt.PageHeader.Controls[k].Name == field.ColumnName.ToLower()) rpt.PageHeader.Controls[k].Visible = false;
                            }
                            // Stops at the first hiding row, so a repeated rights row for the same
                            // column adds nothing.
                            break;
                        }
                    }
                }
            }
            //Control 지정하기
            //bind
            rpt.LBJSDATE.DataField = "JSDATE";
            // Fields are bound after the hiding pass, so a hidden control keeps its binding and
            // only stops showing.
            rpt.LBJSCNT.DataField = "JSCNT";

            // The period is joined with no spaces, so a StartDate A and an EndDate B print as "[조
            // 회 일] A~B".
            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;

            return rpt;
        }
        #endregion
    }


    /// <summary>
    /// Carries the input for R_JRDefiniteMain: the data table, the search condition used for the
    /// rights lookup and the period label, and a caption string, each settable after construction.
    /// </summary>
    public class clsJRDefiniteMain
    {
        System.Data.DataTable useDs = null;
        YSRStatSearchCondi aCondi = null;
        string aSubCap = string.Empty;

        public System.Data.DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        public clsJRDefiniteMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
