/*
 * Builds rep_FStatReps_JRNGYDetail from a clsJRNGYDetail holder. SetData binds the DataTable,
 * hides columns that the auth table marks with AUTH "0", and binds seven detail fields. The header
 * labels are filled only when m_SubCap is not ", ". In that case the caption is taken from the
 * '|'-separated parts of m_SubCap, followed by the date range and the outpatient/inpatient label.
 */
using System;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// R_JRNGYDetail에 대한 요약 설명입니다.
	/// </summary>
	public class R_JRNGYDetail : YSRGenReport
	{
		public R_JRNGYDetail(object _ds, string _position)
		{
			// SetData runs once here; use_ar holds the finished report and usePosition the given
			// position.
			this.use_ar=SetData(_ds);//사용리포트를 정의하고 넘어온 Data를 Set한다.
			this.usePosition = _position;
		}//end Constructor

		private ActiveReport SetData(object ads)
		{
			rep_FStatReps_JRNGYDetail rep = new rep_FStatReps_JRNGYDetail();
			clsJRNGYDetail ds_obj = (clsJRNGYDetail)ads;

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
						// Same hiding rule: AUTH "0" plus an exact COL match hides the Detail
						// control of that name and the header control with the lowercase name.
						if(_dr["AUTH"].ToString() =="0" &&_dr["COL"].ToString() == _dc.ColumnName)
						{
							for(int cCount = 0; cCount<rep.Detail.Controls.Count;cCount++)
							{
								if (rep.Detail.Controls[cCount].Name==_dc.ColumnName)
								{
									rep.Detail.Controls[cCount].Visible = false;
								}
							}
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

			//Detail부분 Setting//
			rep.PATIENT.DataField="PATIENT";
			rep.CNO.DataField="CNO";
			rep.DJSDATE.DataField="DJSDATE";
			rep.DUSECNT.DataField="DUSECNT";
			rep.DUSEDAY.DataField="DUSEDAY";
			rep.DUSEAMT.DataField="DUSEAMT";
			rep.DUSETOTAMT.DataField="DUSETOTAMT";
			
			// When m_SubCap is exactly ", ", none of the header labels is set by this method.
			if(ds_obj.m_SubCap != ", ")
			{
				string outin=string.Empty;
				if(ds_obj.m_Condi.OutIn != enOutIn.All)
				{
					outin=ds_obj.m_Condi.OutIn.ToString();
				}
                string startYear = Convert.ToDateTime(ds_obj.m_Condi.StartDate).ToString("yyyy");
                string endYear = Convert.ToDateTime(ds_obj.m_Condi.EndDate).ToString("yyyy");
				// m_SubCap is split on '|'. A first part of exactly "합계, 합계" yields the caption
				// "합계"; otherwise the third part is used, so such input needs at least three parts
				// or split[2] throws.
				string[] split=ds_obj.m_SubCap.Split('|');
				string subcap=string.Empty;
				if(split[0]=="합계, 합계")
				{
					subcap="합계";
				}
				else
				{
					// Example: "X|Y|ABC, 합계" gives split[2] = "ABC, 합계", and removing ", 합계"
					// leaves the caption "[처방] ABC".
					subcap=split[2].Replace(", 합계","");
				}
				rep.lblSubCap.Text = "[처방] " + subcap;

				rep.lblSearchDate.Text = "[조 회 일] " + ds_obj.m_Condi.StartDate + "~" + ds_obj.m_Condi.EndDate;

				// 0, 1 and 2 map to the all, outpatient and inpatient captions, and other values
				// blank the label.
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
			}
			return rep;
		}//End SetData


		private string GetOrderName(string aTrcode, string aInOut, string aYearS , string aYearE)
		{
			string strQry = string.Empty;

			if(aInOut == "IO")
			{
				strQry = strQry + "SELECT KNAME FROM TRO" + aYearS + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
				strQry = strQry + "UNION ALL ";
				strQry = strQry + "SELECT KNAME FROM TRI" + aYearS + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
				strQry = strQry + "UNION ALL ";
				strQry = strQry + "SELECT KNAME FROM TRO" + aYearE + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
				strQry = strQry + "UNION ALL ";
				strQry = strQry + "SELECT KNAME FROM TRI" + aYearE + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
			}
			else
			{
				strQry = strQry + "SELECT KNAME FROM TR" + aInOut + aYearS + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
				strQry = strQry + "UNION ALL ";
				strQry = strQry + "SELECT KNAME FROM TR" + aInOut + aYearE + " ";
				strQry = strQry + "WHERE TRCODE = " + UBString.QuotedStr(aTrcode);
			}
			return YSRConnect.YSRExecuteScalar(strQry);
		}//End GetOrderName


	}//end Class
}//end namespace
