/*
 * Builds the printable rep_FStatReps_JRMNameMain report from a clsJRMNameMain holder. The
 * constructor calls SetData once and stores the finished report in use_ar, along with the print
 * position. SetData binds the holder's DataTable and hides each column that the GetColumnAuth
 * table marks with AUTH "0". It then binds five detail fields by column name and fills the
 * date-range and outpatient/inpatient header labels from m_Condi.
 */
using System;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// R_JRMNameMain에 대한 요약 설명입니다.
	/// </summary>
	public class R_JRMNameMain : YSRGenReport
	{
		public R_JRMNameMain(object _ds, string _position)
		{
			// The cast inside SetData throws here if the passed object is not a clsJRMNameMain.
			this.use_ar=SetData(_ds);//사용리포트를 정의하고 넘어온 Data를 Set한다.
			this.usePosition = _position;
		}//end Constructor

		private ActiveReport SetData(object ads)
		{
			rep_FStatReps_JRMNameMain rep = new rep_FStatReps_JRMNameMain();
			clsJRMNameMain ds_obj = (clsJRMNameMain)ads;

			//실행쿼리가 1개이므로 Source DataSet이 1개만 내려옴.
            rep.DataSource = (System.Data.DataTable)(ds_obj.P_Ds);
			//기본항목중 Active하지 않는 컬럼은 사용하지 않는다.
			//실행쿼리가 1개이므로 Source DataSet이 1개만 내려옴.
            System.Data.DataTable dt_obj = new System.Data.DataTable();
            dt_obj = YSRQueryCom.GetColumnAuth(ds_obj.m_Condi);

			if(ds_obj.P_Ds.Columns.Count>0)
			{
				for(int sCount=0; sCount < ds_obj.P_Ds.Columns.Count; sCount++)
				{
                    System.Data.DataColumn _dc = (System.Data.DataColumn)ds_obj.P_Ds.Columns[sCount];
					for(int kCount=0; kCount < dt_obj.Rows.Count; kCount++)
					{
                        System.Data.DataRow _dr = (System.Data.DataRow)dt_obj.Rows[kCount];
						// A column is hidden only when an auth row has AUTH exactly "0" and a COL
						// equal to the column name, compared case-sensitively. The break at the
						// first such row means later rows for that column are never read.
						if(_dr["AUTH"].ToString() =="0" &&_dr["COL"].ToString() == _dc.ColumnName)
						{
							for(int cCount = 0; cCount<rep.Detail.Controls.Count;cCount++)
							{
								if (rep.Detail.Controls[cCount].Name==_dc.ColumnName)
								{
									rep.Detail.Controls[cCount].Visible = false;
								}
							}
							// Header captions are matched against the lowercase column name, so
							// column ORDERCNT hides a header control named ordercnt.
							for(int cCount = 0; cCount<rep.PageHeader.Controls.Count;cCount++)
							{
								//Title부분도 작업을 해준다.
								if (rep.PageHeader.Controls[cCount].Name==_dc.ColumnName.ToLower())
								{
									rep.PageHeader.Controls[cCount].Visible = false;
								}
							}
							break;
						}//End_if(title에서 넘어온 권한설정여부 체크
					}//End_for
					
				}//End For
			}//End if(sDs.Tables[0].Columns.Count>0)
			
            rep.MNAME.DataField="MNAME";
            rep.DRUGCNT.DataField="DRUGCNT";
            rep.ORDERCNT.DataField="ORDERCNT";
            rep.TOTCNT.DataField="TOTCNT";
            rep.TOTAMT.DataField="TOTAMT";

			rep.lblSearchDate.Text = "[조 회 일] " + ds_obj.m_Condi.StartDate + "~" + ds_obj.m_Condi.EndDate;

			// OutIn is compared by its underlying number: 0 gives the "all" caption, 1 outpatient
			// and 2 inpatient, and any other value blanks the label.
			if ( ds_obj.m_Condi.OutIn == (enOutIn)(0))
			{
				rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
			}
			else if ( ds_obj.m_Condi.OutIn == (enOutIn)(1))
			{
				rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
			}
			else if ( ds_obj.m_Condi.OutIn == (enOutIn)(2))
			{
				rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
			}
			else
			{
				rep.lblSearchCondi.Text = "";
			}

			return rep;
		}//End SetData

	}//end Class
}//end namespace
