/*
 * Builds a detail report from a clsUSOrderDetail holder. SetData binds the table to
 * rep_FStatReps_USOrderDetail, hides the columns that the authority table denies, and binds seven
 * fields. Unless the caption is exactly ", ", it splits the caption on '|' to fill the
 * prescription and date labels. GetTitleName fetches the title text from USTNAME by the numeric id
 * in TagId, and the "-내원일별-사용자" suffix is added to it.
 */
using System;
using DataDynamics.ActiveReports;

using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_USOrderDetail : YSRGenReport
    {
        public R_USOrderDetail(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_USOrderDetail rep = new rep_FStatReps_USOrderDetail();

            clsUSOrderDetail ds = (clsUSOrderDetail)ads;

            rep.DataSource = ds.P_Ds;
            DataTable dtAuth = new DataTable();
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);
            // On the first authority row with AUTH "0" that matches a column, the column's Detail
            // control is hidden, along with the header label "lb" plus the lowercased name. For
            // example, DUSEAMT hides DUSEAMT and lbduseamt. The break then ends the scan for that
            // column.
            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = ds.P_Ds.Columns[i];
                    for (int k = 0; k < dtAuth.Rows.Count; k++)
                    {
                        DataRow row = dtAuth.Rows[k];
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int j = 0; j < rep.Detail.Controls.Count; j++)
                            {
                                if (rep.Detail.Controls[j].Name == col.ColumnName)
                                    rep.Detail.Controls[j].Visible = false;
                            }
                            for (int j = 0; j < rep.PageHeader.Controls.Count; j++)
                            {
                                if (rep.PageHeader.Controls[j].Name == "lb" + col.ColumnName.ToLower())
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            rep.PATIENT.DataField = "PATIENT";
            rep.CNO.DataField = "CNO";
            rep.PREGI.DataField = "PREGI";
            rep.DJSDATE.DataField = "DJSDATE"; //내원일
            rep.DUSECNT.DataField = "DUSECNT";
            rep.DUSEDAY.DataField = "DUSEDAY";
            rep.DUSEAMT.DataField = "DUSEAMT";

            // When the caption is exactly ", " this block is skipped, leaving lblSubCap,
            // lblSearchDate, lblTitle and lblSearchCondi at their designer text.
            if (ds.m_SubCap != ", ")
            {
                string strGubun = string.Empty;
                if (ds.m_Condi.OutIn == YSRComClass.enOutIn.All)
                {

                }
                else
                    strGubun = ds.m_Condi.OutIn.ToString();

                string strS = Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy");
                string strE = Convert.ToDateTime(ds.m_Condi.EndDate).ToString("yyyy");

                int inposition = ds.m_SubCap.IndexOf(",");
                // Example: "A|2020-01-01~2020-01-31/x|Drug, 합계" has three parts. The prescription
                // label gets "Drug", and the date label gets the second part up to its first '/',
                // which is "2020-01-01~2020-01-31".
                string[] strSubCap = ds.m_SubCap.Split('|');
                string strUse = string.Empty;
                if (strSubCap.Length >= 3)
                {
                    strUse = strSubCap[2].Replace(", 합계", "");
                }
                else
                {
                    // With fewer than three parts, the first part is printed after ", 합계" is removed.
                    strUse = strSubCap[0].Replace(", 합계", "");
                }
                rep.lblSubCap.Text   = "[처방] " + strUse;
                if (strSubCap.Length >= 2)
                {
                    rep.lblSearchDate.Text = "[조 회 일] " + strSubCap[1].Substring(0, strSubCap[1].IndexOf('/'));
                }
                else
                {
                    // With a single part, the date label repeats the prescription text rather than
                    // showing a date.
                    rep.lblSearchDate.Text = "[조 회 일] " + strUse;
                }
                // If TagId's id part is not numeric, the title is just the suffix.
                rep.lblTitle.Text = GetTitleName(ds.m_Condi.TagId) + "-내원일별-사용자";
                // All maps to 전체, Out to 외래 and In to 입원. Any other OutIn value clears the label.
                if (ds.m_Condi.OutIn == YSRComClass.enOutIn.All)
                {
                    rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
                }
                else if (ds.m_Condi.OutIn == YSRComClass.enOutIn.Out)
                {
                    rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
                }
                else if (ds.m_Condi.OutIn == YSRComClass.enOutIn.In)
                {
                    rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
                }
                else
                {
                    rep.lblSearchCondi.Text = "";
                }
            }


            return rep;
        }

        /// <summary>
        /// Uses element 1 of UBString.SplitterByChar(aTagId, '&amp;') as the title id and returns
        /// an empty string without querying when that element is not a long. Otherwise it embeds
        /// the parsed number, not the raw tag text, in a scalar select on USTNAME and returns the
        /// result.
        /// </summary>
        private string GetTitleName(string aTagId)
        {
            string strRes = string.Empty;
            string[] tags = UBString.SplitterByChar(aTagId, '&');

            long titleId;
            if (!long.TryParse(tags[1], out titleId))
                return strRes;

            strRes = string.Empty + "SELECT TITLENAME FROM USTNAME " +
                         "WHERE TITLEID = " + titleId.ToString();
            strRes = YSRConnect.YSRExecuteScalar(strRes);

            return strRes;
        }
    
    }

    /// <summary>
    /// Holder passed to R_USOrderDetail. Unlike the summary reports, this one reads m_SubCap to
    /// build its labels.
    /// </summary>
    public class clsUSOrderDetail
    {
        #region ▶ Fileds
        private DataTable aDt;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;
        #endregion

        #region ▶ Properties
        public DataTable P_Ds
        {
            get { return aDt; }
            set { aDt = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        #endregion

        public clsUSOrderDetail(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
