/*
 * Builds the JRWaitSub report, whose rows carry CNO and PATIENT plus three time fields and three
 * wait fields. The R_JRWaitSub constructor passes the clsJRWaitSub wrapper to SetData, and the
 * report SetData returns is kept in use_ar. SetData binds the table, hides columns whose rights
 * row carries AUTH "0", binds the eight fields and writes the search period.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRWaitSub : YSRGenReport
    {

        public R_JRWaitSub(object _ds, string _position)
        {
            // SetData runs first and does not depend on usePosition, which is set after it.
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            // The cast fails with InvalidCastException for any other input type.
            clsJRWaitSub useDs = (clsJRWaitSub)ads;
            rep_FStatReps_JRWaitSub rpt = new rep_FStatReps_JRWaitSub();

            // P_Ds must be non-null, because its Columns are read just below.
            rpt.DataSource = useDs.P_Ds;
            System.Data.DataTable auth;
            // The rights table must have AUTH and COL columns, or the row lookups throw.
            auth = YSRQueryCom.GetColumnAuth(useDs.m_Condi);

            if (useDs.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < useDs.P_Ds.Columns.Count; i++)
                {

                    System.Data.DataColumn field = useDs.P_Ds.Columns[i];

                    // Only a row with AUTH exactly "0" hides a column; any other value, such as
                    // "1" or a DBNull that turns into an empty string, keeps the column visible.
                    for (int j = 0; j < auth.Rows.Count; j++)
                    {
                        System.Data.DataRow ro = auth.Rows[j];
                        if (ro["AUTH"].ToString() == "0" && ro["COL"].ToString() == field.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int k = 0; k < rpt.Detail.Controls.Count; k++)
                            {
                                // Detail controls in this report are named exactly as the columns,
                                // with no LB prefix.
                                if (rpt.Detail.Controls[k].Name == field.ColumnName) rpt.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < rpt.PageHeader.Controls.Count; k++)
                            {
                                // Header matching uses the lowercase name, for example "totwait"
                                // for TOTWAIT.
                                if (rpt.PageHeader.Controls[k].Name == field.ColumnName.ToLower()) rpt.PageHeader.Controls[k].Visible = false;
                            }
                            // Ends the rights scan for this column after its first hiding row.
                            break;
                        }
                    }
                }
            }
            //Control 지정하기
            //bind
            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            // The times and waits are printed as supplied; the waits are not computed from the
            // times here.
            rpt.JSOTIME.DataField = "JSOTIME";
            rpt.TROTIME.DataField = "TROTIME";
            rpt.SUNABOTIME.DataField = "SUNABOTIME";
            rpt.TOTWAIT.DataField = "TOTWAIT";
            rpt.JINWAIT.DataField = "JINWAIT";
            rpt.SUNABWAIT.DataField = "SUNABWAIT";

            // StartDate and EndDate are printed as stored, joined by "~" without spaces.
            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;



             return rpt;
        }
        #endregion
    }


    /// <summary>
    /// Input holder for R_JRWaitSub. The constructor stores the wait table, the search condition
    /// that drives the rights lookup and the period label, and a caption string.
    /// </summary>
    public class clsJRWaitSub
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
        public clsJRWaitSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
