/*
 * Builds the outpatient and inpatient count report by UDEPT. SetData casts the argument to
 * clsPSNewPuHeCen, binds its table and hides the detail controls of columns the auth table marks
 * with AUTH "0". It then binds four detail fields and sets a period caption from the condition's
 * Duration and StartDate. The hiding pass here does not touch page-header controls.
 * clsPSNewPuHeCen carries the table, condition and caption to the report.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 실적보고서 외래 입원환자 진료실적 및 수가
    /// </summary>
    public class R_PSNewPuHeCen : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsPSNewPuHeCen, or the cast in SetData throws InvalidCastException.
        /// usePosition is assigned after the report is built.
        /// </summary>
        public R_PSNewPuHeCen(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSNewPuHeCen ar = new rep_FStatReps_PSNewPuHeCen();
            clsPSNewPuHeCen ds = (clsPSNewPuHeCen)ads;

            // P_Ds must not be null, because its Columns are read below.
            ar.DataSource = ds.P_Ds;
           
            DataTable dt = new DataTable();
            dt = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = ds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // A matching row needs AUTH exactly "0" and COL equal to the column name.
                        // Only the Detail band is searched, so header captions stay visible even
                        // when their column is hidden.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    ar.Detail.Controls[k].Visible = false;
                                }
                            }
                            // The first matching auth row settles the column.
                            break;

                        }
                    }
                }
            }
            ar.UDEPT.DataField = "UDEPT";
            // The detail control OUTCNT reads the column OUTWCNT. The two names differ, so
            // renaming either one must keep this pairing.
            ar.OUTCNT.DataField = "OUTWCNT";
            ar.IWCNT.DataField = "IWCNT";
            ar.IWDURING.DataField = "IWDURING";
            // Duration duWeek prints only the year, and every
            // other value prints year and month.
            if (ds.m_Condi.Duration == enDuration.년)
            {
                // For enDuration.년 only the year of StartDate is printed. StartDate must parse
                // with Convert.ToDateTime, or a FormatException is thrown.
                ar.lblSearchDate.Text = "조회년도 : " + System.Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy");
            }
            else
            {
                // Every other Duration value uses the yyyy-MM pattern, so the day part of
                // StartDate is dropped.
                ar.lblSearchDate.Text = "조회년월 : " + System.Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy-MM");
            }
            return ar;
        }

    }
    /// <summary>
    /// Holds the table, search condition and caption for R_PSNewPuHeCen. The constructor stores
    /// them without checks.
    /// </summary>
    public class clsPSNewPuHeCen
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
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
        string aSubCap=string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsPSNewPuHeCen(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
