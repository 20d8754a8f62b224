/*
 * Opens, saves, renders and removes form documents kept on a remote file store, reached through
 * one shared UBRSClient under the "UBDoc" service code. Each remote method first copies the server
 * address and port from Model into the client; readers then download the stored path into a fixed
 * file under the temp folder, work on that copy and delete it. Saving uploads the editor's content
 * and records the store path on the record. When the store is not reachable, the document stays as
 * a local temp file, which OpenDocument falls back to through the last segment of that path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Dapper;

using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;

namespace FForm
{
    public class FormOpenUBDoc : IDisposable
    {
        protected UBRSClient client = new UBRSClient();

        public void Dispose()
        {
        }
        public FormModel Model { get; set; }

        public UBEditorCtrl Editor { get; set; }
        /// <summary>
        /// Set by OpenDocument: false after a download, true when the local fallback copy was
        /// opened.
        /// </summary>
        public bool Modified { get; set; }

        #region 문서 열기, 저장

        /// <summary>
        /// Opens data's stored document in Editor and returns whether it did; on failure a message
        /// box is shown and false returned. On success it also records the form as last used in
        /// Config and makes it the model's current document.
        /// </summary>
        public bool OpenDocument(UBDocRecordData data)
        {
            Modified = false;
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                UBMsgBox.Show("저장된 내역이 없어, 문서를 가져올 수 없습니다.", "확인", MessageBoxButtons.OK, null);
                return false;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            // Any earlier temp.ubdoc and its ".dir" folder are removed first, so a failed download
            // cannot leave a stale copy behind to be opened.
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\temp.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
            // A Download result of 0 is success; any other value falls to the local copy below.
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                Editor.OpenDocument(tempPath);

                if (!string.IsNullOrEmpty(data.documentID))
                {
                    Model.Config.PutLastForm(data.documentID, data.title);
                }

                File.Delete(tempPath);
                Model.Doc.Documents.Current = Model.Doc.FindDocument(data.documentID);
                return true;
            }
            else
            {
                // Looks for a local file named after the last segment of the store path, which is
                // where SaveDocument leaves the document when the store is down:
                // "{year}/{month}/UBEForm_x.ubdoc" maps to temp\UBEForm_x.ubdoc. With no "/" the
                // whole path is used as the name.
                string oldfilename = data.DocumentSavedPath;
                int lastpos = oldfilename.LastIndexOf("/");
                string shortfn = oldfilename.Substring(lastpos + 1);
                tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\" + shortfn);
                if (File.Exists(tempPath))
                {
                    Editor.OpenDocument(tempPath);
                    if (!string.IsNullOrEmpty(data.documentID))
                    {
                        Model.Config.PutLastForm(data.documentID, data.title);
                    }
                    Model.Doc.Documents.Current = Model.Doc.FindDocument(data.documentID);
                    // Marks that the opened content came from the local copy rather than the
                    // store.
                    Modified = true;
                    return true;
                }
                else
                {
                    UBMsgBox.Show(string.Format("지정된 문서를 찾을 수 없습니다(오류코드:{0})\n대상파일[{1}]이 존재하지 않거나\n파일저장소({2}:{3}) 연결설정이 잘못될 수 있습니다.", client.ErrorCode,
                        data.DocumentSavedPath, Model.UBRSServerIP, Model.UBRSServerPort), "확인", MessageBoxButtons.OK, null);
                    return false;
                }
            }

        }

        /// <summary>
        /// Saves Editor's content and uploads it; returns 99 when the store is not reachable,
        /// otherwise the client's error code, where 0 means success. data.DocumentSavedPath may be
        /// set or replaced along the way.
        /// </summary>
        public int SaveDocument(UBDocRecordData data)
        {
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            // The timestamp has second resolution, so two saves of the same document and chart
            // number within one second get the same name.
            string fileName = "UBEForm_" + DateTime.Now.ToString("yyMMddHHmmss") + "_" + data.documentID + "_" + data.ChartNo + ".ubdoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\" + fileName);
            // An already stored document reuses the local name from its store path, so the same
            // temp file is rewritten; a path without "/" keeps the new name.
            if (!string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                string oldfilename = data.DocumentSavedPath;
                int lastpos = oldfilename.LastIndexOf("/");
                if (lastpos != -1)
                {
                    string shortfn = oldfilename.Substring(lastpos + 1);
                    tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\" + shortfn);
                }
            }
            Editor.SaveDocument(tempPath);
            // When the store does not answer, the file stays in the temp folder for OpenDocument's
            // fallback; a new document gets a path of year/month/fileName without zero padding, so
            // month 5 gives ".../5/...".
            if (!UBRSClient.IsLive(Model.UBRSServerIP, (ushort)Model.UBRSServerPort))
            {
                if (string.IsNullOrEmpty(data.DocumentSavedPath))
                {
                    data.DocumentSavedPath = string.Format("{0}/{1}/{2}", DateTime.Now.Year, DateTime.Now.Month, fileName);
                }
                // Only the editor's ".files" folder next to the temp file is removed; the .ubdoc
                // itself is kept.
                string dir = Path.GetFileNameWithoutExtension(tempPath);
                if (Directory.Exists(Path.GetDirectoryName(tempPath) + "\\" + dir + ".files"))
                Directory.Delete(Path.GetDirectoryName(tempPath) + "\\" + dir + ".files", true);
                return 99;
            }

            // A record with no path or no IssuedDocumentsID is uploaded as a new file and takes
            // the path the client returns; otherwise the existing store path is overwritten.
            if (string.IsNullOrEmpty(data.DocumentSavedPath) || string.IsNullOrEmpty(data.IssuedDocumentsID))
            {
                data.DocumentSavedPath = client.Upload(fileName, tempPath, false);
            }
            else
            {
                client.Upload(data.DocumentSavedPath, tempPath, true);
            }

            // On success the temp path is handed to Editor.CloseUpSavedDocument; on failure only
            // the ".files" folder is removed and the .ubdoc file stays.
            if (client.ErrorCode == 0)
            {
                Editor.CloseUpSavedDocument(tempPath);
            }
            else
            {
                string dir = Path.GetFileNameWithoutExtension(tempPath);
                if (Directory.Exists(Path.GetDirectoryName(tempPath) + "\\" + dir + ".files"))
                Directory.Delete(Path.GetDirectoryName(tempPath) + "\\" + dir + ".files", true);
            }

            return client.ErrorCode;
        }
		#endregion

		#region 기능
		/// <summary>
		/// Returns null when nothing is stored or the download fails; it uses its own temp name, so
		/// it does not touch the file OpenDocument downloads to.
		/// </summary>
		public Bitmap GetThumbnail(UBDocRecordData data, int width)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return null;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\tempThumb.ubdoc");
            Bitmap BMP = null;
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                BMP = UBEditorInterface.GetUBDocThumbnailFile(tempPath, width);
                File.Delete(tempPath);
            }
            return BMP;
        }

        /// <summary>
        /// Returns -1 when there is no stored path, otherwise the client's DeleteFile result; the
        /// record's path is left unchanged.
        /// </summary>
        public int DeleteDocument(UBDocRecordData data)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return -1;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            return client.DeleteFile(data.DocumentSavedPath);
        }

        /// <summary>
        /// Print and export use their own temp names and do nothing, with no message, when the path
        /// is empty or the download fails.
        /// </summary>
        public void PrintDirect(UBDocRecordData data, string printName, int copy = 1, int leftMargin = 0, int topMargin = 0)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\tempPrint.ubdoc");
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                UBEditorInterface.PrintDocument(tempPath, printName, "", 0, -1, copy, leftMargin, topMargin, null, null);
                File.Delete(tempPath);
            }
        }
        public void ExportImage(UBDocRecordData data, string file, int imageType)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\tempExport.ubdoc");
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                UBEditorInterface.ExportImage(tempPath, file, imageType, null, null);
                File.Delete(tempPath);
            }
        }
        public void ExportPDF(UBDocRecordData data, string file)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return;
            }
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\tempPDF.ubdoc");
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                UBEditorInterface.ExportPDF(tempPath, file, null, null);
                File.Delete(tempPath);
            }
        }

        /// <summary>
        /// Returns -1 when there is no stored path or the download fails; otherwise the UID of a
        /// document built in the caller's editor, with the stamp of the user in data.userID and,
        /// when found, of that user's hospital. The caller owns the UID.
        /// </summary>
        public int CreateInterfaceDocument(UBDocRecordData data, UBEditorInterface _editor)
        {
            if (string.IsNullOrEmpty(data.DocumentSavedPath))
            {
                return -1;
            }
            int UID = -1;
            client.ServerIP = Model.UBRSServerIP;
            client.ServerPort = (ushort)Model.UBRSServerPort;
            client.ServiceCode = "UBDoc";
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\tempInterface.ubdoc");
            if (client.Download(data.DocumentSavedPath, tempPath) == 0)
            {
                UID = _editor.CreateDocument(tempPath);
                var user = Model.Users.FindUser(data.userID);

                if (user != null)
                {
                    var hospital = Model.Hospitals.FindHospital(user.yoyangnum);
                    if (hospital != null)
                    {
                        _editor.HospitalStampImg(UID, hospital.hosstampimg);
                    }
                    _editor.UserStampImg(UID, user.stampimg);
                }

                File.Delete(tempPath);
            }
            return UID;
        }

        /// <summary>
        /// Deletes the temp files that the thumbnail, print, export and interface methods download
        /// to, plus any matching ".dir" folders. The names differ from those methods' names only in
        /// letter case, which matters on a case-sensitive file system. temp.ubdoc is not covered
        /// here; OpenDocument clears it before each download.
        /// </summary>
        public static void CloseUpDocument()
        {
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\TempThumb.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
            tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\TempPrint.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
            tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\TempExport.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
            tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\TempPDF.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
            tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\TempInterface.ubdoc");
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            if (Directory.Exists(tempPath + ".dir"))
            {
                Directory.Delete(tempPath + ".dir", true);
            }
        }
        #endregion
    }
}
