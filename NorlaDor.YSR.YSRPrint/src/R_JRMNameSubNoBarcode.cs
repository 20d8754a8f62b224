/*
 * Builds rep_FStatReps_JRMNameSubNoBarcode from a clsJRMNameSubNoBarcode holder. The constructor,
 * declared after SetData, runs it once and keeps the report in use_ar with the print position.
 * Unlike R_JRMNameSub it has no TRCODE or FACECODE handling. It passes the user id to the report,
 * binds the DataTable and hides columns whose auth row has AUTH "0". It then binds seven detail
 * fields and fills the date, m_SubCap and outpatient/inpatient labels.
 */
using System;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// rep_FStatReps_JRMNameSubNoBarcode에 대한 요약 설명입니다.
    /// </summary>
    public class R_JRMNameSubNoBarcode : YSRGenReport
    {
        private ActiveReport SetData(object ads)
        {
            clsJRMNameSubNoBarcode argObj = (clsJRMNameSubNoBarcode)ads;
            rep_FStatReps_JRMNameSubNoBarcode rep = new rep_FStatReps_JRMNameSubNoBarcode();
            // The search condition's user id is handed to the report before the data source is
            // attached.
            rep.keyUserid = argObj.m_Condi.UserId;
            rep.DataSource = (System.Data.DataTable)(argObj.P_Ds);

            System.Data.DataTable dt_obj = new System.Data.DataTable();
            // The auth table is fetched with the same search condition object, and its AUTH and
            // COL values are read as strings below.
            dt_obj = YSRQueryCom.GetColumnAuth(argObj.m_Condi);

            if (argObj.P_Ds.Columns.Count > 0)
            {
                for (int sCount = 0; sCount < argObj.P_Ds.Columns.Count; sCount++)
                {
                    System.Data.DataColumn _dc = (System.Data.DataColumn)argObj.P_Ds.Columns[sCount];
                    for (int kCount = 0; kCount < dt_obj.Rows.Count; kCount++)
                    {
                        System.Data.DataRow _dr = (System.Data.DataRow)dt_obj.Rows[kCount];
                        // Example: an auth row with COL "DANGA" and AUTH "0" hides the Detail
                        // control DANGA and the header control danga. A row with any other AUTH
                        // value leaves both visible.
                        if (_dr["AUTH"].ToString() == "0" && _dr["COL"].ToString() == _dc.ColumnName)
                        {
                            for (int cCount = 0; cCount < rep.Detail.Controls.Count; cCount++)
                            {
                                if (rep.Detail.Controls[cCount].Name == _dc.ColumnName)
                                {
                                    rep.Detail.Controls[cCount].Visible = false;
                                }
                            }
                            for (int cCount = 0; cCount < rep.PageHeader.Controls.Count; cCount++)
                            {
                                //Title부분도 작업을 해준다.
                                if (rep.PageHeader.Controls[cCount].Name == _dc.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[cCount].Visible = false;
                                }
                            }
                            // Leaves the auth scan after the first matching row, so each column is
                            // hidden at most once.
                            break;
                        }//End_if(title에서 넘어온 권한설정여부 체크
                    }//End_for

                }//End For
            }//End if(sDs.Tables[0].Columns.Count>0)


            rep.CGCODE.DataField = "CGCODE";
            rep.KNAME.DataField = "KNAME";
            rep.SEPSYMBOL.DataField = "SEPSYMBOL";
            rep.ORDERCNT1.DataField = "ORDERCNT1";
            rep.DANGA.DataField = "DANGA";
            rep.USECNT.DataField = "USECNT";
            rep.USEAMT.DataField = "USEAMT";

            // The dates are joined exactly as stored in m_Condi, with no date formatting.
            rep.lblSearchDate.Text = "[조 회 일] " + argObj.m_Condi.StartDate + "~" + argObj.m_Condi.EndDate;
            rep.lblSubCap.Text = "제약사 : " + argObj.m_SubCap;

            // OutIn 0, 1 and 2 pick the all, outpatient and inpatient captions, and anything else
            // leaves an empty label.
            if (argObj.m_Condi.OutIn == (enOutIn)(0))
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (argObj.m_Condi.OutIn == (enOutIn)(1))
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (argObj.m_Condi.OutIn == (enOutIn)(2))
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rep.lblSearchCondi.Text = "";
            }

            return rep;
        }//End SetData

        public R_JRMNameSubNoBarcode(object _ds, string _position)
        {
            this.use_ar = SetData(_ds);//사용리포트를 정의하고 넘어온 Data를 Set한다.
            this.usePosition = _position;
        }//end Constructor
    }//end Class
}//end namespace
