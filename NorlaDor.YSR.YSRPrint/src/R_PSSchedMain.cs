/*
 * Builds the reservation management summary report. SetData casts the argument to clsPSSchedMain,
 * binds its table and hides the columns the auth table marks with AUTH "0". It then binds five
 * detail fields and writes the StartDate~EndDate caption. This report has no out/in caption.
 * clsPSSchedMain carries the table, condition and caption into the report.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 실적보고서 예약관리 요약 보고서
    /// </summary>
    public class R_PSSchedMain : YSRGenReport
    {
        /// <summary>
        /// SetData runs before usePosition is assigned. _ds must be a clsPSSchedMain, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public R_PSSchedMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSSchedMain ar = new rep_FStatReps_PSSchedMain();
            clsPSSchedMain ds = (clsPSSchedMain)ads;

            // P_Ds must not be null, because its Columns are read below.
            ar.DataSource = ds.P_Ds;
           
            DataTable dt = new DataTable();
            dt = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = ds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // A column is hidden when an auth row has AUTH exactly "0" and COL equal
                        // to its name, compared case-sensitively. For example, COL "SUCRATE" hides
                        // the detail control SUCRATE and the header control sucrate.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    ar.Detail.Controls[k].Visible = false;
                                }
                                if (ar.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    ar.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // The first matching auth row settles the column, and the scan moves
                            // on.
                            break;

                        }
                    }
                }
            }
            ar.FAILCNT.DataField = "FAILCNT";
            ar.RESCNT.DataField = "RESCNT";
            ar.SUCCNT.DataField = "SUCCNT";
            // SUCRATE is shown as delivered in P_Ds. The report does not derive it from the other
            // counts.
            ar.SUCRATE.DataField = "SUCRATE";
            ar.SDATE.DataField = "SDATE";
            // The range is printed from StartDate and EndDate as stored, joined by "~".
            ar.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            return ar;
        }

    }
    /// <summary>
    /// Holds the table, search condition and caption for R_PSSchedMain. The constructor stores them
    /// without checks.
    /// </summary>
    public class clsPSSchedMain
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }
        string aSubCap=string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsPSSchedMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
