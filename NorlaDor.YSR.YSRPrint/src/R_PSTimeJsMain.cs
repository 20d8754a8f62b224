/*
 * Builds a report from a result table passed in clsPSTimeJsMain. SetData casts the holder, binds
 * the layout to the table and hides the controls of columns that the column-authority lookup
 * denies with AUTH "0". Detail and header controls are each scanned over their own collection. It
 * then binds eight detail fields and prints the search condition's start and end dates, joined by
 * "~", as the search-date caption.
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
	public class R_PSTimeJsMain: YSRGenReport
	{
		/// <summary>
		/// The report is built first and the position string stored afterwards.
		/// </summary>
		public R_PSTimeJsMain(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSTimeJsMain ard = new rep_FStatReps_PSTimeJsMain();

			// A holder of any other type makes this cast throw.
			clsPSTimeJsMain clsAds = (clsPSTimeJsMain)ads;

			ard.DataSource = clsAds.P_Ds;

            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // A column is hidden when the first authority row with AUTH "0" has a COL equal to the
            // column name, case-sensitive. Detail controls are matched by the exact column name.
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
                                if (ard.Detail.Controls[k].Name == row.ColumnName)
                                {
                                    ard.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < ard.PageHeader.Controls.Count; k++)
                            {
                                // Header controls are compared with the lowercased column name over
                                // the header's own controls.
                                if (ard.PageHeader.Controls[k].Name == row.ColumnName.ToLower())
                                {
                                    ard.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Each of the eight fields reads the column of the same name in P_Ds.
            ard.JSTIME.DataField		= "JSTIME";
			ard.CHO.DataField			= "CHO";
			ard.JAE.DataField			= "JAE";
			ard.MALE.DataField			= "MALE";
			ard.FEMALE.DataField		= "FEMALE";
			ard.SUM.DataField			= "SUM";
            ard.TOTJINRYOBI.DataField	= "TOTJINRYOBI";
            ard.BONNGY.DataField		= "BONNGY";


            // The dates are concatenated as they are, without conversion or formatting, so the
            // caption shows whatever text the condition holds.
            ard.lblSearchDate.Text = "[조 회 일] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;

			return ard;
		}
	}

	/// <summary>
	/// Carries the table and search condition that SetData reads, plus a caption that SetData does
	/// not use.
	/// </summary>
	public class clsPSTimeJsMain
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
			set{aCondi = value;}
		}

		private string aSubCap = string.Empty;

		public string m_SubCap
		{
			get{return aSubCap;}
			set{aSubCap = value;}
		}

		public clsPSTimeJsMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
