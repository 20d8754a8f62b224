// Stand-in for the headless side of the commercial UBEditor engine: documents opened without a
// window, addressed by a uid, for field reads/writes, thumbnails, printing and export.
using System.Collections.Generic;
using System.Drawing;

namespace NorlaDor.Ysr.WinControl
{
    public class UBEditorInterface
    {
        /// <summary>
        /// Each successfully loaded document is keyed by its uid; the uid is what every
        /// per-document method receives.
        /// </summary>
        protected Dictionary<int, UBEditorDocument> documents = new Dictionary<int, UBEditorDocument>();
        protected static int nextUid = 1;

        /// <summary>Returns the new document's uid, or -1 when the file can't be read.</summary>
        public int CreateDocument(string path)
        {
            UBEditorDocument doc;
            try
            {
                // Any exception from Load makes the method return -1 before nextUid moves, so a
                // failed load uses up no uid.
                doc = UBEditorDocument.Load(path);
            }
            catch (System.Exception)
            {
                return -1;
            }
            // Post-increment hands out 1, 2, 3 and so on. The counter is static and never
            // decremented, so uids are unique across all instances and a closed uid is not handed
            // out again.
            int uid = nextUid++;
            documents[uid] = doc;
            return uid;
        }

        public void CloseDocument(int uid)
        {
            // Removing an unknown uid does nothing; later calls with a removed uid take the null
            // path in Doc.
            documents.Remove(uid);
        }

        public void ClearDocuments()
        {
            documents.Clear();
        }

        /// <summary>
        /// Every per-uid method looks up its document here. An unknown uid yields null, which each
        /// caller turns into a neutral result (0, -1, "" or null) or no action instead of an
        /// exception.
        /// </summary>
        protected UBEditorDocument Doc(int uid)
        {
            UBEditorDocument doc;
            return documents.TryGetValue(uid, out doc) ? doc : null;
        }

        public int GetDocumentFieldCount(int uid)
        {
            UBEditorDocument doc = Doc(uid);
            return doc == null ? 0 : doc.Fields.Count;
        }

        public int GetDocumentFieldID(int uid, int index)
        {
            UBEditorDocument doc = Doc(uid);
            return doc == null || index < 0 || index >= doc.Fields.Count ? -1 : doc.Fields[index].ID;
        }

        public string GetDocumentFieldData(int uid, int index)
        {
            UBEditorDocument doc = Doc(uid);
            // A null field value also reads as "", so an empty field, a bad index and an unknown
            // uid all return the same result.
            return doc == null || index < 0 || index >= doc.Fields.Count ? "" : doc.Fields[index].value ?? "";
        }

        public void SetDocumentFieldData(int uid, int index, string data)
        {
            UBEditorDocument doc = Doc(uid);
            if (doc != null && index >= 0 && index < doc.Fields.Count)
            {
                // Null is stored as "", and carriage returns are stripped, so "a\r\nb" is stored
                // as "a\nb".
                doc.Fields[index].value = (data ?? "").Replace("\r", "");
            }
        }

        public Bitmap GetUBDocThumbail(int uid, int width)
        {
            UBEditorDocument doc = Doc(uid);
            // The thumbnail is page 0 rendered at the requested width.
            return doc == null ? null : doc.RenderPage(0, width);
        }

        public void HospitalStampImg(int uid, byte[] img)
        {
            UBEditorDocument doc = Doc(uid);
            // The stamp stays on the open document and applies to its later printing and export.
            if (doc != null) doc.HospitalStamp = img;
        }

        public void UserStampImg(int uid, byte[] img)
        {
            UBEditorDocument doc = Doc(uid);
            if (doc != null) doc.UserStamp = img;
        }

        /// <summary>Pages from..to-1; to -1 prints to the end. Margins in 1/100 inch.</summary>
        public void PrintDocument(int uid, string printer, string option, int from, int to, int copy, int left, int top)
        {
            UBEditorDocument doc = Doc(uid);
            if (doc != null) doc.Print(printer, from, to, copy, left, top);
        }

        /// <summary>type: 1 jpg, 0 png, 2 bmp.</summary>
        public void ExportImage(int uid, string file, int type)
        {
            UBEditorDocument doc = Doc(uid);
            // The export always uses the document's own width; callers cannot choose one.
            if (doc != null) doc.ExportImage(file, doc.Width, type);
        }

        public void ExportPDF(int uid, string file)
        {
            UBEditorDocument doc = Doc(uid);
            if (doc != null) doc.ExportPDF(file);
        }

        #region on a file
        /// <summary>
        /// A null stamp leaves the loaded document's own stamp in place. Unlike CreateDocument, a
        /// load error here reaches the caller of the static methods.
        /// </summary>
        static UBEditorDocument LoadWithStamps(string path, byte[] hospStamp, byte[] userStamp)
        {
            UBEditorDocument doc = UBEditorDocument.Load(path);
            if (hospStamp != null) doc.HospitalStamp = hospStamp;
            if (userStamp != null) doc.UserStamp = userStamp;
            return doc;
        }

        public static Bitmap GetUBDocThumbnailFile(string path, int width)
        {
            try
            {
                // Each call loads a fresh document that is never put in the documents map, and any
                // failure gives null instead of an exception.
                return UBEditorDocument.Load(path).RenderPage(0, width);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static void PrintDocument(string path, string printer, string option, int from, int to, int copy, int left, int top, byte[] hospStamp, byte[] userStamp)
        {
            // The document loaded for printing is used once and never registered, so it has no
            // uid.
            LoadWithStamps(path, hospStamp, userStamp).Print(printer, from, to, copy, left, top);
        }

        public static void ExportImage(string path, string file, int type, byte[] hospStamp, byte[] userStamp)
        {
            UBEditorDocument doc = LoadWithStamps(path, hospStamp, userStamp);
            doc.ExportImage(file, doc.Width, type);
        }

        public static void ExportPDF(string path, string file, byte[] hospStamp, byte[] userStamp)
        {
            LoadWithStamps(path, hospStamp, userStamp).ExportPDF(file);
        }
        #endregion
    }
}
