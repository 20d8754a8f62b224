/*
 * Builds the report for the MNWardRateSub layout from a clsMNWardRateSub carrier. Controls are
 * hidden for columns the permission table marks with AUTH "0", eleven fields are bound, and the
 * date label is taken from m_SubCap or from the condition's range.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRPrint;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_MNWardRateSub: YSRGenReport
	{
		public R_MNWardRateSub(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
		{
			rep_FStatReps_MNWardRateSub v_ar = new rep_FStatReps_MNWardRateSub();
			
			clsMNWardRateSub clsDS = (clsMNWardRateSub)ads;

			v_ar.DataSource = clsDS.P_Ds;


			DataTable dt = new DataTable();
			// Each returned row pairs a column name in COL with its setting in AUTH. A column
			// hides its controls only when AUTH is exactly "0".
			dt = YSR.YSRComClass.YSRQueryCom.GetColumnAuth(clsDS.m_Condi);

			if(clsDS.P_Ds.Columns.Count > 0)
			{
				for(int i=0;i < clsDS.P_Ds.Columns.Count;i++)
				{
					DataColumn dc = clsDS.P_Ds.Columns[i];
					
					for(int j=0;j < dt.Rows.Count;j++)
					{
						DataRow dr = (DataRow)dt.Rows[j];

						// Column names are matched case-sensitively against COL. Detail controls
						// must carry the same name, and PageHeader controls the lowercased one.
						if(dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
						{
							for(int h=0;h < v_ar.Detail.Controls.Count;h++)
							{
								if(v_ar.Detail.Controls[h].Name == dc.ColumnName)
								{
									v_ar.Detail.Controls[h].Visible = false;
								}
							}
							for(int h=0;h < v_ar.PageHeader.Controls.Count;h++)
							{
								if(v_ar.PageHeader.Controls[h].Name == dc.ColumnName.ToLower())
								{
									v_ar.PageHeader.Controls[h].Visible = false;
								}
							}
							// After the first matching row, the search moves on to the next
							// column.
							break;
						}
					}
				}
			}



			// Binding happens regardless of the hiding above, so hidden controls still carry their
			// DataField.
			v_ar.AGE.DataField = "AGE";
			v_ar.CNO.DataField = "CNO";
			v_ar.GENDER.DataField = "GENDER";
			v_ar.IWDATE.DataField = "IWDATE";
			v_ar.KNAME.DataField = "KNAME";
			v_ar.PATIENT.DataField = "PATIENT";
			v_ar.PREGI.DataField = "PREGI";
			v_ar.ROOMNO.DataField = "ROOMNO";
			v_ar.UDEPT.DataField = "UDEPT";
			v_ar.UNAME.DataField = "UNAME";
			v_ar.WARD.DataField = "WARD";

			// The literal "합계(평균)", an empty m_SubCap and any other value pick the label text. The
			// first two print StartDate~EndDate from m_Condi; any other value prints its first ten
			// characters.
			if(clsDS.m_SubCap == "합계(평균)")
			{
				v_ar.lblSearchDate.Text = "[조 회 일] " + clsDS.m_Condi.StartDate + "~" + clsDS.m_Condi.EndDate;
			}
			else if(clsDS.m_SubCap != string.Empty)
			{
				// A non-empty m_SubCap must be at least ten characters long; for example, a
				// 15-character value keeps its first ten. A shorter value makes Substring throw,
				// and a null value also reaches this branch and throws.
				v_ar.lblSearchDate.Text = "[조 회 일] " + clsDS.m_SubCap.Substring(0,10);
			}
			else
			{
				v_ar.lblSearchDate.Text = "[조 회 일] " + clsDS.m_Condi.StartDate + "~" + clsDS.m_Condi.EndDate;
			}

			return v_ar;
		}
	}

	public class clsMNWardRateSub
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
			
		public clsMNWardRateSub(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}

	}
}
