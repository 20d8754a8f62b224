/*
 * Builds a printable report from a table of rows and a search condition. SetData casts the passed
 * object to clsJRVacNoteMain and binds its table to a new rep_FStatReps_JRVacNoteMain layout.
 * Before anything else it asks the base report whether a row change is needed for the ADDRESS
 * control, then hides the controls of columns with AUTH "0" in the column-authority table. It
 * binds thirteen fields and fills the date and user labels. If the row check was true, it finally
 * sets one common height on every detail control. clsJRVacNoteMain only carries the table, the
 * condition and a sub caption.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;


using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRVacNoteMain : YSRGenReport
    {

        /// <summary>
        /// SetData throws InvalidCastException unless _ds is a clsJRVacNoteMain.
        /// </summary>
        public R_JRVacNoteMain(object _ds, string _position)
        {
            // The position is set before SetData runs, which reads it.
            usePosition = _position;
            use_ar = SetData(_ds);
        }
        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            clsJRVacNoteMain useDs = (clsJRVacNoteMain)ads;
                 rep_FStatReps_JRVacNoteMain rpt = new rep_FStatReps_JRVacNoteMain();

            rpt.DataSource = useDs.P_Ds;

            // The check uses the ADDRESS control's font size and the argument 2 before any control
            // is hidden or bound. Its result is applied only at the end, after binding.
            bool rowChange = IsRowChangeNecessary("ADDRESS", rpt.ADDRESS.Font.Size, 2, rpt);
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
                        // One authority row with AUTH "0" and a COL exactly equal to the column
                        // name is enough to hide that column, because of the break. The Detail
                        // control is matched by the exact name and the header control by the
                        // lower-case name. Columns absent from the authority table stay visible.
                        if (ro["AUTH"].ToString() == "0" && ro["COL"].ToString() == field.ColumnName)
                        {
                            for (int k = 0; k < rpt.Detail.Controls.Count; k++)
                            {
                                if (rpt.Detail.Controls[k].Name == field.ColumnName) rpt.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < rpt.PageHeader.Controls.Count; k++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[k].Name == field.ColumnName.ToLower()) rpt.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
             //Control 지정하기
             //bind
            rpt.ADDRESS.DataField = "ADDRESS";
            rpt.CHASU.DataField = "CHASU";
            rpt.FATHER.DataField = "FATHER";
            rpt.LOTNO.DataField = "LOTNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.PREGI.DataField = "PREGI";
            rpt.SITE.DataField = "SITE";
            rpt.TEL.DataField = "TEL";
            rpt.VNAME.DataField = "VNAME";
            rpt.YNAME.DataField = "YNAME";
            rpt.VDATE.DataField = "VDATE";
            rpt.TEL2.DataField = "TEL2";
            rpt.JINRYOSIL.DataField = "JINRYOSIL"; 

            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;
            // String concatenation treats a null UserName as empty, so the label then shows only
            // its prefix.
            rpt.lblSearchName.Text = "[진 료 의] " + useDs.m_Condi.UserName ;

            // When the check is true, every Detail control is set to height 0.45f, including
            // hidden ones. This replaces each control's height from the layout.
            if (rowChange)
            {
                for (int i = 0; i < rpt.Detail.Controls.Count; i++)
                {
                    rpt.Detail.Controls[i].Height = 0.45f;
                }  
            }

             return rpt;
        }
        #endregion
    }


    /// <summary>
    /// Carries the DataTable, search condition and sub caption that SetData reads through P_Ds and
    /// m_Condi.
    /// </summary>
    public class clsJRVacNoteMain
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
        public clsJRVacNoteMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
