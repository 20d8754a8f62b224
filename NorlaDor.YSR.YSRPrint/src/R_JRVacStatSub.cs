/*
 * Builds a printable report from a table of rows, a search condition and a sub caption. SetData
 * casts the passed object to clsJRVacStatSub and binds its table to a new
 * rep_FStatReps_JRVacStatSub layout. It hides the controls of columns that the column-authority
 * table marks with AUTH "0", then binds eight fields and writes the date range. When the sub
 * caption is not empty, SetData treats it as a code and resolves it to a name through GetVacName's
 * database query for the sub caption label. clsJRVacStatSub only carries the three inputs.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports;


using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRVacStatSub : YSRGenReport
    {

        /// <summary>
        /// SetData throws InvalidCastException unless _ds is a clsJRVacStatSub. The report is built
        /// before usePosition is assigned, and this SetData does not read usePosition.
        /// </summary>
        public R_JRVacStatSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;


        }

        #region << SetData >>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            clsJRVacStatSub useDs = (clsJRVacStatSub)ads;
            rep_FStatReps_JRVacStatSub rpt = new rep_FStatReps_JRVacStatSub();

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
                        // The first authority row with AUTH "0" and a COL exactly equal to the
                        // column name hides the Detail control of that name and the PageHeader
                        // control of its lower-case name. For example, column ADDRESS hides Detail
                        // ADDRESS and header address. The break then moves on to the next column.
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
            // Each of the eight controls reads the column of its own name from P_Ds, hidden ones
            // included.
            rpt.BIRTHDAY.DataField = "BIRTHDAY";
            rpt.CNO.DataField = "CNO";
            rpt.GENDER.DataField = "GENDER";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.PREGI.DataField = "PREGI";
            rpt.TEL.DataField = "TEL";
            rpt.TEL2.DataField = "TEL2";

            rpt.lblSearchDate.Text = "[조 회 일] " + useDs.m_Condi.StartDate + "~" + useDs.m_Condi.EndDate;

            // Only a non-empty sub caption triggers the lookup. With an empty m_SubCap, no query
            // is made and lblSubCap keeps its layout text.
            if (useDs.m_SubCap != string.Empty)
            {
                rpt.lblSubCap.Text = "[예방주사명칭] " + GetVacName(useDs.m_SubCap);
            }
             return rpt;
        }

        /// <summary>
        /// Runs a scalar query for VNAME from VACCODE where VCODE equals the code wrapped by
        /// UBString.QuotedStr, and returns the result unchanged. What comes back when no row
        /// matches depends on YSRExecuteScalar.
        /// </summary>
        private string GetVacName(string aVaccode)
        {
            string aVacName = YSRConnect.YSRExecuteScalar("SELECT VNAME FROM VACCODE "
                                                         + "WHERE VCODE = " + UBString.QuotedStr(aVaccode));
            return aVacName;
        }


        #endregion
    }


    /// <summary>
    /// Unlike the other holders, its m_SubCap is read by SetData as the code passed to GetVacName.
    /// </summary>
    public class clsJRVacStatSub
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
        public clsJRVacStatSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
