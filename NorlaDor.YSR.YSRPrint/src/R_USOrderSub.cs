/*
 * Builds a per-date report from a clsUSOrderSub holder. SetData binds the table to
 * rep_FStatReps_USOrderSub, hides the columns that the authority table denies, and binds five
 * fields. It then sets the date label from the condition and the prescription label from the
 * caption. The title comes from USTNAME through GetTitleName with the "-내원일별" suffix, and the
 * division label comes from OutIn.
 */
using System;

using DataDynamics.ActiveReports;

using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_USOrderSub : YSRGenReport
    {
        public R_USOrderSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_USOrderSub rep = new rep_FStatReps_USOrderSub();

            clsUSOrderSub ds = (clsUSOrderSub)ads;

            rep.DataSource = ds.P_Ds;
            DataTable dtAuth = new DataTable();
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);
            // For each column, the first authority row with AUTH "0" and a matching COL hides the
            // Detail control of that name and the header label "lb" plus the lowercased name. The
            // break then skips the remaining authority rows.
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
            rep.JSDATE.DataField = "JSDATE";
            rep.USECNT.DataField = "USECNT";
            rep.USEDAY.DataField = "USEDAY";
            rep.USEAMT.DataField = "USEAMT";
            rep.ORDERCNT.DataField = "ORDERCNT";
            // Unlike R_USOrderDetail, the date label here always comes from the condition dates,
            // never from the caption.
            rep.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            // An empty caption leaves lblSubCap at its designer text. The title and division
            // labels below are set in either case.
            if (ds.m_SubCap != String.Empty)
            {
                string strGubun = string.Empty;
                if (ds.m_Condi.OutIn == YSRComClass.enOutIn.All)
                {

                }
                else
                    strGubun = ds.m_Condi.OutIn.ToString();


                string strS = Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy");
                string strE = Convert.ToDateTime(ds.m_Condi.EndDate).ToString("yyyy");

                // The exact caption "합계" is shown whole. Any other caption is split on '|' and
                // only its third part is shown, e.g. "A|B|Drug" gives "[처방] Drug".
                if (ds.m_SubCap == "합계")
                {
                    rep.lblSubCap.Text = "[처방] " + ds.m_SubCap;
                }
                else
                {
                    string[] strSubCap = ds.m_SubCap.Split('|');
                    rep.lblSubCap.Text = "[처방] " + strSubCap[2];
                }
            }
            // If TagId's id part is not numeric, the title is just "-내원일별".
            rep.lblTitle.Text = GetTitleName(ds.m_Condi.TagId) + "-내원일별";
            // All maps to 전체, Out to 외래 and In to 입원. Any other value leaves the label empty.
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
            return rep;
        }
        /// <summary>
        /// Returns an empty string without a query when element 1 of the '&amp;' split is not a
        /// long. Otherwise it returns the TITLENAME scalar for that id.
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
    /// Holder for R_USOrderSub. Its caption decides the prescription label: empty, "합계", or a
    /// '|'-separated string.
    /// </summary>
    public class clsUSOrderSub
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

        public clsUSOrderSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
