/*
 * Configures the ActiveReports layout for a clsICJaboSub holder, using all three of its values.
 * P_Ds is the data source and the rows to print. m_Condi supplies the permission lookup, the date
 * range and the OutIn label. m_SubCap fills the lblSubCap caption. Before binding, any data column
 * that the permission table marks with AUTH "0" is hidden in the detail band by its exact name and
 * in the page header by its lower-case name. The constructor builds the report into the inherited
 * use_ar and then stores usePosition.
 */
using System;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICJaboSub : YSRGenReport
    {
        public R_ICJaboSub(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        
        /// <summary>
        /// A non-clsICJaboSub argument throws InvalidCastException. A null argument passes the cast
        /// and then throws NullReferenceException at P_Ds.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICJaboSub rp = new rep_FStatReps_ICJaboSub();


            clsICJaboSub clsAds = (clsICJaboSub)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            //권한 체크 후 조정

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    // Only columns present in P_Ds are checked, so permission rows for other
                    // columns hide nothing. For example, COL=TEL, AUTH=0 hides detail control TEL
                    // and header control tel but leaves TEL2 alone, because the names are compared
                    // exactly.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail controls must match the column name exactly and header labels
                            // its lower-case form; the header is scanned over its own controls.
                            for (int k = 0; k < rp.Detail.Controls.Count; k++)
                            {
                                if (rp.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    rp.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < rp.PageHeader.Controls.Count; k++)
                            {
                                if (rp.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    rp.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // The first matching row settles the column, since more matches would
                            // only set Visible to false again.
                            break;
                        }
                    }
                }
            }

            rp.CNO.DataField = "CNO";
            rp.PATIENT.DataField = "PATIENT";
            rp.UNAME.DataField = "UNAME";
            rp.PREGI.DataField = "PREGI";
            rp.TEL.DataField = "TEL";
            rp.ADDRESS.DataField = "ADDRESS";
            rp.GUBUN.DataField = "GUBUN";

            rp.TEL2.DataField = "TEL2";
            rp.TOTJINRYOBI1.DataField = "TOTJINRYOBI1";
            rp.CHUNGGU1.DataField = "CHUNGGU1";
            rp.BONNGY1.DataField = "BONNGY1";

            // The date range is plain concatenation of the two values with a tilde between them.
            rp.lblSearchDate.Text = "[조 회 기 간] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;
            // m_SubCap is appended as is, so an empty or null value leaves only the prefix.
            rp.lblSubCap.Text = "[보 험 사] " + clsAds.m_SubCap;

            // All, Out and In each choose a fixed label. Any other enOutIn value blanks
            // lblSearchCondi.
            if (clsAds.m_Condi.OutIn == enOutIn.All)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (clsAds.m_Condi.OutIn == enOutIn.Out)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (clsAds.m_Condi.OutIn == enOutIn.In)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rp.lblSearchCondi.Text = "";
            }
            
            return rp;
        }
    }
}
