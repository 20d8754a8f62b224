/*
 * Builds the per-day statistics report without tax columns, in the same way as the tax-inclusive
 * daily report. The constructor's argument is cast to clsICEachPerDayMain inside SetData, which
 * binds its DataTable and hides the controls of every column that GetColumnAuth flags with AUTH
 * "0". It then binds fourteen detail fields and writes the period and outpatient/inpatient labels
 * from the search condition. The report and the position string are stored in the inherited use_ar
 * and usePosition fields.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;



namespace NorlaDor.YSR.YSRPrint
{
    #region [ R_통계_ICEachPerDayMain Class ]

	public class R_ICEachPerDayMain : YSRGenReport
	{
		/// <summary>
		/// R_ICEachPerDayMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICEachPerDayMain( Object _ds, string _position )
		{
            // The report is fully built before usePosition is set; an argument of another type
            // throws InvalidCastException during construction.
            use_ar = SetData(_ds);
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{

            rep_FStatReps_ICEachPerDayMain rpt = new rep_FStatReps_ICEachPerDayMain();
            clsICEachPerDayMain _Param = (clsICEachPerDayMain)ads;
			
			rpt.DataSource = _Param.P_Ds;


            DataTable dt = new DataTable();
            // The permission rows depend only on the search condition, not on the table, so the
            // same condition yields the same hidden columns whatever data is passed.
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
                // Every data column is checked against every permission row, so the work grows
                // with columns times rows times controls.
                for (int i = 0; i < _Param.P_Ds.Columns.Count; i++)
                {
                    DataColumn Oriclomn = _Param.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow Authrow = dt.Rows[j];
                        if (Authrow["AUTH"].ToString() == "0" && Authrow["COL"].ToString() == Oriclomn.ColumnName)
                        {
                            for (int x = 0; x < rpt.Detail.Controls.Count; x++)
                            {
                                // Header labels are compared against the lowercased column name,
                                // and Detail names against "LB" plus the name.
                                if (rpt.Detail.Controls[x].Name == "LB" + Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;
                            }
                            for (int x = 0; x < rpt.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // Leaves the permission scan after the first "0" match for this column
                            // and moves to the next column.
                            break;
                        }
                    }
                }
            }

			// These bindings use the same column names the permission pass matches, so a column
			// named DAY that is restricted hides LBDAY in the Detail band.
			rpt.LBDAY.DataField = "DAY";
			rpt.LBTOTJINRYOBI.DataField = "TOTJINRYOBI";
			rpt.LBCHUNGGU.DataField = "CHUNGGU";
			rpt.LBRECVMONEY.DataField = "RECVMONEY";			
			rpt.LBBONGY.DataField = "BONGY";			
			rpt.LBBONNGY.DataField = "BONNGY";
			rpt.LBCHO.DataField = "CHO";			
			rpt.LBJAE.DataField = "JAE";			
			rpt.LBPACNT.DataField = "PACNT";			
			rpt.LBPERJINRYOBI.DataField = "PERJINRYOBI";
			rpt.LBPERCHUNGGU.DataField = "PERCHUNGGU";
			rpt.LBBILLAMT.DataField = "BILLAMT";			
			rpt.LBCARDAMT.DataField = "CARDAMT";
			rpt.LBTOTPRICE.DataField = "TOTPRICE";			

			// StartDate and EndDate are printed as they are, so any time part or formatting they
			// carry shows up in the label.
			rpt.lblSearchDate.Text = "[조 회 일] " + _Param.m_Condi.StartDate + "~" + _Param.m_Condi.EndDate;
			
			// Only the three known OutIn values produce text; any other value leaves an empty
			// label.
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

    #region [ clsICEachPerDayMain Class ]

	//  Biz   통계 의료수입 상세
	public class clsICEachPerDayMain
	{
		/// <summary>
		/// The table bound to the report; it must be non-null with named columns before SetData
		/// runs.
		/// </summary>
		private DataTable	useDs;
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
        /// No defaults are applied; m_SubCap takes whatever string is passed, including null,
        /// replacing the empty-string initializer.
        /// </summary>
        public clsICEachPerDayMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
		
	}

	#endregion
}
