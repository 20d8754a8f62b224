/*
 * Builds a per-record list report from a table wrapped in clsPSTimeJsSub. The base check
 * IsRowChangeNecessary decides at the start whether ADDRESS needs taller rows. Columns denied by
 * the column-authority lookup, with AUTH "0", have their detail and header controls hidden. Nine
 * fields are bound to same-named columns, and two captions are written: the raw start~end dates,
 * and the caption string as the time slot. If the check said so, the detail row is resized and
 * ADDRESS is made multiline.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_PSTimeJsSub: YSRGenReport
	{
		public R_PSTimeJsSub(object _ds, string _position)
		{
			// usePosition is stored before SetData, so it is already set while the report is
			// built.
			usePosition = _position;
			use_ar = SetData(_ds);
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSTimeJsSub ard = new rep_FStatReps_PSTimeJsSub();

			clsPSTimeJsSub clsAds = (clsPSTimeJsSub)ads;

			ard.DataSource = clsAds.P_Ds;

			// The check sees the ADDRESS font size of the fresh layout; its result is applied only
			// after binding.
			bool mb_row = IsRowChangeNecessary("ADDRESS", ard.ADDRESS.Font.Size, 2, ard);
            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // Matching is exact for detail controls and lowercased for header controls. Example:
            // denying PREGI hides detail PREGI and header pregi. Break stops at the first denying
            // row per column.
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

            // Each field is bound by name to its column in P_Ds.
            ard.JSDATE.DataField		= "JSDATE";
			ard.CNO.DataField			= "CNO";
			ard.PATIENT.DataField		= "PATIENT";
			ard.UDEPT.DataField			= "UDEPT";
			ard.JINRYOSIL.DataField		= "JINRYOSIL";
			ard.PREGI.DataField			= "PREGI";
			ard.TEL.DataField			= "TEL";
			ard.ADDRESS.DataField		= "ADDRESS";
			ard.TEL2.DataField			= "TEL2";

            // Start and end dates are joined with "~" as they are; m_SubCap is printed unchanged
            // after the time-slot prefix.
            ard.lblSearchDate.Text = "[조 회 일] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;
            ard.lblSubCap.Text = "시 간 대 : " + clsAds.m_SubCap;
			// 주소가 길어서 한줄로 짤리는건 다음줄로 넘버오게 height 조절
			if(mb_row == true)
			{
				// All detail controls are set to height 0.45 so that the row stays even; only
				// ADDRESS is also restyled to wrap, left-aligned at 8pt.
				for(int i = 0; i <  ard.Detail.Controls.Count; i++)
				{
					ard.Detail.Controls[i].Height = 0.45f;
					if(ard.Detail.Controls[i].Name == "ADDRESS")
					{
						ard.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
					}
				}
			}

			return ard;
		}
	}

	/// <summary>
	/// Holds the table, the search condition and the time-slot caption that R_PSTimeJsSub prints.
	/// </summary>
	public class clsPSTimeJsSub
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

		public clsPSTimeJsSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
