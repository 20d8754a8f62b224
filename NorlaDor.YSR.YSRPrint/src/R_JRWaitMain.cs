/*
 * Builds a printable report from a table of rows and a search condition. SetData casts the passed
 * object to clsJRWaitMain and binds its table to a new rep_FStatReps_JRWaitMain layout. It hides
 * the controls of columns that the condition's column-authority table marks with AUTH "0", then
 * binds ten fields by name and writes the searched date range into a label. clsJRWaitMain only
 * carries the table, the condition and a sub caption.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRWaitMain : YSRGenReport
    {

        /// <summary>
        /// SetData throws InvalidCastException unless _ds is a clsJRWaitMain. The report is built
        /// before usePosition is assigned, and this SetData does not read usePosition.
        /// </summary>
        public R_JRWaitMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            clsJRWaitMain useDs = (clsJRWaitMain)ads;
               rep_FStatReps_JRWaitMain rpt = new rep_FStatReps_JRWaitMain();

            rpt.DataSource = useDs.P_Ds;
            System.Data.DataTable auth;
            auth = YSRQueryCom.GetColumnAuth(useDs.m_Condi);

            if (useDs.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < useDs.P_Ds.Columns.Count; i++)
                {

                    System.Data.DataColumn field = useDs.P_Ds.Columns[i];

                    for (int j = 0; j < auth.Rows.Count; j++)
                    {
                        System.Data.DataRow ro = auth.Rows[j];
                        // A column is hidden when the first authority row pairing its exact,
                        // case-sensitive name with AUTH "0" is found. The Detail control with that
                        // name and the header control with the lower-case name are hidden, and the
                        // break ends the search for that column.
                        if (ro["AUTH"].ToString() == "0" && ro["COL"].ToString() == field.ColumnName)
                        {
                            for (int k = 0; k < rpt.Detail.Controls.Count; k++)
                            {
                                if (rpt.Detail.Controls[k].Name == field.ColumnName) rpt.Detail.Controls[k].Visible = false;
                                if (rpt.PageHeader.Controls[k].Name == field.ColumnName.ToLower()) rpt.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            //Control 지정하기
            //bind
            rpt.JSDATE.DataField = "JSDATE";
            // JSDATE and the nine other fields are each bound to the column of the same name, so
            // renaming a column in the query means renaming it here too.
            rpt.AVGTOTWAIT.DataField = "AVGTOTWAIT";
            rpt.MAXTOTWAIT.DataField = "MAXTOTWAIT";
            rpt.MINTOTWAIT.DataField = "MINTOTWAIT";
            rpt.AVGJINWAIT.DataField = "AVGJINWAIT";
            rpt.MAXJINWAIT.DataField = "MAXJINWAIT";
            rpt.MINJINWAIT.DataField = "MINJINWAIT";
            rpt.AVGSUNABWAIT.DataField = "AVGSUNABWAIT";
            rpt.MAXSUNABWAIT.DataField = "MAXSUNABWAIT";
            rpt.MINSUNABWAIT.DataField = "MINSUNABWAIT";

            // The two condition dates are joined with a tilde as they are, without formatting.
            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;



             return rpt;
        }
        #endregion
    }


    /// <summary>
    /// Carries the DataTable and search condition that SetData reads through P_Ds and m_Condi.
    /// </summary>
    public class clsJRWaitMain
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
        public clsJRWaitMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
