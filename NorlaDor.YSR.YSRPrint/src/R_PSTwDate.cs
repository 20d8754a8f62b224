/*
 * Creates a report over a result table supplied in clsPSTwDate. SetData casts the holder, binds
 * the layout to the table and hides controls for columns that the column-authority lookup denies
 * with AUTH "0". Detail controls are matched by exact name and header controls by the lowercased
 * name. It then binds thirteen detail fields to same-named columns and prints the condition's
 * start and end dates, joined by "~", as the search-date caption.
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
	public class R_PSTwDate: YSRGenReport
	{
		/// <summary>
		/// The report is built and stored in use_ar during construction; the position string goes
		/// to usePosition.
		/// </summary>
		public R_PSTwDate(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSTwDate ard = new rep_FStatReps_PSTwDate();

			// Throws InvalidCastException for any object other than clsPSTwDate.
			clsPSTwDate clsAds = (clsPSTwDate)ads;

			ard.DataSource = clsAds.P_Ds;

            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // Each column is checked against the authority rows in order. The first row with AUTH
            // "0" and an identical COL hides the column's controls and ends the search. Example:
            // denying WARD hides detail WARD and header ward.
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

            // Fields are bound by name; a column missing from P_Ds leaves its field blank.
            ard.AGE.DataField			= "AGE";
			ard.CNO.DataField			= "CNO";
			ard.GENDER.DataField		= "GENDER";
			ard.IWCNT.DataField		= "IWCNT";
			ard.IWDATE.DataField			= "IWDATE";
			ard.KNAME.DataField			= "KNAME";
			ard.PATIENT.DataField		= "PATIENT";
			ard.PREGI.DataField		= "PREGI";
            ard.ROOMNO .DataField		= "ROOMNO";
            ard.TWDATE.DataField	    = "TWDATE";
            ard.UDEPT.DataField		= "UDEPT";
            ard.UNAME.DataField		= "UNAME";
            ard.WARD.DataField			= "WARD";


            // The dates are concatenated unformatted, as held in the search condition.
            ard.lblSearchDate.Text = "[조 회 일] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;

			return ard;
		}
	}

	/// <summary>
	/// Passes the result table and search condition to R_PSTwDate; the caption is stored but not
	/// read by SetData.
	/// </summary>
	public class clsPSTwDate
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

		public clsPSTwDate(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
