/*
 * A form that fills its window with an ActiveReports Viewer. Execute hands the search condition
 * and the viewer to StatQueryCom.MakeRep, showing the wait cursor until the call returns or
 * throws.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports.Viewer;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>경영보고서(일·주·월·연) 화면: 조회하면 StatQueryCom.MakeRep 이 보고서를 미리보기에 싣는다</summary>
    public class frmOpRep : Form
    {
        private enSubject m_StatId;
        private string m_UserId;
        private Viewer m_Viewer;

        public frmOpRep(enSubject aStatId, string aUserId)
        {
            m_StatId = aStatId;
            m_UserId = aUserId;
            Name = "frmOpRep";
            Text = UBString.GetEnumDesc(aStatId);
            m_Viewer = new Viewer { Name = "viewer1", Dock = DockStyle.Fill };
            Controls.Add(m_Viewer);
        }

        public void Execute(YSRStatSearchCondi aCondi)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // MakeRep receives the viewer itself, and the finally block restores the cursor
                // even if report building fails.
                StatQueryCom.MakeRep(aCondi, m_Viewer);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
