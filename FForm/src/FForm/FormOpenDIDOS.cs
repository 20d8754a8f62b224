/*
 * Fills stored form templates with one saved data row and renders them through an editor. A
 * template is looked up in Model.Doc.Documents.DIDOSTable by table name, written to a temporary
 * .did file and loaded. The row whose JDSID matches is then read from the table of the same name,
 * and each column is routed to editor fields through DIDOSCvtTable. OpenDocument fills the visible
 * Editor control, while OpenDIDOS builds a document in a UBEditorInterface and returns its UID,
 * which the thumbnail, print and export helpers close after use. CreateInterfaceDocument also adds
 * stamp images and leaves closing to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Diagnostics;
using System.Drawing;

using Dapper;

using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;

namespace FForm
{
    public class FormOpenDIDOS : IDisposable
    {
        /// <summary>
        /// Maps a column-name prefix to an editor field ID. A column matches an entry whose key
        /// equals the start of its name, ignoring case, and any remaining text is read as a 1-based
        /// occurrence number: column "DIAG2" resolves to key "DIAG" with suffix "2". A value of 0
        /// makes the column ignored, and for 100 the suffix is added to the ID instead of choosing
        /// an occurrence.
        /// </summary>
        protected Dictionary<string, int> DIDOSCvtTable = new Dictionary<string, int>()
        {
            { "JDSID", 0 },
            { "DOCTORUID", 0 },
            { "NORMAL", 100 },
            { "CHARTNO", 201010 },
            { "ORDERNUM", 601001 },
            { "PATIENTPOSTNUM", 201006 },
            { "PATIENT", 201001 },
            { "AGE", 201004 },
            { "SEX", 201005 },
            { "ADDRESS", 201007 },
            { "BIRTH", 201003 },
            { "DATED", 3 },
            { "UNIONN", 202005 },
            { "UNION", 202004 },    // 업무상,일반진료여부
            { "DiagCode", 402004 },
            { "DIAG", 402003 },
            { "PHENON", 402014 },   //　상병 통계 코드
            { "FATHER", 202007 },
            { "CARDNUM", 202006 },
            { "TEL", 201008 },
            { "PREGI", 201002 },
            { "DOCTOR", 301001 },
            { "LICENSE", 301002 },
            { "BRKDATE", 402015 },    // 기왕병유무 
            { "CHECK", 81 },
            { "RADIO", 80 },
            { "FATREG", 202011 },   //부-등록번호
            { "BHUCODE", 202010 },  //시설코드
            { "BHUNAME", 202012 },  //시설명
            { "MOBILE", 201009 },   //환자휴대폰
            { "SPLICENSENUM", 301003 },   //전문의 면허번호
            { "SPSUBJECT", 301004 },     //전문과목코드   
            { "OPDSDATE", 401001 },//진료기간(내원일)
            { "OPDEDATE", 401010 },//진료기간(진료종료일자)
            { "IWDATE", 401005 },   //    입원일자
            { "TWDATE", 401006 },   //   퇴원일자
            { "HOSPERIOD", 401007 },//   진료일수
            { "OPDCNT", 401008 },   //    실제 진료일수
            { "OPDLIST", 401009 },  //   실제 진료내역(yyyymmdd,............)
            { "OPDPERIOD", 401011 },//진료기간
            { "DPNAME", 101004 },   //진료과명
            { "SUJNUM", 101007 },   //접수번호 
            { "SJNUM", 101008 },    //청구번호
            { "POSTNUM", 101009 },  //의뢰회신번호, 진단서 번호
            { "FAX", 101012 },      //FAX번호

        };

        /// <summary>
        /// Editor owned by this class; OpenDIDOS uses it when no other is passed, and Dispose and
        /// CloseDIDOS act on it.
        /// </summary>
        protected UBEditorInterface editor = new UBEditorInterface();

        /// <summary>
        /// Asks the owned editor to clear its documents; documents created in an editor passed to
        /// OpenDIDOS or CreateInterfaceDocument are not part of it.
        /// </summary>
        public void Dispose()
        {
            editor.ClearDocuments();
        }
        public FormModel Model { get; set; }

        public UBEditorCtrl Editor { get; set; }

        /// <summary>
        /// Loads the template for data's table into the visible Editor and writes the matching row
        /// into its fields. data must be a UBDocOldRecordData whose tableName matches a template's
        /// TableName in DIDOSTable. It may set data.IssuedDocumentNo and data.userID, and it leaves
        /// the model with no current document.
        /// </summary>
        public void OpenDocument(UBDocRecordData data)
        {
            UBDocOldRecordData rdata = (UBDocOldRecordData)data;

            string jdsID = rdata.jdsID;
            string tableName = rdata.tableName;

            UBDocOldTemplate ol = (from x in Model.Doc.Documents.DIDOSTable where x.TableName == tableName select x).FirstOrDefault();
            
            // The template text goes through a fixed temp file because the editor opens from a
            // path; OpenDIDOS writes the same path, and the file is deleted once loaded.
            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\temp.did");
            File.WriteAllText(tempPath, ol.did);
            Editor.OpenDocument(tempPath);
            // Field values are cleared and the model's initial data assigned before the row is
            // applied, so the row's columns overwrite those defaults.
            Editor.ClearFieldValue();
            Model.AssignInitData();
            File.Delete(tempPath);

            // Only the template's table name is spliced into the SQL, quoted by QuoteTableName;
            // JDSID is a parameter, and a null jdsID queries for the empty string.
            string sql = "select * from " + QuoteTableName(ol.TableName) + " where JDSID = @JDSID";
            // Dapper returns the row as a dictionary of column name to value; with no matching row
            // dt is null and no field is filled.
            IDictionary<string, object> dt = Model.Connection.Query(sql, new { JDSID = jdsID ?? "" }, null, true, null, null).FirstOrDefault() as IDictionary<string, object>;

            for (int i = 0; dt != null && i < dt.Count; i++)
            {
                string key = dt.Keys.ToArray()[i];

                try
                {
                    // Picks the first table entry whose key equals the start of the column name,
                    // ignoring case, tracing each comparison.
                    var Result = DIDOSCvtTable.FirstOrDefault(x =>
                    {
                        string keyPart = key.Substring(0, Math.Min(x.Key.Length, key.Length));
                        bool match = string.Equals(x.Key, keyPart, StringComparison.OrdinalIgnoreCase);
                        Trace.Write(string.Format("[DEBUG] Checking: Dictionary Key = '{0}', Substring of Key = '{1}', Match = {2}", x.Key, keyPart, match));
                        return match;
                    });

					// With no matching key the Key is null; the Substring below then throws, and
					// the catch traces it and skips the column.
					if (Result.Key == null)
                    {
                        Trace.Write("[DEBUG] didos is null");
                    }
                    // The suffix is a 1-based occurrence number turned 0-based: "DIAG2" gives 1,
                    // no suffix gives 0, and a non-numeric suffix falls back to 0.
                    string number_s = key.Substring(Result.Key.Length);

                    int number_i = 0;
                    if (!string.IsNullOrEmpty(number_s))
                    {
                        try
                        {
                            number_i = Convert.ToInt32(number_s) - 1;
                        }
                        catch
                        {
                            number_i = 0;
                        }
                    }

                    // Null column values become an empty string.
                    string fieldData = dt.Values.ToArray()[i] == null ? "" : dt.Values.ToArray()[i].ToString();

                    int cvtCode = Result.Value;
                    // For the 100 entry the suffix chooses the field ID instead: "NORMAL3" gives
                    // 100 + 2 = 102, and the first field with ID 102 is filled.
                    if (cvtCode == 100)
                    {
                        cvtCode += number_i;
                        number_i = 0;
                    }
                    // Columns mapped to 0, such as JDSID and DOCTORUID, are not shown in the form.
                    if (cvtCode == 0)
                    {
                        continue;
                    }
                    // The switch tests the table value rather than cvtCode; besides reformatting
                    // dates, some columns copy their value back into data.
                    switch (Result.Value)
                    {
                        case 3:         // 진료일자
                        case 402015:    // 기왕병 유무
                            if (!string.IsNullOrEmpty(fieldData))
                            {
                                try
                                {
                                    // Dates are rewritten in the current culture's short format;
                                    // text that does not parse stays as read.
                                    fieldData = DateTime.Parse(fieldData).ToShortDateString();
                                }
                                catch
                                {

                                }
                            }
                            break;
                        case 601001:    // 일련번호
                            data.IssuedDocumentNo = fieldData;
                            break;
                        case 301001:    // 의사명
                            // The doctor name is looked up in the user list and, when found, its
                            // ID is stored on data; CreateInterfaceDocument later uses that ID for
                            // stamps.
                            FormUserInfo user = (FormUserInfo)Model.Users.FindUserName(fieldData);
                            if (user != null)
                            {
                                data.userID = user.userid;
                            }
                            break;
                        case 201002:    // 산업보건여부
                            break;
                    }

                    // Fields sharing an ID are counted in editor order and only the number_i-th
                    // one gets the value: with number_i 1 the second field with that ID is set. A
                    // suffix of "0" gives -1 and sets nothing.
                    int number_cnt = 0;
                    for(int i2 = 0; i2 < Editor.Fields.Count; i2++)
                    {
                        if (Editor.Fields[i2].ID == cvtCode)
                        {
                            if (number_cnt == number_i)
                            {
                                Editor.SetFieldData(i2, fieldData, Editor.Fields[i2].fieldOption);
                            }
                            number_cnt++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.Write("[DEBUG] Exception, " + ex.Message);
                }
            }
            Model.Doc.Documents.Current = null;
        }

        /// <summary>
        /// Closes a document in the owned editor only, so UIDs made in another editor must be
        /// closed there.
        /// </summary>
        public void CloseDIDOS(int uid)
        {
            editor.CloseDocument(uid);
        }

        /// <summary>
        /// Wraps the name in double quotes and doubles any embedded quote, so it stays one
        /// identifier. A null name becomes an empty quoted identifier. In PostgreSQL the name is
        /// lower-cased first, as PostgreSQL folds the unquoted name of the history lists.
        /// </summary>
        private static string QuoteTableName(string name)
        {
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                name = name?.ToLowerInvariant();
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Same mapping as OpenDocument, but builds a separate document in _editor, or in the owned
        /// editor when none is passed, and returns its UID for the caller to close. There is no
        /// field clearing or AssignInitData step, and a date that fails to parse throws into the
        /// per-column catch, so that column is left unset rather than keeping its raw text.
        /// </summary>
        public int OpenDIDOS(UBDocRecordData data, UBEditorInterface _editor = null)
        {
            UBDocOldRecordData rdata = (UBDocOldRecordData)data;

            string jdsID = rdata.jdsID;
            string tableName = rdata.tableName;

            if (_editor == null)
            {
                _editor = editor;
            }

            UBDocOldTemplate ol = (from x in Model.Doc.Documents.DIDOSTable where x.TableName == tableName select x).FirstOrDefault();

            string tempPath = Path.Combine(UBYsrFolder.GetFolder(), "temp\\temp.did");
            File.WriteAllText(tempPath, ol.did);
            int UID = _editor.CreateDocument(tempPath);
            File.Delete(tempPath);

            string sql = "select * from " + QuoteTableName(ol.TableName) + " where JDSID = @JDSID";
            IDictionary<string, object> dt = Model.Connection.Query(sql, new { JDSID = jdsID ?? "" }, null, true, null, null).FirstOrDefault() as IDictionary<string, object>;

            for( int i = 0; dt != null && i < dt.Count; i++)
            {
                string key = dt.Keys.ToArray()[i];

                try
                {
                    // Same prefix rule as OpenDocument, without tracing; a column matching no key
                    // ends in the catch below.
                    var Result = DIDOSCvtTable.FirstOrDefault(x => string.Equals(x.Key, key.Substring(0, Math.Min(x.Key.Length, key.Length)), StringComparison.OrdinalIgnoreCase));

                    string number_s = key.Substring(Result.Key.Length);

                    int number_i = 0;
                    if(!string.IsNullOrEmpty(number_s))
                    {
                        try
                        {
                            number_i = Convert.ToInt32(number_s) - 1;
                        }
                        catch
                        {
                            number_i = 0;
                        }
                    }

                    string fieldData = dt.Values.ToArray()[i] == null ? "" : dt.Values.ToArray()[i].ToString();

                    int cvtCode = Result.Value;
                    if (cvtCode == 100)
                    {
                        cvtCode += number_i;
                        number_i = 0;
                    }
                    if (cvtCode == 0)
                    {
                        continue;
                    }
                    switch (Result.Value)
                    {
                        case 3:         // 진료일자
                        case 402015:    // 기왕병 유무
                            if (!string.IsNullOrEmpty(fieldData))
                            {
                                fieldData = DateTime.Parse(fieldData).ToShortDateString();
                            }
                            break;
                        case 601001:    // 일련번호
                            data.IssuedDocumentNo = fieldData;
                            break;
                        case 301001:    // 의사명
                            FormUserInfo user = (FormUserInfo)Model.Users.FindUserName(fieldData);
                            if( user != null)
                            {
                                data.userID = user.userid;
                            }
                            break;
                        case 201002:    // 산업보건여부
                            break;
                    }

                    int number_cnt = 0;
                    // Field count and IDs are read through the document UID, giving the same
                    // occurrence rule as OpenDocument.
                    for (int i2 = 0; i2 < _editor.GetDocumentFieldCount(UID); i2++)
                    {
                        if (_editor.GetDocumentFieldID(UID, i2) == cvtCode)
                        {
                            if (number_cnt == number_i)
                            {
                                _editor.SetDocumentFieldData(UID, i2, fieldData);
                            }
                            number_cnt++;
                        }
                    }
                }
                catch(Exception ex)
                {
                    Trace.Write("[DEBUG] Exception, " + ex.Message);
                }
            }
            return UID;
        }

        /// <summary>
        /// Each helper opens a temporary document in the owned editor, uses it, then closes the
        /// UID; there is no try/finally, so a throw before the close leaves the UID open.
        /// </summary>
        public Bitmap GetThumnail(UBDocRecordData data, int width)
        {
            int UID = OpenDIDOS(data);
            Bitmap b = editor.GetUBDocThumbail(UID, width);
            editor.CloseDocument(UID);
            return b;
        }

        public void PrintDirect(UBDocRecordData data, string printName, int copy = 1, int leftMargin = 0, int topMargin = 0)
        {
            int UID = OpenDIDOS(data);
            editor.PrintDocument(UID, printName, "", 0, -1, copy, leftMargin, topMargin);
            editor.CloseDocument(UID);
        }
        public void ExportImage(UBDocRecordData data, string file, int imageType)
        {
            var UID = OpenDIDOS(data);
            editor.ExportImage(UID, file, imageType);
            editor.CloseDocument(UID);
        }
        public void ExportPDF(UBDocRecordData data, string file)
        {
            var UID = OpenDIDOS(data);
            editor.ExportPDF(UID, file);
            editor.CloseDocument(UID);
        }

        /// <summary>
        /// Builds the document in the caller's editor and applies the stamp of the user in
        /// data.userID, which OpenDIDOS may have just set from the doctor column; the hospital
        /// stamp also needs that user's hospital to be found. The caller owns the returned UID.
        /// </summary>
        public int CreateInterfaceDocument(UBDocRecordData data, UBEditorInterface _editor)
        {
            var UID = OpenDIDOS(data, _editor);

            var user = Model.Users.FindUser(data.userID);

            if (user != null)
            {
                var hospital = Model.Hospitals.FindHospital(user.yoyangnum);
                if(hospital != null)
                {
                    _editor.HospitalStampImg(UID, hospital.hosstampimg);
                }
                _editor.UserStampImg(UID, user.stampimg);
            }

            return UID;
        }
    }
}
