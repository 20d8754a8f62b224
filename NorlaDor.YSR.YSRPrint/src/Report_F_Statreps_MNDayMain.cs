/*
 * Builds the report for the MNDayMain layout from a clsMNDayMain carrier. R_MNDayMain casts the
 * carrier, creates an rep_FStatReps_MNDayMain report, uses the carrier's DataTable as the report's
 * DataSource and binds every label (lbl) and text box (tb) control to a column by name. The
 * finished report goes into the inherited use_ar field and the caller's position string into
 * usePosition.
 */
using System.Data;
using NorlaDor.YSR.YSRPrint;

namespace NorlaDor.YSR.YSRPrint
{
	public class R_MNDayMain: YSRGenReport
	{
		/// <summary>
		/// The report is built and bound inside the constructor. Assigning a different table to the
		/// carrier's P_Ds later does not change the DataSource already set.
		/// </summary>
		public R_MNDayMain(object _ds, string _position)
		{
			use_ar = SetData(_ds);
			usePosition = _position;
		}

		/// <summary>
		/// The cast means ads must be a clsMNDayMain: any other type throws InvalidCastException,
		/// and null fails as soon as P_Ds is read.
		/// </summary>
		private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
		{
			rep_FStatReps_MNDayMain v_ar = new rep_FStatReps_MNDayMain();
			
			clsMNDayMain clsDS = (clsMNDayMain)ads;

			v_ar.DataSource = clsDS.P_Ds;
			
			// Each DataField string must match a P_Ds column name as written. Apart from lblDay,
			// each control's name is the column name with an lbl or tb prefix, so renaming a
			// column means changing both places.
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
			// DAY is bound to lblDay, the one control whose suffix differs in case from its column
			// name.
			v_ar.lblDay.DataField = "DAY";


			// The concrete report is returned as the base ActiveReport type.
			return v_ar;
		}
	}

	/// <summary>
	/// Carries the inputs for R_MNDayMain. In this file SetData reads only P_Ds; the other two
	/// values travel with the table.
	/// </summary>
	public class clsMNDayMain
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
		/// This field starts as an empty string, but the constructor always overwrites it with
		/// _SubCap, which may be null.
		/// </summary>
		private string aSubCap = string.Empty;
		public string m_SubCap
		{
			set{aSubCap = value;}
			get{return aSubCap;}
		}
			
		public clsMNDayMain(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
		{
			useDs = _ds;
			aCondi = _Condi;
			aSubCap = _SubCap;
		}

	}
}
