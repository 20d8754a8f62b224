/*
 * A fixed 360 by 158 borderless dialog that shows a document order-change control under a caption
 * bar. Callers set Model and Document, which go straight to the inner control, then call Init so
 * the control opens with this window's cursor. The close command is the only one it handles.
 */
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
	public partial class ChangeOrderDlg : UBForm, UBIMainForm
	{
		protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();
		protected FormDocChangeOrder ctrl = new FormDocChangeOrder();

		protected FormModel model;

		public ChangeOrderDlg()
		{
			cursor = new UBCursorFForm();
			((UBCursorFForm)cursor).MainForm = this;
			cursor.Wnd = this;

			InitializeComponent();

			AddControl( captionBar );
			AddControl( ctrl );

			captionBar.Create( 10, 0, 0, this.Width, 34.0f );
			captionBar.EnableMinimize = false;
			captionBar.EnableMaximize = false;
			captionBar.CaptionFontSize = 10.0f;
			captionBar.CaptionBold = false;
			captionBar.Caption = "서식 순서 변경";

			SizeFix = true;
		}

		public void Command(int id, int subCmd = 0)
		{
			if (id == UBOSClusterBasicForm.FORM_INFO_CLOSE)
				Close();
		}

		public FormModel Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
				ctrl.Model = value;
			}
		}

		/// <summary>
		/// Write-only: the document is passed to the inner control and not kept by the dialog.
		/// </summary>
		public UBDocumentModelData Document
		{
			set
			{
				ctrl.Document = value;
			}
		}

		public void Init()
		{
			ctrl.Open(cursor);
		}

		protected override void RefreshLayout()
		{
			captionBar.SetBounds( 0, 0, this.Width, 28.0f );
			CaptionArea = captionBar.Bounds;

			// The control takes everything under the 28-unit caption bar; at the fixed 158 height
			// that leaves 130.
			ctrl.SetBounds( 0, 28.0f, this.Width, this.Height - 28.0f );
		}
	}
}
