/*
 * Builds a per-month statistics report that includes tax columns. SetData casts the constructor's
 * argument to clsICEachPerMonthIncludeTaxhMain, binds its DataTable and hides the controls of
 * columns restricted by GetColumnAuth. It then binds the detail fields, including MONTH and the
 * three tax columns, and prints the period as year-month only. The built report and the position
 * string go into use_ar and usePosition.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 월별통계(부가세포함)
    /// </summary>
    public class R_ICEachPerMonthIncludeTaxMain : YSRGenReport
    {
		/// <summary>
		/// R_ICEachPerMonthIncludeTaxMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICEachPerMonthIncludeTaxMain( Object _ds, string _position )
		{
            // Everything in SetData happens at construction, so casting or date-conversion
            // failures surface from this constructor.
            use_ar = SetData(_ds);
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{ 
			rep_FStatReps_ICEachPerMonthIncludeTaxMain rpt = new rep_FStatReps_ICEachPerMonthIncludeTaxMain();
            clsICEachPerMonthIncludeTaxhMain _Param = (clsICEachPerMonthIncludeTaxhMain)ads;
			
			rpt.DataSource = _Param.P_Ds;

            DataTable dt = new DataTable();
            // Only rows whose AUTH text is exactly "0" hide anything; the match is made on the COL
            // text against each data column name.
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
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
                                // Detail controls are named with the LB prefix, so column PACNT
                                // maps to control LBPACNT when restricted.
                                if (rpt.Detail.Controls[x].Name == "LB" + Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;
                            }
                            for (int x = 0; x < rpt.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // One restricted row per column is enough; later rows for the same
                            // column are not examined.
                            break;
                        }
                    }
                }
            }

			// MONTH replaces the DAY field of the daily report, and PERCHUNGGU, BILLAMT and
			// CARDAMT are not bound here.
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
			rpt.TOTTAXJINRYOBI.DataField = "TOTTAXJINRYOBI";
			rpt.TAXBILL.DataField = "TAXBILL";
			rpt.TAXCARD.DataField = "TAXCARD";
			
			// Both ends go through Convert.ToDateTime and then the "yyyy-MM" format, so the day
			// part is dropped and each value must be convertible to a DateTime or the method
			// throws.
			rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(_Param.m_Condi.StartDate).ToString("yyyy-MM") + "~" + Convert.ToDateTime(_Param.m_Condi.EndDate).ToString("yyyy-MM");
			
			// Any OutIn value other than All, Out or In sets the condition label to an empty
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


    //  Biz   통계 의료수입(부가세포함)
    public class clsICEachPerMonthIncludeTaxhMain
	{
		/// <summary>
		/// Table bound as DataSource and scanned for column names; it must be non-null.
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
        /// Assigns the table, condition and caption as given, without checks.
        /// </summary>
        public clsICEachPerMonthIncludeTaxhMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
    }
}
