/*
 * Builds a list report from a result table carried in clsPSSchedSub. SetData first asks the base
 * class, through IsRowChangeNecessary, whether ADDRESS needs more room at its current font size.
 * It then hides the controls of columns that GetColumnAuth marks with AUTH "0". Next it binds nine
 * detail fields and prints the first ten characters of the caption as the search date. When the
 * base check says so, it raises every detail control's height and makes ADDRESS multiline.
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
	public class R_PSSchedSub: YSRGenReport
	{
		public R_PSSchedSub(object _ds, string _position)
		{
			// Here usePosition is assigned before SetData runs, the reverse of the order in the
			// mobile reports.
			usePosition = _position;
			use_ar = SetData(_ds);
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
			rep_FStatReps_PSSchedSub ard = new rep_FStatReps_PSSchedSub();

			clsPSSchedSub clsAds = (clsPSSchedSub)ads;

			ard.DataSource = clsAds.P_Ds;

			// The check runs before any hiding or binding; its result is used only at the end, to
			// resize the detail row.
			bool mb_row = IsRowChangeNecessary("ADDRESS", ard.ADDRESS.Font.Size, 2, ard);
            //권한에 따라 조회컬럼 제어
            DataTable dtColAuth = new DataTable();
            dtColAuth = YSRQueryCom.GetColumnAuth(clsAds.m_Condi);
            // Detail controls must match the column name exactly, and header controls must match
            // its lowercased form. Example: a denying row for TEL hides detail control TEL and
            // header control tel. Only the first denying row per column counts.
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

            // Each field prints the column of the same name from P_Ds.
            ard.SDATE.DataField		= "SDATE";
			ard.CNO.DataField		= "CNO";
			ard.PATIENT.DataField	= "PATIENT";
			ard.UDEPT.DataField		= "UDEPT";
			ard.JINRYOSIL.DataField	= "JINRYOSIL";
			ard.PREGI.DataField		= "PREGI";
			ard.TEL.DataField		= "TEL";
			ard.ADDRESS.DataField	= "ADDRESS";
			ard.SCHEK.DataField		= "SCHEK";


			// An empty caption leaves the label's designed text. Any other caption must be at
			// least ten characters long, or Substring throws ArgumentOutOfRangeException.
			if(clsAds.m_SubCap != string.Empty)
			{
				ard.lblSearchDate.Text		= "[조 회 일] " + clsAds.m_SubCap.Substring(0,10);
			}

			// 주소가 길어서 한줄로 짤리는건 다음줄로 넘버오게 height 조절
			if(mb_row == true)
			{
				// Every detail control gets height 0.45, not only ADDRESS, so the row's cells stay
				// aligned; ADDRESS also gets left alignment, 8pt font and multiline wrapping.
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
	/// Input holder for R_PSSchedSub: the result table, the search condition used for column
	/// authority, and the caption whose first ten characters become the search date.
	/// </summary>
	public class clsPSSchedSub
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

		public clsPSSchedSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}
	}
}
