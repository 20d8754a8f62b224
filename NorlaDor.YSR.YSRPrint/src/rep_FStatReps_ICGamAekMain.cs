/*
 * Binds one of two embedded .rpx layouts, chosen by the constructor's BohunCheck flag, and exposes
 * their sections and controls as typed fields. True runs InitializeReport_Bohun and false runs
 * InitializeReport. Both load a layout first, then read sections by name and controls by index.
 * The two layouts order their controls differently, so some fields come from different indexes in
 * each method. Only the Bohun layout binds reductionrate and REDUCTIONRATE, and only the default
 * layout binds Line2 and Line3; any field a path skips stays null.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Which initializer ran decides which fields are non-null, so code that uses the fields must
    /// know the BohunCheck value the report was built with.
    /// </summary>
    public class rep_FStatReps_ICGamAekMain : DataDynamics.ActiveReports.ActiveReport
    {
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        /// <summary>
        /// Line2 and Line3 are bound only by InitializeReport; after InitializeReport_Bohun they
        /// remain null.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label cno;
        public DataDynamics.ActiveReports.Label patient;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label totjinryobi;
        public DataDynamics.ActiveReports.Label chunggu;
        public DataDynamics.ActiveReports.Label recvmoney;
        public DataDynamics.ActiveReports.Label bongy;
        public DataDynamics.ActiveReports.Label bonngy;
        public DataDynamics.ActiveReports.Label discountpri;
        public DataDynamics.ActiveReports.Label jsdate;
        /// <summary>
        /// Detail repeats once per data record. In both layouts CNO, PATIENT and JSDATE are Labels,
        /// and the other Detail fields are TextBoxes.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.TextBox CHUNGGU;
        public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.TextBox RECVMONEY;
        public DataDynamics.ActiveReports.TextBox BONGY;
        public DataDynamics.ActiveReports.TextBox BONNGY;
        public DataDynamics.ActiveReports.TextBox DISCOUNTPRI;
        public DataDynamics.ActiveReports.Label JSDATE;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
       
        /// <summary>
        /// Assigned only by InitializeReport_Bohun. When the report is built with BohunCheck false,
        /// both stay null, so writing to them needs a null check or the same flag.
        /// </summary>
        public DataDynamics.ActiveReports.Label reductionrate;
        public DataDynamics.ActiveReports.TextBox REDUCTIONRATE;

        /// <summary>
        /// BohunCheck is used only to pick the initializer and is not stored anywhere in the class.
        /// </summary>
        public rep_FStatReps_ICGamAekMain(bool BohunCheck)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            if (BohunCheck)
            {
                InitializeReport_Bohun();
            }
            else
            {
                InitializeReport();
            }
        }


        /// <summary>
        /// Default path: binds eleven PageHeader controls, including Line2 and Line3, and nine
        /// Detail controls.
        /// </summary>
        public void InitializeReport()
        {
            // LoadLayout must run before the section lookups, because they read the loaded layout.
            // The resource name must match the embedded .rpx exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICGamAekMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // PageHeader.Controls[3] is Line3 in this layout but the reductionrate Label in the
            // Bohun layout. Reusing one index table for both layouts would therefore throw
            // InvalidCastException.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.discountpri = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // Detail starts with CHUNGGU at index 0 and ends with JSDATE at index 8, while the
            // Bohun layout puts JSDATE at 0 and CHUNGGU at 5.
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.DISCOUNTPRI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }


        /// <summary>
        /// Bohun path: binds ten heading Labels with no Line controls, and ten Detail controls, one
        /// more than the default, for REDUCTIONRATE.
        /// </summary>
        public void InitializeReport_Bohun()
        {
            // Loads the separate _Bohun resource, which must be embedded under exactly this name.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICGamAekMain_Bohun.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Header indexes 1, 2 and 4 to 9 hold the same headings as in InitializeReport. Only
            // index 0 (jsdate instead of Line2) and index 3 (reductionrate instead of Line3)
            // differ, and there is no index 10.
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.reductionrate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.discountpri = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            // The Detail order differs from InitializeReport: JSDATE moves from 8 to 0 and CHUNGGU
            // from 0 to 5, so each index here must be checked against this layout alone.
            this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            // REDUCTIONRATE at index 3 is a TextBox, while its heading reductionrate is a Label.
            this.REDUCTIONRATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.DISCOUNTPRI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
        }
    }
}
