using System.Data;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// clsJRJindanseoSub에 대한 요약 설명입니다.
	/// </summary>
	public class clsJRJindanseoSub
	{
		private DataTable useDs;
		private YSRStatSearchCondi aCondi;
		private string aSubCap=string.Empty;

		#region <Publis Variable>
		public DataTable P_Ds
		{
			get{return this.useDs;}
			set{this.useDs =value;}		
		}

		public YSRStatSearchCondi m_Condi
		{
			get{return this.aCondi;}
			set{this.aCondi =value;}		
		}

		public string m_SubCap
		{
			get{return this.aSubCap;}
			set{this.aSubCap =value;}		
		}
		#endregion
		/// <summary>
		/// Holds one report's inputs: the source table, the search condition and the sub caption.
		/// They are stored exactly as passed, with no null check, and the sub report reads them
		/// directly.
		/// </summary>
		public clsJRJindanseoSub(DataTable _ds, YSRStatSearchCondi _Condi,string _SubCap)
		{
			useDs=_ds;//현재리포트가 사용할 SOURCE DATATABLE
			aCondi=_Condi;//조회조건으로 사용된 PARAMATER
			aSubCap=_SubCap;//리포트차트를 그릴때 필요할 자료구조사용.
		}//end Constructor
	}//end class
}//end namespace
