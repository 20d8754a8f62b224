/*
 * Builds an order summary report from a clsUSOrderMain holder. SetData first asks once whether a
 * FACE code exists, then binds the table to rep_FStatReps_USOrderMain and hides the columns that
 * the authority table denies. When the FACE code exists it also hides YCODE. It then binds five
 * fields and fills the date, title and division labels. GetTitleName supplies the title from
 * USTNAME by the id in TagId, and the holder's caption is not read.
 */
using System;

using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_USOrderMain : YSRGenReport
    {
        public R_USOrderMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_USOrderMain rep = new rep_FStatReps_USOrderMain();
            // Queried once, before the loops; the result decides the YCODE rule for every
            // authority row.
            bool bFaceVisible = YSRTrTable.IsExistFACECodeInBASECODE();
            clsUSOrderMain ds = (clsUSOrderMain)ads;

            rep.DataSource = ds.P_Ds;

            DataTable dtAuth = new DataTable();
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {

                    DataColumn col = ds.P_Ds.Columns[i];

                    // The YCODE test sits inside the column loop, so it can run again for each
                    // column that reaches that row. Hiding an already hidden control changes
                    // nothing.
                    for (int k = 0; k < dtAuth.Rows.Count; k++)
                    {

                        DataRow row = dtAuth.Rows[k];

                        // When the FACE code exists, YCODE and its lbycode label are hidden
                        // whatever the AUTH value is. This test runs before the AUTH test, and its
                        // continue skips that test for the row.
                        if(bFaceVisible && row["COL"].ToString() == "YCODE")
                        {
                            for (int j = 0; j < rep.Detail.Controls.Count; j++)
                            {
                                if (rep.Detail.Controls[j].Name == "YCODE")
                                    rep.Detail.Controls[j].Visible = false;
                                if (rep.PageHeader.Controls[j].Name == "lbycode")
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            continue;
                        }
                        // This is the same rule as the other reports: the Detail control and the
                        // "lb" plus lowercased header label are hidden, e.g. TOTAMT hides TOTAMT
                        // and lbtotamt. The break then ends the scan for this column.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int j = 0; j < rep.Detail.Controls.Count; j++)
                            {
                                if (rep.Detail.Controls[j].Name == col.ColumnName)
                                    rep.Detail.Controls[j].Visible = false;
                            }
                            for (int j = 0; j < rep.PageHeader.Controls.Count; j++)
                            {
                                if (rep .PageHeader.Controls[j].Name == "lb" + col.ColumnName.ToLower())
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            // These bindings are set whether or not a control was hidden above, so hidden columns
            // are still bound.
            rep.YCODE.DataField = "YCODE";
            rep.YNAME.DataField = "YNAME";
            rep.TOTCNT.DataField = "TOTCNT";
            rep.FACECODE.DataField = "FACECODE";
            rep.TOTAMT.DataField = "TOTAMT";
            rep.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            // The title is the USTNAME text with no suffix. It is empty when TagId's id part is
            // not numeric.
            rep.lblTitle.Text = GetTitleName(ds.m_Condi.TagId);
            // All maps to 전체, Out to 외래 and In to 입원. Any other value clears the label.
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
        /// long. Otherwise it returns the TITLENAME scalar for that parsed id.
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
    /// Holder for R_USOrderMain; only P_Ds and m_Condi are read there.
    /// </summary>
    public class clsUSOrderMain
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

        public clsUSOrderMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
