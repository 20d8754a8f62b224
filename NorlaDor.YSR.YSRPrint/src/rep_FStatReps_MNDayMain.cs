namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_MNDayMain의 요약 설명입니다.
	/// </summary>
	public partial class rep_FStatReps_MNDayMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Fields stay null until InitializeReport loads the layout; set controls only afterwards.
		/// </summary>
		public rep_FStatReps_MNDayMain()
		{
			//
			// Windows Forms 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

	}
}
