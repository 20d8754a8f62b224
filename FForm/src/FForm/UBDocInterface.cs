/*
 * Wraps one editor document, identified by uid, over a UBEditorInterface. Open copies each field's
 * ID and data into Fields, Close closes the document, and GetThumnail fetches a thumbnail once and
 * caches it. uid starts at -1, which every method treats as no document, so a caller must set uid
 * before Open, Close or GetThumnail do anything.
 */
using System.Drawing;
using System.Collections.Generic;
using NorlaDor.Ysr.WinControl;
using static NorlaDor.Ysr.WinControl.UBEditorCtrl;

namespace FForm
{
    public class UBDocInterface
    {
        public int uid;
        public Bitmap thumbnail { get; set; }

        public UBEditorInterface EditorInterface => editorInterface;
        public List<FieldInfo> Fields => fields;

        protected UBEditorInterface editorInterface = new UBEditorInterface();
        protected List<FieldInfo> fields = new List<FieldInfo>();


        public UBDocInterface()
        {
            thumbnail = null;
            uid = -1;
        }

        public bool Open()
        {
            if (uid == -1)
            {
                return false;
            }

            // Cleared first so reopening replaces the field list instead of appending to it.
            fields.Clear();

            // The field count is queried again on each pass of the loop.
            for (int i = 0; i < editorInterface.GetDocumentFieldCount(uid); i++)
            {
                FieldInfo fi = new FieldInfo();

                fi.ID = editorInterface.GetDocumentFieldID(uid, i);
                fi.value = editorInterface.GetDocumentFieldData(uid, i);

                fields.Add(fi);
            }
            return true;
        }

        public void Close()
        {
            if (uid == -1)
            {
                return;
            }

            editorInterface.CloseDocument(uid);
        }

        public Bitmap GetThumnail(int width)
        {
            if (uid == -1)
            {
                return null;
            }

            // Cached after the first fetch, so a later call with another width still returns the
            // first bitmap.
            if (thumbnail == null)
            {
                thumbnail = editorInterface.GetUBDocThumbail(uid, width);
            }

            return thumbnail;
        }
    }
}
