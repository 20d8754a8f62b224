/*
 * Builds the report for the MNMonthMain layout. R_MNMonthMain casts a clsMNMonthMain carrier, sets
 * the carrier's DataTable as the DataSource of a new rep_FStatReps_MNMonthMain report and binds
 * its label and text box controls to columns by name. The bindings match the day and week reports,
 * plus five L-prefixed fields. The built report is kept in the inherited use_ar field and the
 * position string in usePosition.
 */
using System.Data;
using NorlaDor.YSR.YSRPrint;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_MNMonthMain: YSRGenReport
	{
		/// <summary>
		/// All binding happens here, during construction. The DataSource keeps the table reference
		/// held at that moment, so a table assigned to P_Ds later is not picked up.
		/// </summary>
		public R_MNMonthMain(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		/// <summary>
		/// The cast requires ads to be a clsMNMonthMain. Another type throws InvalidCastException,
		/// and null throws when P_Ds is read.
		/// </summary>
		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
		{
			rep_FStatReps_MNMonthMain v_ar = new rep_FStatReps_MNMonthMain();
			
			clsMNMonthMain clsDS = (clsMNMonthMain)ads;

			v_ar.DataSource = clsDS.P_Ds;
			
			// Each string names a column of P_Ds and must match it as written. Control names
			// repeat the column name after an lbl or tb prefix.
			v_ar.lblCHOCNT.DataField = "CHOCNT";
			v_ar.lblCNT.DataField = "CNT";
			v_ar.lblINMIDCNT.DataField = "INMIDCNT";
			v_ar.lblINTWCNT.DataField = "INTWCNT";
			v_ar.lblJAECNT.DataField = "JAECNT";
			v_ar.lblNEWINCNT.DataField = "NEWINCNT";
			v_ar.lblNEWPA.DataField = "NEWPA";
			v_ar.lblOUTCNT.DataField = "OUTCNT";
			v_ar.lblRATENEWPA.DataField = "RATENEWPA";
			v_ar.tbBONNGY.DataField = "BONNGY";
			v_ar.tbCHOBONNGY.DataField = "CHOBONNGY";
			v_ar.tbCHOTOT.DataField = "CHOTOT";
			v_ar.tbCHOTOTBON.DataField = "CHOTOTBON";
			v_ar.tbINMIDBONNGY.DataField = "INMIDBONNGY";
			v_ar.tbINMIDTOT.DataField = "INMIDTOT";
			v_ar.tbINMIDTOTBON.DataField = "INMIDTOTBON";
			v_ar.tbINTWBONNGY.DataField = "INTWBONNGY";
			v_ar.tbINTWTOT.DataField = "INTWTOT";
			v_ar.tbINTWTOTBON.DataField = "INTWTOTBON";
			v_ar.tbJAEBONNGY.DataField = "JAEBONNGY";
			v_ar.tbJAETOT.DataField = "JAETOT";
			v_ar.tbJAETOTBON.DataField = "JAETOTBON";
			v_ar.tbOUTPERBONNGY.DataField = "OUTPERBONNGY";
			v_ar.tbOUTPERTOT.DataField = "OUTPERTOT";
			v_ar.tbOUTPERTOTBON.DataField = "OUTPERTOTBON";
			v_ar.tbTOT.DataField = "TOT";
			v_ar.tbTOTBON.DataField = "TOTBON";
			v_ar.lblTOOUTCNT.DataField = "TOOUTCNT";
			v_ar.lblTOINCNT.DataField = "TOINCNT";
			v_ar.lblTOTWCNT.DataField = "TOTWCNT";
			v_ar.tbTOTOT.DataField = "TOTOT";
			v_ar.lblYEOUTCNT.DataField = "YEOUTCNT";
			v_ar.lblYEINCNT.DataField = "YEINCNT";
			v_ar.lblYETWCNT.DataField = "YETWCNT";
			v_ar.tbYETOT.DataField = "YETOT";
			v_ar.lblYERATE.DataField = "YERATE";
			v_ar.lblBFOUTCNT.DataField = "BFOUTCNT";
			v_ar.lblBFINCNT.DataField = "BFINCNT";
			v_ar.lblBFTWCNT.DataField = "BFTWCNT";
			v_ar.tbBFTOT.DataField = "BFTOT";
			v_ar.lblBFRATE.DataField = "BFRATE";
			v_ar.lblTMOUTCNT.DataField = "TMOUTCNT";
			v_ar.lblTMINCNT.DataField = "TMINCNT";
			v_ar.lblTMTWCNT.DataField = "TMTWCNT";
			v_ar.tbTMTOT.DataField = "TMTOT";
			v_ar.lblTMRATE.DataField = "TMRATE";
			// These five L-prefixed fields (LOUTCNT, LINCNT, LTCNT, LTOT, LRATE) appear only in
			// this report. The table passed in must supply them as well as the columns above.
			v_ar.lblLOUTCNT.DataField = "LOUTCNT";
			v_ar.lblLINCNT.DataField = "LINCNT";
			v_ar.lblLTCNT.DataField = "LTCNT";
			v_ar.lblLTOT.DataField = "LTOT";
			v_ar.lblLRATE.DataField = "LRATE";
			// DAY is bound to lblDay, whose suffix differs in case from the column name.
			v_ar.lblDay.DataField = "DAY";
			

			// The concrete report is returned through the base ActiveReport type.
			return v_ar;
		}
	}

	/// <summary>
	/// Carries the DataTable, search condition and sub-caption for R_MNMonthMain. In this file only
	/// P_Ds is read while the report is built.
	/// </summary>
	public class clsMNMonthMain
	{
		private DataTable useDs;
		public DataTable P_Ds
		{
			set{useDs = value;}
			get{return useDs;}
		}
		private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;
		public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
		{
			set{aCondi = value;}
			get{return aCondi;}
		}
		/// <summary>
		/// Starts as an empty string; the constructor replaces it with whatever _SubCap holds,
		/// including null.
		/// </summary>
		private string aSubCap = string.Empty;
		public string m_SubCap
		{
			set{aSubCap = value;}
			get{return aSubCap;}
		}
			
		public clsMNMonthMain(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}

	}
}
