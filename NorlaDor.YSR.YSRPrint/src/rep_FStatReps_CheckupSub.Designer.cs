using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CheckupSub : DataDynamics.ActiveReports.ActiveReport
	{
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label CheckupDate;
        public DataDynamics.ActiveReports.Label PatientNumber;
        public DataDynamics.ActiveReports.Label PatientName;
        public DataDynamics.ActiveReports.Label RegistrationNumber;
        public DataDynamics.ActiveReports.Label MobilePhoneNumber;
        public DataDynamics.ActiveReports.Label DoctorName;
        public DataDynamics.ActiveReports.Label WorkPlaceAreaType;
        public DataDynamics.ActiveReports.Label CheckupStatus;
        public DataDynamics.ActiveReports.Label NoticeDate;
        public DataDynamics.ActiveReports.Label NoticeType;
        public DataDynamics.ActiveReports.Label NumberOfCheckup;
        public DataDynamics.ActiveReports.Label CheckupTotal;
        public DataDynamics.ActiveReports.Label GenaralFirst;
        public DataDynamics.ActiveReports.Label GeneralSecond;
        public DataDynamics.ActiveReports.Label StomachCancer;
        public DataDynamics.ActiveReports.Label OccultBlood;
        public DataDynamics.ActiveReports.Label Colonoscopy;
        public DataDynamics.ActiveReports.Label LiverCancerFirst;
        public DataDynamics.ActiveReports.Label LiverCancerSecond;
        public DataDynamics.ActiveReports.Label BreastCancer;
        public DataDynamics.ActiveReports.Label CervicalCancer;
        public DataDynamics.ActiveReports.Label CheckupTotalPrice;
        public DataDynamics.ActiveReports.Label TotJinryoBi;
        public DataDynamics.ActiveReports.Label BoninBudam;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label DeCheckupDate;
        public DataDynamics.ActiveReports.Label DePatientNumber;
        public DataDynamics.ActiveReports.Label DePatientName;
        public DataDynamics.ActiveReports.Label DeRegistrationNumber;
        public DataDynamics.ActiveReports.Label DeMobilePhoneNumber;
        public DataDynamics.ActiveReports.Label DeDoctorName;
        public DataDynamics.ActiveReports.Label DeWorkPlaceAreaType;
        public DataDynamics.ActiveReports.Label DeCheckupStatus;
        public DataDynamics.ActiveReports.Label DeNoticeDate;
        public DataDynamics.ActiveReports.Label DeNoticeType;
        public DataDynamics.ActiveReports.Label DeGenaralFirst;
        public DataDynamics.ActiveReports.Label DeGeneralSecond;
        public DataDynamics.ActiveReports.Label DeStomachCancer;
        public DataDynamics.ActiveReports.Label DeOccultBlood;
        public DataDynamics.ActiveReports.Label DeColonoscopy;
        public DataDynamics.ActiveReports.Label DeLiverCancerFirst;
        public DataDynamics.ActiveReports.Label DeLiverCancerSecond;
        public DataDynamics.ActiveReports.Label DeBreastCancer;
        public DataDynamics.ActiveReports.Label DeCervicalCancer;
        public DataDynamics.ActiveReports.TextBox DeCheckupTotalPrice;
        public DataDynamics.ActiveReports.TextBox DeTotJinryoBi;
        public DataDynamics.ActiveReports.TextBox DeBoninBudam;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_CheckupSub()
		{
			//
			// Required MS ActiveReport designer support
			//
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.검진통계.rep_FStatReps_CheckupSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));

            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.CheckupDate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.PatientNumber = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.PatientName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.RegistrationNumber = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.MobilePhoneNumber = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.DoctorName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.WorkPlaceAreaType = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.CheckupStatus = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.NoticeDate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.NoticeType = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.GenaralFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.GeneralSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.StomachCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.OccultBlood = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Colonoscopy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.LiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.LiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
            this.BreastCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.CervicalCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.CheckupTotalPrice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.TotJinryoBi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            this.BoninBudam = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
            this.DeCheckupDate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.DePatientNumber = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.DePatientName = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.DeRegistrationNumber = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.DeMobilePhoneNumber = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.DeDoctorName = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.DeWorkPlaceAreaType = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.DeCheckupStatus = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.DeNoticeDate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.DeNoticeType = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.DeGenaralFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.DeGeneralSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.DeStomachCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.DeOccultBlood = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
            this.DeColonoscopy = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
            this.DeLiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[15]));
            this.DeLiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
            this.DeBreastCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
            this.DeCervicalCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
            this.DeCheckupTotalPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.DeTotJinryoBi = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
            this.DeBoninBudam = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
		}

	}
}
