/*
 * Holds the inputs for an order detail listing and builds its ActiveReports document. R_CGOrderSub
 * takes a clsCGOrderSub as an object, casts it back and binds its DataTable to a
 * rep_FStatReps_CGOrderSub layout. It hides columns that the authority table marks with AUTH "0".
 * It then sets the month, prescription-name and condition labels. The subtitle is read here,
 * unlike in the main order report.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Only carries the table, the search condition and the subtitle for R_CGOrderSub.
    /// </summary>
    public class clsCGOrderSub
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;

        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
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

        public clsCGOrderSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Like R_CGOrderMain, but with no TRCODE special case, and it prints a subtitle label.
    /// </summary>
    public class R_CGOrderSub : YSRGenReport
    {
        public R_CGOrderSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// _ds must be a clsCGOrderSub, or the cast below throws InvalidCastException.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGOrderSub useRep = new rep_FStatReps_CGOrderSub();

            clsCGOrderSub oClass = (clsCGOrderSub)ads;

            useRep.DataSource = oClass.P_Ds;

            //권한에 따른 보기 여부
            DataTable oDt = new DataTable();
            oDt = YSRQueryCom.GetColumnAuth(oClass.m_Condi);

            //리스트보기
            if (oClass.P_Ds.Columns.Count > 0)
            {

                for (int j = 0; j < oClass.P_Ds.Columns.Count; j++)
                {
                    DataColumn col = oClass.P_Ds.Columns[j];

                    for (int i = 0; i < oDt.Rows.Count; i++)
                    {
                        DataRow row = oDt.Rows[i];
                        // The first AUTH "0" row whose COL equals this column hides the matching
                        // controls.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int k = 0; k < useRep.Detail.Controls.Count; k++)
                            {
                                if (useRep.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    useRep.Detail.Controls[k].Visible = false;
                                }

                                // Here the header label name is just the lowercased column name,
                                // with no "lb" prefix. For example, column PATIENT matches header
                                // control "patient".
                                if (useRep.PageHeader.Controls[k].Name == col.ColumnName.ToLower())
                                {
                                    useRep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            // Leaves the row scan after the first match, so duplicate authority
                            // rows for a column change nothing.
                            break;
                        }
                    }
                }
            }

            //데이터 바인딩
            useRep.CHUNGGU.DataField = "CHUNGGU";
            // Bindings are set after the visibility pass, and a hidden control is still bound.
            useRep.JINRYOBI.DataField = "JINRYOBI";
            useRep.AUDEPT.DataField = "AUDEPT";
            useRep.JJGUBUN.DataField = "JJGUBUN";
            useRep.PATIENT.DataField = "PATIENT";
            useRep.SERIAL.DataField = "SERIAL";
            useRep.TOTSERIAL.DataField = "TOTSERIAL";
            useRep.UCODE.DataField = "UCODE";
            useRep.CNO.DataField = "CNO";
            useRep.BONGY.DataField = "BONGY";
            

            //조회조건
            useRep.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(oClass.m_Condi.StartDate).ToString("yyyy-MM");

            //처방명칭
            string[] CGName = oClass.m_SubCap.Split(',');
            // Split always returns at least one element, so nLen - 1 is never negative.
            int nLen = CGName.Length;

            // Shows the last comma-separated piece of the subtitle. For example, "A01,Blood test"
            // gives "Blood test", and a subtitle with no comma is shown whole.
            useRep.lblSubCap.Text = "처방명칭 : " + CGName[nLen - 1];

            string AddVal1 = string.Empty;
            string AddVal2 = string.Empty;

            AddVal1 = oClass.m_Condi.AddVal1;
            AddVal2 = oClass.m_Condi.AddVal2;

            // With AddVal1 "X" and AddVal2 "Y" the label reads "[조회조건] X / Y". If either is empty,
            // the label shows only the other, with no slash.
            if (AddVal1.Length > 0 && AddVal2.Length > 0)
            {
                useRep.lblSearchCondi.Text = "[조회조건] " + AddVal1 + " / " + AddVal2;
            }
            else
            {
                useRep.lblSearchCondi.Text = "[조회조건] " + AddVal1 + AddVal2;
            }
            
            // The constructor stores the returned report in use_ar.
            return useRep;
        }
    }
}
