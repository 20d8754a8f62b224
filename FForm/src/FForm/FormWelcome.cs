/*
 * Welcome view that hosts a single document selection control and forwards work to it. The
 * SelectForm setter forces Mode 0, adds the control and lays it out to fill the view; Open,
 * DoSelectForm and Focus all delegate to it, so SelectForm must be assigned before any of them is
 * called.
 */
using NorlaDor.Ysr.Model;
using NorlaDor.Control;


namespace FForm
{
    public class FormWelcome : UBViewModel
    {
        public FormModel Model { get; set; }

        protected FormSelectDocumentMain _selectDoument;

        public FormWelcome()
            : base()
        {
        }

        /// <summary>
        /// 문서 선택 컨트롤 설정
        /// </summary>
        public FormSelectDocumentMain SelectForm
        {
            get
            {
                return _selectDoument;
            }
            set
            {
                _selectDoument = value;
                _selectDoument.Mode = 0;

                AddCtrl(_selectDoument);
                RefreshLayout();
            }
        }

        protected override void RefreshLayout()
        {
            try
            {
                if (_selectDoument != null)
                {
                    _selectDoument.SetBounds(0, 0, width, height);
                }
            }
            catch { }

        }


        public override void Open(UBCursor cursor)
        {
            // The control is opened before its window controls.
            _selectDoument.Open(cursor);
            _selectDoument.OpenWinControl(cursor);
        }



        public override void Command(int id, int cmd, UBCursor cursor)
        {
            // Every command id goes to the main form, with cmd always replaced by 0.
            cursor.MainForm.Command(id, 0);
        }


        public void DoSelectForm(UBCursor cursor)
        {
            _selectDoument.DoSelectForm(cursor);
        }

        public void Focus()
        {
            _selectDoument.Focus();
        }
    }
}
