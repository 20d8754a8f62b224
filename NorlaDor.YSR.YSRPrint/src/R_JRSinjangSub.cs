/*
 * Builds a printable report from a table of rows and a search condition. The constructor hands the
 * passed object to SetData, which casts it to clsJRSinjangSub and binds its table to a new
 * rep_FStatReps_JRSinjangSub layout. SetData then hides the controls of columns that the
 * condition's column-authority table marks with AUTH "0", binds twelve fields by name and writes
 * the searched date range into a label. clsJRSinjangSub only carries the table, the condition and
 * a sub caption.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;


using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRSinjangSub : YSRGenReport
    {

        /// <summary>
        /// SetData throws InvalidCastException unless _ds is a clsJRSinjangSub. The report is built
        /// before usePosition is assigned, and this SetData does not read usePosition.
        /// </summary>
        public R_JRSinjangSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            clsJRSinjangSub useDs = (clsJRSinjangSub)ads;
            rep_FStatReps_JRSinjangSub rpt = new rep_FStatReps_JRSinjangSub();

            rpt.DataSource = useDs.P_Ds;
            System.Data.DataTable auth;
            auth = YSRQueryCom.GetColumnAuth(useDs.m_Condi);

            // For each data column, the first authority row whose COL matches the column name
            // exactly (case-sensitive) with AUTH "0" hides the Detail control of the same name and
            // the PageHeader control named in lower case. For example, column TEL hides Detail TEL
            // and header tel. The break stops the search at that first matching row. Columns with
            // no such row stay visible, and a table with no columns hides nothing.
            if (useDs.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < useDs.P_Ds.Columns.Count; i++)
                {

                    System.Data.DataColumn field = useDs.P_Ds.Columns[i];

                    for (int j = 0; j < auth.Rows.Count; j++)
                    {
                        System.Data.DataRow ro = auth.Rows[j];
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
            rpt.CNO.DataField = "CNO";
            // Hidden controls are still bound below, so hiding only changes what is shown, not the
            // data each control reads.
            rpt.FATHER.DataField = "FATHER";
            rpt.KNAME.DataField = "KNAME";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.PREGI.DataField = "PREGI";
            rpt.TEL.DataField = "TEL";
            rpt.UDEPT.DataField = "UDEPT";
            rpt.LASTVISIT.DataField = "LASTVISIT";
            rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.CHUNGGU.DataField = "CHUNGGU";
            rpt.BONGY.DataField = "BONGY";
            rpt.BONNGY.DataField = "BONNGY";

            // StartDate and EndDate are joined with a tilde and no formatting, so the label shows
            // them exactly as the condition holds them.
            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;



            return rpt;
        }
        #endregion
    }



    public class clsJRSinjangSub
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
        public clsJRSinjangSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
