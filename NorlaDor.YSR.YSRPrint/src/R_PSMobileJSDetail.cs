/*
 * Turns a query result table into a printable report. The caller packs the table, the search
 * condition and a caption into clsPSMobileJSDetail and passes it as object. SetData casts it back,
 * binds a new layout to the table and hides the controls of columns that the column-authority
 * lookup denies. It then binds six detail labels to their columns and fills the search-date and
 * age-range captions. The built report is stored in the base field use_ar.
 */
using System.Data;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_PSMobileJSDetail: YSRGenReport
	{
		/// <summary>
		/// The report is built during construction; the position string is kept in usePosition for
		/// the base class.
		/// </summary>
		public R_PSMobileJSDetail(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSMobileJSDetail ard = new rep_FStatReps_PSMobileJSDetail();

            // Passing any type other than clsPSMobileJSDetail throws InvalidCastException here.
            clsPSMobileJSDetail clsAds = (clsPSMobileJSDetail)ads;

			ard.DataSource = clsAds.P_Ds;

            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            // The lookup is keyed by the search condition; the loops below read only its AUTH and
            // COL values, as strings.
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // For each result column, the first authority row with AUTH "0" and a COL equal to the
            // column name (case-sensitive) hides that column's controls, and break moves on to the
            // next column. With no such row, or an empty lookup, everything stays visible.
            // Example: a denying row for PHONE hides the detail label lbphone and the header
            // control named PHONE.
            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    DataColumn row = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dtColAuth.Rows.Count; j++)
                    {
                        DataRow dr = dtColAuth.Rows[j];

                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == row.ColumnName)
                        {
                            for (int k = 0; k < ard.Detail.Controls.Count; k++)
                            {
                                // Detail names carry the "lb" prefix and are compared ignoring case. Header names must
                                // equal the column name in the same case.
                                if (string.Equals(ard.Detail.Controls[k].Name, "lb" + row.ColumnName, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    ard.Detail.Controls[k].Visible = false;
                                }

                                if (ard.PageHeader.Controls[k].Name == row.ColumnName)
                                {
                                    ard.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Each label prints the named column of P_Ds for the current record, so these names
            // must match the query's column names.
            ard.lbcno.DataField = "CNO";
            ard.lbpatient.DataField = "PATIENT";
            ard.lbbirthday.DataField = "BIRTHDAY";
            ard.lbjinryosil.DataField = "JINRYOSIL";
            ard.lbphone.DataField = "PHONE";
            ard.lbstatus.DataField = "STATUS";

            // m_SubCap is printed as given after the fixed prefix, with no date formatting.
            ard.lblSearchDate.Text = "[조 회 일] " + clsAds.m_SubCap;

			// A null or empty AddVal1 leaves the bare prefix. "전체" is appended as is. Any other
			// value gets the "세" suffix, so "20" prints "[연령별] 20세".
			ard.lbAgeRange.Text = "[연령별] ";
			if (clsAds.m_Condi.AddVal1 != null)
			{
				if (clsAds.m_Condi.AddVal1.Length > 0)
				{
					if (clsAds.m_Condi.AddVal1 != "전체")
					{
						ard.lbAgeRange.Text = "[연령별] " + clsAds.m_Condi.AddVal1 + "세";
					}
					else
					{
						ard.lbAgeRange.Text = "[연령별] " + clsAds.m_Condi.AddVal1;
					}
                }
			}

			return ard;
		}
	}

	/// <summary>
	/// Carries the three report inputs from the caller to SetData; all are set by the constructor
	/// and can be replaced through the setters before the report is built.
	/// </summary>
	public class clsPSMobileJSDetail
	{
		private DataTable useDs;
		public DataTable P_Ds
		{
			get{return useDs;}
			set{useDs = value;}
		}

		private YSRStatSearchCondi aCondi;

        public YSRStatSearchCondi m_Condi
		{
			get{return aCondi;}
            set { aCondi = value; }
		}

		private string aSubCap = string.Empty;

		public string m_SubCap
		{
			get{return aSubCap;}
			set{aSubCap = value;}
		}

        public clsPSMobileJSDetail(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
