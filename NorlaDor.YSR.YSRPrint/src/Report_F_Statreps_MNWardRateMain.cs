/*
 * Builds the report for the MNWardRateMain layout from a clsMNWardRateMain carrier. Controls are
 * hidden for columns that a permission table, looked up from the search condition, marks with AUTH
 * "0". Three fields are bound and the search date range is printed in lblSearchDate.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRPrint;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_MNWardRateMain: YSRGenReport
	{
		public R_MNWardRateMain(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
		{
			rep_FStatReps_MNWardRateMain v_ar = new rep_FStatReps_MNWardRateMain();
			
			clsMNWardRateMain clsDS = (clsMNWardRateMain)ads;

			v_ar.DataSource = clsDS.P_Ds;

			DataTable dt = new DataTable();
			// Returns one row per column, with COL holding the column name and AUTH its setting.
			// m_Condi must be set, because it is also read for the date label below.
			dt = YSR.YSRComClass.YSRQueryCom.GetColumnAuth(clsDS.m_Condi);

			if(clsDS.P_Ds.Columns.Count > 0)
			{
				for(int i=0;i < clsDS.P_Ds.Columns.Count;i++)
				{
					DataColumn dc = clsDS.P_Ds.Columns[i];
					
					for(int j=0;j < dt.Rows.Count;j++)
					{
						DataRow dr = (DataRow)dt.Rows[j];

						// A match needs AUTH to be exactly "0" and COL to equal the column name
						// case-sensitively. For a column JSCNT with the row COL JSCNT and AUTH 0,
						// the Detail control JSCNT and the PageHeader control jscnt are hidden.
						if(dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
						{
							for(int h=0;h < v_ar.Detail.Controls.Count;h++)
							{
								if(v_ar.Detail.Controls[h].Name == dc.ColumnName)
								{
									v_ar.Detail.Controls[h].Visible = false;
								}
							}
							// Header control names are compared with the lowercased column name,
							// while detail controls use the exact name.
							for(int h=0;h < v_ar.PageHeader.Controls.Count;h++)
							{
								if(v_ar.PageHeader.Controls[h].Name == dc.ColumnName.ToLower())
								{
									v_ar.PageHeader.Controls[h].Visible = false;
								}
							}
							// Stops at the first matching row, so duplicate rows for a column
							// change nothing.
							break;
						}
					}
				}
			}

			// These bindings apply whether or not a control was hidden above; hiding changes only
			// Visible.
			v_ar.JSCNT.DataField = "JSCNT";
			v_ar.JSDATE.DataField = "JSDATE";
			v_ar.WARDRATE.DataField = "WARDRATE";
			v_ar.lblSearchDate.Text = "[조 회 일] " + clsDS.m_Condi.StartDate + "~" + clsDS.m_Condi.EndDate;

			return v_ar;
		}
	}

	public class clsMNWardRateMain
	{
		private DataTable useDs;
		public DataTable P_Ds
		{
			set{useDs = value;}
			get{return useDs;}
		}
		private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;
		public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
		{
			set{aCondi = value;}
			get{return aCondi;}
		}
		private string aSubCap = string.Empty;
		public string m_SubCap
		{
			set{aSubCap = value;}
			get{return aSubCap;}
		}
			
		public clsMNWardRateMain(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}

	}
}
