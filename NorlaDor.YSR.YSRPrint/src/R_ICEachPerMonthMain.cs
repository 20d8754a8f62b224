/*
 * Builds the per-month statistics report without tax columns. SetData casts the constructor's
 * argument to clsICEachPerMonthMain, binds its DataTable and hides restricted columns found
 * through GetColumnAuth. It then binds eleven detail fields and shows the period as year-month
 * plus the outpatient/inpatient choice. The built report and position string are kept in use_ar
 * and usePosition.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

/// <summary>
/// 월별통계
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
    #region [ R_통계_ICEachPerMonthMain Class ]

	public class R_ICEachPerMonthMain : YSRGenReport
	{
		/// <summary>
		/// R_ICEachPerMonthMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICEachPerMonthMain( Object _ds, string _position )
		{
            // A wrong argument type throws InvalidCastException here, before usePosition is
            // assigned.
            use_ar = SetData(_ds);
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{ 
			rep_FStatReps_ICEachPerMonthMain rpt = new rep_FStatReps_ICEachPerMonthMain();
            clsICEachPerMonthMain _Param = (clsICEachPerMonthMain)ads;
			
			rpt.DataSource = _Param.P_Ds;

            DataTable dt = new DataTable();
            // The condition alone decides which columns are restricted; the returned table must
            // contain AUTH and COL columns or the row lookups below throw.
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < _Param.P_Ds.Columns.Count; i++)
                {
                    DataColumn Oriclomn = _Param.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow Authrow = dt.Rows[j];
                        // A restricted column hides the Detail control named LB plus the column
                        // and the header control named with the column in lower case; a column
                        // with no such controls changes nothing.
                        if (Authrow["AUTH"].ToString() == "0" && Authrow["COL"].ToString() == Oriclomn.ColumnName)
                        {
                            for (int x = 0; x < rpt.Detail.Controls.Count; x++)
                            {
                                if (rpt.Detail.Controls[x].Name == "LB" + Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;
                            }
                            for (int x = 0; x < rpt.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // Ends the search for this column after its first "0" row.
                            break;
                        }
                    }
                }
            }

			// A column listed here but absent from the table is still bound by name.
			rpt.LBMONTH.DataField = "MONTH";
			rpt.LBTOTJINRYOBI.DataField = "TOTJINRYOBI";
			rpt.LBRECVMONEY.DataField = "RECVMONEY";			
			rpt.LBBONGY.DataField = "BONGY";			
			rpt.LBBONNGY.DataField = "BONNGY";
			rpt.LBCHO.DataField = "CHO";			
			rpt.LBJAE.DataField = "JAE";			
			rpt.LBPACNT.DataField = "PACNT";			
			rpt.LBPERJINRYOBI.DataField = "PERJINRYOBI";
			rpt.LBTOTPRICE.DataField = "TOTPRICE";			
			rpt.LBCHUNGGU.DataField = "CHUNGGU";			
			
			// Each end is converted to a DateTime and printed as year and month only; a value that
			// cannot be converted throws.
			rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(_Param.m_Condi.StartDate).ToString("yyyy-MM") + "~" + Convert.ToDateTime(_Param.m_Condi.EndDate).ToString("yyyy-MM");
			
			// Only All, Out and In produce text; other values leave the label empty.
			if( _Param.m_Condi.OutIn == enOutIn.All )
				rpt.lblSearchCondi.Text = "[외/입 구분]  전체 ";
			else if( _Param.m_Condi.OutIn == enOutIn.Out )
				rpt.lblSearchCondi.Text = "[외/입 구분]  외래 ";
			else if( _Param.m_Condi.OutIn == enOutIn.In )
				rpt.lblSearchCondi.Text = "[외/입 구분]  입원 ";
			else
				rpt.lblSearchCondi.Text = "";

			return rpt;
		}
	}
	#endregion

    #region [ clsICEachPerMonthMain Class ]

	//  Biz   통계 의료수입 상세
	public class clsICEachPerMonthMain
	{
		/// <summary>
		/// Bound to the report and read for column names; a null table fails in SetData.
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
        /// Stores the three values unchanged.
        /// </summary>
        public clsICEachPerMonthMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
		
	}

	#endregion
}
