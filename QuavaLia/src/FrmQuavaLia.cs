/*
 * Runs as a hidden startup form for the agent. When it loads, it hides itself and logs the
 * configured server type and every API and page URL read from the constant classes. It then starts
 * the batch patient mapping on a thread-pool task and starts the TCP server.
 */
using QuavaLia.Const;
using QuavaLia.CoreService;
using QuavaLia.Service;
using QuavaLia.Workflow;
using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuavaLia
{
    public partial class FrmQuavaLia : Form
    {
        /// <summary>
        /// Created together with the form, so the workflow already exists when the Load handler
        /// starts the batch mapping.
        /// </summary>
        readonly RaldanorPatientMappingWorkflow _patientMappingWorkflow = new RaldanorPatientMappingWorkflow();

        public FrmQuavaLia()
        {
            InitializeComponent();
        }

        private void FrmQuavaLia_Load(object sender, EventArgs e)
        {
            // The designer already starts the form minimized and keeps it out of the taskbar;
            // clearing Visible here also removes the window itself.
            Visible = false;

            LogService.Instance.WriteLog("Start...");

            LogService.Instance.WriteLog("ServerType : " + ConfigurationManager.AppSettings["ServerType"]);

            LogService.Instance.WriteLog("Clinic Api Url : " + APIConsts.RaldanorApiUrl);
            LogService.Instance.WriteLog("Clinic Admin Api Url : " + APIConsts.RaldanorClinicAdminApiUrl);
            LogService.Instance.WriteLog("SignUp Url : " + UrlConsts.TelnoNix);
            LogService.Instance.WriteLog("WholePatient Url : " + UrlConsts.RaldanorWholePatientPage);
            LogService.Instance.WriteLog("WholeGeneralPatient Url : " + UrlConsts.RaldanorWholeGeneralPatientPage);
            LogService.Instance.WriteLog("PatientManagement Url : " + UrlConsts.RaldanorPatientManagementPage);
            LogService.Instance.WriteLog("Patient Url : " + UrlConsts.RaldanorPatientPage);
            LogService.Instance.WriteLog("General Patient Url : " + UrlConsts.RaldanorGeneralPatientPage);
            LogService.Instance.WriteLog("Admin Url : " + UrlConsts.RaldanorAdminPage);
            LogService.Instance.WriteLog("ClaimViewer Url : " + UrlConsts.RaldanorClaimViewerPage);

            // The returned task is not awaited, so Load moves straight on to RunServer while the
            // mapping batches run in the background.
            Task.Run(() => _patientMappingWorkflow.MappingHiraPatientInBatches());
            TcpServerService.Instance.RunServer();
        }
    }
}
