/*
 * Holds the inputs for a monthly order summary and builds an ActiveReports document from them. The
 * caller packs a DataTable, a YSRStatSearchCondi and a subtitle into clsCGOrderMain and passes it
 * to R_CGOrderMain as an object. SetData casts it back, binds the table to a
 * rep_FStatReps_CGOrderMain layout and hides columns that the column-authority table marks with
 * AUTH "0". It then fills the month and condition labels. The finished report is stored in the
 * base-class field use_ar.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Only carries the three inputs; it does no work of its own.
    /// </summary>
    public class clsCGOrderMain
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

        public clsCGOrderMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Builds the report in its constructor, so it is ready as soon as the object exists.
    /// </summary>
    public class R_CGOrderMain : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsCGOrderMain or the cast in SetData throws. The report is built before
        /// usePosition is assigned.
        /// </summary>
        public R_CGOrderMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Each step writes to the same new report instance, which is returned at the end.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGOrderMain useRep = new rep_FStatReps_CGOrderMain();


            //보훈청일경우, 업체코드에 대한 컬럼보기가 필요
            bool bFACECODE = YSRTrTable.IsExistFACECodeInBASECODE();


            // A direct cast, so an argument of another type fails here with InvalidCastException.
            clsCGOrderMain oClass = (clsCGOrderMain)ads;

            useRep.DataSource = oClass.P_Ds;

            //권한에 따른 보기 여부
            DataTable oDt = new DataTable();
            // The new DataTable created on the previous line is replaced at once by the query
            // result.
            oDt = YSRQueryCom.GetColumnAuth(oClass.m_Condi);

            // A table with zero columns skips the whole visibility pass, and every control stays
            // visible.
            if (oClass.P_Ds.Columns.Count > 0)
            {
                //리스트보기
                for (int j = 0; j < oClass.P_Ds.Columns.Count; j++)
                {
                    DataColumn col = oClass.P_Ds.Columns[j];

                    for (int i = 0; i < oDt.Rows.Count; i++)
                    {
                        DataRow row = oDt.Rows[i];

                        // When the flag is set, a TRCODE row in the authority table hides the
                        // TRCODE column whatever its AUTH value. The scan then moves on to the
                        // next row, so a later AUTH "0" row for the current data column is
                        // still reached.
                        if (bFACECODE && row["COL"].ToString() == "TRCODE")
                        {
                            //Detail, PageHeader 에서 Visible = false 할 컨트롤을 검색
                            for (int k = 0; k < useRep.Detail.Controls.Count; k++)
                            {
                                // The same index k walks both Detail and PageHeader, with the loop
                                // count taken from Detail only.
                                if (useRep.Detail.Controls[k].Name == "TRCODE" )
                                {
                                    useRep.Detail.Controls[k].Visible = false;
                                }

                                if (useRep.PageHeader.Controls[k].Name == "lbtrcode")
                                {
                                    useRep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            continue;
                        }

                        // A matching row hides the Detail control named like the column and the
                        // header label named "lb" plus the lowercased column name. For example,
                        // column SUMPRICE hides control SUMPRICE and label "lbsumprice".
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            //Detail, PageHeader 에서 Visible = false 할 컨트롤을 검색
                            for (int k = 0; k < useRep.Detail.Controls.Count; k ++)
                            {
                                if (useRep.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    useRep.Detail.Controls[k].Visible = false;
                                }

                                if (useRep.PageHeader.Controls[k].Name == "lb" + col.ColumnName.ToLower ())
                                {
                                    useRep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            // Stops scanning authority rows for this column once it is hidden,
                            // then goes on to the next data column.
                            break;
                        }
                    }
                }
            }

            //데이터 바인딩
            useRep.SUMPRICE.DataField = "SUMPRICE";
            // The Detail controls are bound after the visibility pass, and hidden controls keep
            // their bindings.
            useRep.CGC.DataField = "CGC";
            useRep.CGNAME.DataField = "CGNAME";
            useRep.CNTUCODE.DataField = "CNTUCODE";
            useRep.TRCODE.DataField = "TRCODE";
            useRep.FACECODE .DataField="FACECODE";

            //조회조건
            useRep.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(oClass.m_Condi.StartDate).ToString("yyyy-MM");

            // Builds the condition label. With AddVal1 "A" and AddVal2 "B" it reads "[조회조건] A /
            // B". If either value is empty, the two are joined with no separator, for example
            // "[조회조건] A".
            string AddVal1 = string.Empty;
            string AddVal2 = string.Empty;

            AddVal1 = oClass.m_Condi.AddVal1;
            AddVal2 = oClass.m_Condi.AddVal2;

            if (AddVal1.Length > 0 && AddVal2.Length > 0)
            {
                useRep.lblSearchCondi.Text = "[조회조건] " + AddVal1 + " / " + AddVal2;
            }
            else
            {
                useRep.lblSearchCondi.Text = "[조회조건] " + AddVal1 + AddVal2;
            }
           
            // The caller, the constructor, stores this report in use_ar.
            return useRep;
        }
    }
}
