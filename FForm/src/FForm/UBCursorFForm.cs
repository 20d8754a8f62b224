/*
 * Extends UBCursor with a settable FormModel reference carried alongside the cursor.
 */
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class UBCursorFForm : UBCursor
    {
        public FormModel Model { get; set; }
    }
}
