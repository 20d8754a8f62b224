/*
 * Builds a summary report from a result table handed over inside clsPSMobileJSMain. The
 * constructor passes the holder to SetData, which casts it, binds a new layout to the table and
 * hides every column that the column-authority lookup marks with AUTH "0". It then binds six
 * summary labels and writes a month-range caption taken from the search condition's start and end
 * dates. Finally it writes an age-range caption from AddVal1 and stores the report in use_ar.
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
	public class R_PSMobileJSMain: YSRGenReport
	{
		/// <summary>
		/// SetData runs before usePosition is assigned, so the report exists as soon as the object
		/// does.
		/// </summary>
		public R_PSMobileJSMain(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSMobileJSMain ard = new rep_FStatReps_PSMobileJSMain();

			// The holder must be a clsPSMobileJSMain, or the cast throws.
			clsPSMobileJSMain clsAds = (clsPSMobileJSMain)ads;

			ard.DataSource = clsAds.P_Ds;

            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            // GetColumnAuth returns rows whose AUTH and COL values are compared as strings below.
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // A column is hidden only when some row has AUTH exactly "0" and COL equal to the
            // column name in the same case. Only the first such row counts, because of break.
            // Example: a denying row for MALE hides detail label lbmale, matched without regard to
            // case, and the header control named MALE.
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
                                // Detail names carry the "lb" prefix and are compared ignoring case.
                                // Header controls here match the column name without lowercasing.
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

            // Label names and data columns pair one to one; a renamed query column leaves its
            // label empty.
            ard.lbmonth.DataField = "MONTH";
            ard.lbmale.DataField = "MALE";
            ard.lbfemale.DataField = "FEMALE";
            ard.lbtotjscnt.DataField = "TOTJSCNT";
            ard.lbjindone.DataField = "JINDONE";
            ard.lbjincancel.DataField = "JINCANCEL";

			// Both dates go through Convert.ToDateTime and are printed as year-month only, so the
			// days of the range are dropped from the caption.
			ard.lblSearchDate.Text		= "[조 회 월] " + Convert.ToDateTime(clsAds.m_Condi.StartDate).ToString("yyyy-MM") + " ~ " + Convert.ToDateTime(clsAds.m_Condi.EndDate).ToString("yyyy-MM");

			// The caption starts as the bare prefix and keeps it when AddVal1 is null or empty. A
			// value such as "30" becomes "[연령별] 30세", while "전체" is shown without the suffix.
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
	/// Holds the table, search condition and caption that R_PSMobileJSMain receives as object;
	/// SetData uses the table and condition.
	/// </summary>
	public class clsPSMobileJSMain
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

        public clsPSMobileJSMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
