/*
 * Produces a report from a result table that the caller wraps in clsPSMobileJSSub. SetData casts
 * the wrapper, creates the layout and makes the table its data source. It hides detail and header
 * controls for each column that GetColumnAuth denies with AUTH "0". It then binds six labels to
 * columns whose names end in SUB, writes a year-month search range from the condition's dates and
 * an age-range caption from AddVal1. The finished report is stored in use_ar by the constructor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_PSMobileJSSub: YSRGenReport
	{
		/// <summary>
		/// Construction both builds the report and records the position string in usePosition.
		/// </summary>
		public R_PSMobileJSSub(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSMobileJSSub ard = new rep_FStatReps_PSMobileJSSub();

            // InvalidCastException if the object is not a clsPSMobileJSSub.
            clsPSMobileJSSub clsAds = (clsPSMobileJSSub)ads;

			ard.DataSource = clsAds.P_Ds;

            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            // The authority table depends only on the search condition; its AUTH and COL values
            // are read as strings.
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // Each table column is checked against the authority rows until the first row with
            // AUTH "0" and an exactly equal COL. Its detail label "lb" plus the column name, in
            // any case, and its header control with the exact column name are then hidden.
            // Example: denying JSDATE hides lbjsdate and header JSDATE.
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
                                // Detail names carry the "lb" prefix and are compared ignoring case. Header names are
                                // compared without lowercasing, unlike the PS reports.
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

            // The bindings pair each label with the column of the same name in P_Ds; controls
            // hidden above stay bound but are not shown.
            ard.lbjsdate.DataField = "JSDATE";
            ard.lbmalesub.DataField = "MALESUB";
            ard.lbfemalesub.DataField = "FEMALESUB";
            ard.lbtotjscntsub.DataField = "TOTJSCNTSUB";
            ard.lbjindonesub.DataField = "JINDONESUB";
            ard.lbjscancelsub.DataField = "JSCANCELSUB";

            // Start and end dates are converted with Convert.ToDateTime and shown as year-month,
            // so a range inside one month prints the same month twice.
            ard.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsAds.m_Condi.StartDate).ToString("yyyy-MM") + " ~ " + Convert.ToDateTime(clsAds.m_Condi.EndDate).ToString("yyyy-MM");

			// Three outcomes: null or empty AddVal1 keeps "[연령별] ", "전체" is appended unchanged,
			// and anything else, for example "40", gives "[연령별] 40세".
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
	/// Wraps the table, condition and caption for R_PSMobileJSSub; only the table and the condition
	/// are read by SetData.
	/// </summary>
	public class clsPSMobileJSSub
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

        public clsPSMobileJSSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
