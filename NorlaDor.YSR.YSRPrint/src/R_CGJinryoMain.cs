/*
 * Builds the report document from a clsCGJinryoMain. The constructor runs SetData once and keeps
 * the result and the position string in the inherited use_ar and usePosition. SetData binds the
 * DataTable and hides the controls of columns denied by the GetColumnAuth table. It then shows one
 * of two date sets depending on m_Condi.AddVal2 and binds thirteen field controls. Last, it fills
 * lblSearchDate with the month and lblSearchCondi with captions looked up from AddVal1 and
 * AddVal2.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGJinryoMain : YSRGenReport
    {   
        public R_CGJinryoMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        /// <summary>
        /// The cast throws for any other type; a null argument passes the cast and fails at the
        /// first P_Ds read.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGJinryoMain RepDocument = new rep_FStatReps_CGJinryoMain();
            clsCGJinryoMain objList = (clsCGJinryoMain)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // With no columns, both the rights pass and the date-set choice below are skipped, so
            // JRSDATE, ADMSDATE and ADMEDATE all stay visible.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // Hiding needs an exact, case-sensitive COL match with AUTH text "0"; a
                        // DBNull AUTH reads as an empty string and hides nothing.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                            }
                            for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                            {
                                // Header controls here carry an "lb" prefix before the lower-cased
                                // column name, so column JRSDATE pairs with header control
                                // lbjrsdate.
                                if (RepDocument.PageHeader.Controls[x].Name == "lb"+dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Only the first matching rights row for a column is used; further
                            // rows for it are skipped.
                            break;
                        }
                    }
                }
                // AddVal2 codes "2", "3" and "6" keep the two ADM date columns and hide JRSDATE.
                // Any other code, null or unknown values included, hides the ADM pair and keeps
                // JRSDATE. This runs after the rights pass and only ever hides controls, so it
                // cannot show again a column the rights table hid.
                if (objList.m_Condi.AddVal2 != "2" && objList.m_Condi.AddVal2 != "3" && objList.m_Condi.AddVal2 != "6")
                {
                    for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                    {
                        if (RepDocument.Detail.Controls[x].Name == "ADMSDATE" | RepDocument.Detail.Controls[x].Name == "ADMEDATE")
                        {
                            RepDocument.Detail.Controls[x].Visible = false;
                        }
                    }
                    for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                    {
                        if (RepDocument.PageHeader.Controls[x].Name == "lbadmsdate" | RepDocument.PageHeader.Controls[x].Name == "lbadmedate")
                        {
                            RepDocument.PageHeader.Controls[x].Visible = false;
                        }
                    }
                }
                else
                {
                    // Example: AddVal2 "3" reaches this branch, hiding detail JRSDATE and header
                    // lbjrsdate.
                    for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                    {
                        if (RepDocument.Detail.Controls[x].Name == "JRSDATE")
                        {
                            RepDocument.Detail.Controls[x].Visible = false;
                        }
                    }
                    for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                    {
                        if (RepDocument.PageHeader.Controls[x].Name == "lbjrsdate")
                        {
                            RepDocument.PageHeader.Controls[x].Visible = false;
                        }
                    }
                }
            }
            RepDocument.CHUNGGU.DataField = "CHUNGGU";
            RepDocument.JINRYOBI.DataField = "JINRYOBI";
            RepDocument.CNO.DataField = "CNO";
            RepDocument.JJGUBUN.DataField = "JJGUBUN";
            RepDocument.PATIENT.DataField = "PATIENT";
            RepDocument.SERIAL.DataField = "SERIAL";
            RepDocument.TOTSERIAL.DataField = "TOTSERIAL";
            RepDocument.UCODE.DataField = "UCODE";
            RepDocument.UNAME.DataField = "UNAME";
            RepDocument.BONGY.DataField = "BONGY";
            RepDocument.JRSDATE.DataField = "JRSDATE";
            RepDocument.ADMSDATE.DataField = "ADMSDATE";
            RepDocument.ADMEDATE.DataField = "ADMEDATE";
            // Only the year and month of StartDate are shown.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            string cond = string.Empty;
            string cond2 = string.Empty;
            // AddVal1 "0" and "1" map to fixed captions; any other value, null included, leaves
            // cond empty.
            cond = objList.m_Condi.AddVal1;
            if (cond =="0")
                cond="진료비";
            else if (cond=="1")
                cond="청구액";
            else
                cond="";

            cond2=objList.m_Condi.AddVal2;
            // Codes "0" to "8" each map to one caption; anything else, null included, falls to
            // default and gives an empty cond2.
            switch (cond2) 
            {
                case "0":
                    cond2="보험외래";
                    break;
                case "1":
                    cond2 = "보호외래";
                    break;
                case "2":
                    cond2 = "보험입원";
                    break;
                case "3":
                    cond2 = "보호입원";
                    break;
                case "4":
                    cond2 = "산재전채";
                    break;
                case "5":
                    cond2 = "산재외래";
                    break;
                case "6":
                    cond2 = "산재입원";
                    break;
                case "7":
                    cond2 = "자동차보험";
                    break;
                case "8":
                    cond2 = "재해";
                    break;
                default:
                    cond2 = "";
                    break;
            }

            // The slash appears only when both parts are non-empty. Example: AddVal1 "1" with
            // AddVal2 "5" gives [조회조건] 청구액 / 산재외래, and AddVal1 "9" with AddVal2 "2" gives [조회조건]
            // 보험입원. When both are unknown, only the prefix is left.
            if (cond.Length > 0 && cond2.Length > 0)
            {
                RepDocument.lblSearchCondi.Text= "[조회조건] " + cond + " / " + cond2;
            }
            else
            {
                RepDocument.lblSearchCondi.Text= "[조회조건] " + cond + cond2; 
            }
            
            return RepDocument;
        }
    }
}
