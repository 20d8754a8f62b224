/*
 * Builds a per-day statistics report that adds three tax columns to the daily figures. The
 * constructor passes its Object argument to SetData, which casts it to
 * clsICEachPerDayIncludeTaxMain and binds the carried DataTable to a new report. SetData then
 * hides the controls of columns restricted by YSRQueryCom.GetColumnAuth, binds each detail field
 * and fills the period and outpatient/inpatient labels. The result and the position string go into
 * the inherited use_ar and usePosition fields.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

/// <summary>
/// 일별통계(부가세포함)
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	#region [ R_통계_ICEachPerDayIncludeTaxMain Class ]

	public class R_ICEachPerDayIncludeTaxMain : YSRGenReport
	{

		/// <summary>
		/// R_ICEachPerDayIncludeTaxMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICEachPerDayIncludeTaxMain( Object _ds, string _position )
		{
            // SetData runs inside the constructor, so a wrong argument fails here: anything that
            // is not a clsICEachPerDayIncludeTaxMain throws InvalidCastException from the cast.
            use_ar = SetData( _ds );
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{
            rep_FStatReps_ICEachPerDayIncludeTaxMain rpt = new rep_FStatReps_ICEachPerDayIncludeTaxMain();
            clsICEachPerDayIncludeTaxMain _Param = ( clsICEachPerDayIncludeTaxMain )ads;
			
			rpt.DataSource = _Param.P_Ds;

            DataTable dt = new DataTable();
            // Each returned row pairs a column name in COL with a flag in AUTH; only the exact
            // string "0" hides that column, and any other value leaves it shown.
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < _Param.P_Ds.Columns.Count; i++)
                {
                    DataColumn Oriclomn = _Param.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow Authrow = dt.Rows[j];
                        // The comparison is ordinal and case-sensitive, so COL must equal
                        // ColumnName exactly; a row with COL BILLAMT and AUTH 0 hides the Detail
                        // control LBBILLAMT and the header control billamt.
                        if (Authrow["AUTH"].ToString() == "0" && Authrow["COL"].ToString() == Oriclomn.ColumnName)
                        {
                            for (int x = 0; x < rpt.Detail.Controls.Count; x++)
                            {
                                // Detail controls are matched on "LB" plus the column name. Page
                                // header controls are matched on the lowercased name, so header
                                // labels must be named in lower case.
                                if (rpt.Detail.Controls[x].Name == "LB" + Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;
                            }
                            for (int x = 0; x < rpt.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // Only the first matching restricted row is acted on for each column,
                            // so duplicate rows for the same column change nothing.
                            break;
                        }
                    }
                }
            }

			// Bindings are assigned even to controls hidden above, so hiding only affects what is
			// drawn and the values stay in the bound table.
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
			rpt.TOTTAXJINRYOBI.DataField = "TOTTAXJINRYOBI";
			rpt.TAXBILL.DataField = "TAXBILL";
			rpt.TAXCARD.DataField = "TAXCARD";

			// Start and end are joined in their default string form without reformatting, so
			// values A and B print as "[조 회 일] A~B".
			rpt.lblSearchDate.Text = "[조 회 일] " + _Param.m_Condi.StartDate + "~" + _Param.m_Condi.EndDate;
			
			// An OutIn value other than All, Out or In sets the condition label to an empty
			// string.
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

	#region [ clsICEachPerDayIncludeTaxMain Class ]

	//  Biz   통계 의료수입(부가세포함)
	public class clsICEachPerDayIncludeTaxMain
	{
		/// <summary>
		/// Becomes the report's DataSource and supplies the column names for the permission pass;
		/// SetData dereferences it without a null check.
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
        /// Stores the three values as given; a null table or condition is not rejected here and
        /// fails only when SetData reads it.
        /// </summary>
        public clsICEachPerDayIncludeTaxMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
		
	}

	#endregion

	#endregion
}
