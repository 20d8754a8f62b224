/*
 * Builds the JRVacStatMain report, a table with count columns ONE through NINE, ETC and SUM
 * alongside VCODE and VNAME. The R_JRVacStatMain constructor passes the clsJRVacStatMain wrapper
 * to SetData. SetData binds the data table and hides any column whose rights row has AUTH "0",
 * matching the detail control by exact name and the header label by lowercase name. It then binds
 * the thirteen fields and fills the search-period label.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;


using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRVacStatMain : YSRGenReport
    {

        public R_JRVacStatMain(object _ds, string _position)
        {
            // The report is built before usePosition is set; SetData does not use it.
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            // Throws InvalidCastException if the object is not a clsJRVacStatMain.
            clsJRVacStatMain useDs = (clsJRVacStatMain)ads;
              rep_FStatReps_JRVacStatMain rpt = new rep_FStatReps_JRVacStatMain();

            // Binding happens first; hiding columns changes only visibility, not the data source.
            rpt.DataSource = useDs.P_Ds;
            System.Data.DataTable auth;
            auth = YSRQueryCom.GetColumnAuth(useDs.m_Condi);

            // The guard only skips the loop when the table has no columns; a null P_Ds throws
            // here.
            if (useDs.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < useDs.P_Ds.Columns.Count; i++)
                {

                    System.Data.DataColumn field = useDs.P_Ds.Columns[i];

                    // Each data column is checked against every rights row until a hiding row is
                    // found, so the work grows with the number of columns times the number of
                    // rights rows.
                    for (int j = 0; j < auth.Rows.Count; j++)
                    {
                        System.Data.DataRow ro = auth.Rows[j];
                        // String comparison is exact, so COL must match the DataColumn name in
                        // case.
                        if (ro["AUTH"].ToString() == "0" && ro["COL"].ToString() == field.ColumnName)
                        {
                            for (int k = 0; k < rpt.Detail.Controls.Count; k++)
                            {
                                if (rpt.Detail.Controls[k].Name == field.ColumnName) rpt.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < rpt.PageHeader.Controls.Count; k++)
                            {
                                // The header label must be named in lowercase, for example "one"
                                // for column ONE, or it stays visible.
                                if (rpt.PageHeader.Controls[k].Name == field.ColumnName.ToLower()) rpt.PageHeader.Controls[k].Visible = false;
                            }
                            // Leaves the rights scan for this column once it is hidden.
                            break;
                        }
                    }
                }
            }
            //Control 지정하기
            //bind
            rpt.ONE.DataField = "ONE";
            rpt.TWO.DataField = "TWO";
            rpt.THREE.DataField = "THREE";
            rpt.FOUR.DataField = "FOUR";
            rpt.FIVE.DataField = "FIVE";
            rpt.SIX.DataField = "SIX";
            rpt.SEVEN.DataField = "SEVEN";
            rpt.EIGHT.DataField = "EIGHT";
            rpt.NINE.DataField = "NINE";
            rpt.ETC.DataField = "ETC";
            rpt.SUM.DataField = "SUM";
            rpt.VCODE.DataField = "VCODE";
            rpt.VNAME.DataField = "VNAME";

            // StartDate and EndDate are printed as stored, joined around "~" with no extra spaces.
            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;



             return rpt;
        }
        #endregion
    }


    /// <summary>
    /// Input holder for R_JRVacStatMain. The constructor stores the table, search condition and
    /// caption string, and the properties let a caller replace them before passing the object on.
    /// </summary>
    public class clsJRVacStatMain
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
        public clsJRVacStatMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
