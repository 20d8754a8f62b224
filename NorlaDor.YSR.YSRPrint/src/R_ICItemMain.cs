/*
 * Builds the revenue-by-item report, whose rows carry an ITEM label, a set of B-numbered amount
 * columns, Betc, SUM and several totals. SetData casts the constructor's argument to
 * clsICItemMain, binds its table and hides columns restricted by GetColumnAuth. It then binds
 * twenty detail fields and fills the period and outpatient/inpatient labels. The report and
 * position string are stored in use_ar and usePosition.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

/// <summary>
/// 진료항목별 의료수입 통계
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
    #region [ R_통계_ICItemMain Class ]

	public class R_ICItemMain : YSRGenReport
	{
		/// <summary>
		/// R_통계_ICItemMain 기본 생성자
		/// </summary>
		/// <param name="_ds"></param>
		/// <param name="_position"></param>
		public R_ICItemMain( Object _ds, string _position )
		{
            // A wrong argument type throws InvalidCastException from SetData during construction.
            use_ar = SetData(_ds);
            usePosition = _position;
		}

		private ActiveReport SetData( Object ads )
		{
            rep_FStatReps_ICItemMain rpt = new rep_FStatReps_ICItemMain();
            clsICItemMain _Param = (clsICItemMain)ads;
			
			rpt.DataSource = _Param.P_Ds;

            DataTable dt = new DataTable();
            // Rows with AUTH exactly "0" name the restricted columns in COL.
            dt = YSRQueryCom.GetColumnAuth(_Param.m_Condi);

            if (_Param.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < _Param.P_Ds.Columns.Count; i++)
                {
                    DataColumn Oriclomn = _Param.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow Authrow = dt.Rows[j];
                        // Matching is exact and case-sensitive on the column name.
                        if (Authrow["AUTH"].ToString() == "0" && Authrow["COL"].ToString() == Oriclomn.ColumnName)
                        {
                            for (int x = 0; x < rpt.Detail.Controls.Count; x++)
                            {
                                if (rpt.Detail.Controls[x].Name == Oriclomn.ColumnName)
                                    rpt.Detail.Controls[x].Visible = false;


                                if (rpt.PageHeader.Controls[x].Name == Oriclomn.ColumnName.ToLower())
                                    rpt.PageHeader.Controls[x].Visible = false;
                            }

                            // Only the first restricted row for this column is used.
                            break;
                        }
                    }
                }
            }

			// Detail controls use the bare column names, so a restricted B05 column hides the
			// control named B05.
			rpt.ITEM.DataField = "ITEM";
			rpt.B01.DataField = "B01";
			rpt.B02.DataField = "B02";			
			rpt.B03.DataField = "B03";			
			rpt.B04.DataField = "B04";
            rpt.B05.DataField = "B05";
			rpt.B06.DataField = "B06";
			rpt.B07.DataField = "B07";			
			rpt.B081.DataField = "B081";			
			rpt.B082.DataField = "B082";
			rpt.B09.DataField = "B09";			
			rpt.B10.DataField = "B10";
			rpt.B14.DataField = "B14";
			rpt.B15.DataField = "B15";
			rpt.B16.DataField = "B16";
			// Betc and SUM are bound by the same exact names the permission pass compares against.
			rpt.Betc.DataField = "Betc";
			rpt.SUM.DataField = "SUM";
			rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
			rpt.CHUNGGU.DataField = "CHUNGGU";
			rpt.BONGY.DataField = "BONGY";
			rpt.JANGAE.DataField = "JANGAE";
            			
			// StartDate and EndDate appear in their default string form joined by a tilde.
			rpt.lblSearchDate.Text = "[조 회 일] " + _Param.m_Condi.StartDate + "~" + _Param.m_Condi.EndDate;
			
			// OutIn values outside All, Out and In leave the condition label empty.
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

    #region [ clsICItemMain Class ]

    //  Biz   의료수입
    public class clsICItemMain
	{
		/// <summary>
		/// The table bound to the report; it must be non-null before SetData runs.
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
        /// Assigns the table, condition and caption without checks.
        /// </summary>
        public clsICItemMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
		{
			this.useDs   = _ds;
			this.aCondi = _Condi;	
			this.aSubCap = _SubCap;
		}
	}

	#endregion
}
