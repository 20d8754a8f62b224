/*
 * Builds the reduction-amount report listing one row per record with date, chart number and
 * patient. The parameter is cast first because the report constructor needs the Bohun flag from
 * its condition. Restricted columns from GetColumnAuth are hidden, fields are bound, and
 * REDUCTIONRATE is bound only when Bohun is true. Only the period label is written; this report
 * sets no outpatient/inpatient label.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

/// <summary>
/// 감액 통계
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
    #region [ R_통계_ICGamAekMain Class ]

	public class R_ICGamAekMain : YSRGenReport
	{
		/// <summary>
		/// R_ICGamAekMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICGamAekMain( Object _ds, string _position )
		{
            use_ar = SetData(_ds);
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{

            // The cast must come before the report is created, since the report's constructor
            // takes m_Condi.Bohun.
            clsICGamAekMain _Param = (clsICGamAekMain)ads;
            // The same Bohun flag later decides whether REDUCTIONRATE is bound, so report layout
            // and binding follow one value.
            rep_FStatReps_ICGamAekMain rpt = new rep_FStatReps_ICGamAekMain(_Param.m_Condi.Bohun);
			
			rpt.DataSource = _Param.P_Ds;

            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < _Param.P_Ds.Columns.Count; i++)
                {
                    DataColumn Oriclomn = _Param.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow Authrow = dt.Rows[j];
                        // Rows are matched on exact COL text and AUTH "0"; any other AUTH value
                        // keeps the column visible.
                        if (Authrow["AUTH"].ToString() == "0" && Authrow["COL"].ToString() == Oriclomn.ColumnName)
                        {
                            for (int x = 0; x < rpt.Detail.Controls.Count; x++)
                            {
                                // Detail controls here carry the bare column name with no LB
                                // prefix, so column PATIENT maps to control PATIENT.
                                if (rpt.Detail.Controls[x].Name == Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;
                            }
                            for (int x = 0; x < rpt.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // Stops at the first restricted row for this column.
                            break;
                        }
                    }
                }
            }

			rpt.JSDATE.DataField = "JSDATE";
			rpt.CNO.DataField = "CNO";			
			rpt.PATIENT.DataField = "PATIENT";
            // When Bohun is false, REDUCTIONRATE gets no DataField here.
            if (_Param.m_Condi.Bohun)
            { 
                rpt.REDUCTIONRATE.DataField = "REDUCTIONRATE";
            }
			rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
			rpt.CHUNGGU.DataField = "CHUNGGU";
			rpt.RECVMONEY.DataField = "RECVMONEY";
			rpt.BONGY.DataField = "BONGY";			
			rpt.BONNGY.DataField = "BONNGY";
			rpt.DISCOUNTPRI.DataField = "DISCOUNTPRI";			

			// The period prints in the values' default string form; lblSearchCondi is not assigned
			// in this report.
			rpt.lblSearchDate.Text = "[조 회 일] " + _Param.m_Condi.StartDate + "~" + _Param.m_Condi.EndDate;
						
			return rpt;
		}
	}
	#endregion

    #region [ clsICGamAekMain Class ]

    //  Biz   통계 의료수입 상세
    public class clsICGamAekMain
	{
		/// <summary>
		/// Bound as DataSource; a null table fails on the first column check.
		/// </summary>
		private DataTable	    useDs;
        private YSRStatSearchCondi aCondi;
		
		public DataTable P_Ds
		{
			get { return useDs;  }
			set { useDs = value; }
		}

        public YSRStatSearchCondi m_Condi
		{
			get { return aCondi;  }
			set { aCondi = value; }
		}

		public string m_SubCap
		{
			get { return aSubCap;  }
			set { aSubCap = value; }
		}

		private string aSubCap = string.Empty;

        /// <summary>
        /// Stores the values unchanged; the condition's Bohun flag is read later by SetData.
        /// </summary>
        public clsICGamAekMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
		
	}

	#endregion
}
