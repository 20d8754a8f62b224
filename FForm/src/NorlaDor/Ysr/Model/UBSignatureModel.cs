/*
 * Keeps per-form replacements for signature and doctor-stamp field IDs, loaded from two JSON files
 * and applied to an editor control. Load fills a library list keyed by LibID and a document list
 * keyed by DocumentID. ApplySignatureToDocumentModel then rewrites editor field IDs at the stored
 * indexes, applying library entries first and document entries second. AddSignatureElement records
 * new entries only in the document list, and SaveSignatureModel writes only that list back, so the
 * library file is read here but never written.
 */
namespace NorlaDor.Ysr.Model {
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using NorlaDor.Ysr.WinControl;

    /// <summary>
    /// One replacement: the editor field position, the field ID to put there, and whether it was
    /// recorded on a stamp field (true) or on a signature field (false).
    /// </summary>
    public class UBSignatureElement
    {
        public int index;
        public int fieldID;
        public bool doctorStamp;
    }

    public class UBSignatureLibDocument
    {
        public string LibID;
        public List<UBSignatureElement> Elements = new List<UBSignatureElement>();
    }
    public class UBSignatureDocument
    {
        public string DocumentID;
        public string LibID;
        public List<UBSignatureElement> Elements = new List<UBSignatureElement>();
    }
    public class UBFormSignatureLib
    {
        public List<UBSignatureLibDocument> Data = new List<UBSignatureLibDocument>();
    }
    public class UBFormSignatureDoc
    {
        public List<UBSignatureDocument> Data = new List<UBSignatureDocument>();
    }
    public class UBSignatureModel
    {
        /// <summary>
        /// Both stay null until Load finds a non-empty file; AddSignatureElement also creates
        /// Documents on demand, but nothing here creates Libs.
        /// </summary>
        protected UBFormSignatureLib Libs;
        protected UBFormSignatureDoc Documents;

        /// <summary>
        /// Library entries are applied before document entries, and each pass reads the editor's
        /// field ID at the index again before writing, so a document entry sees whatever the
        /// library pass left there.
        /// </summary>
        public void ApplySignatureToDocumentModel(UBDocumentModelData Data, UBEditorCtrl Editor)
        {
            this.ApplySignatureLibModel(Editor, Data.DocumentLibID);
            this.ApplySignatureModel(Editor, Data.DocumentID);
        }

        protected void ApplySignatureLibModel(UBEditorCtrl Editor, string libID)
        {
            if (this.Libs == null)
                return;
            // Find returns the first match, so if the file lists a LibID twice only the first
            // entry is used.
            UBSignatureLibDocument cdoc = this.Libs.Data.Find(x => { return x.LibID == libID; });
            if (cdoc != null)
            {
                for (int i = 0; i < cdoc.Elements.Count; i++)
                {
                    int idx = cdoc.Elements[i].index;
                    // Field IDs outside these six cases are left untouched.
                    switch (Editor.GetFieldID(idx))
                    {
                        case 101003: //서명
                        case 101013: //의사서명
                        case 101014: //대리인서명
                            if (cdoc.Elements[i].doctorStamp == false) Editor.SetFieldID(idx, cdoc.Elements[i].fieldID);
                            break;
                        case 301001: //의사직인
                        case 301005: //의사직인(빈값)
                        case 301006: //의사직인(다음줄)
                            // Stamp fields take only elements flagged doctorStamp, and signature
                            // fields take only unflagged ones; e.g. {index 5, fieldID 7,
                            // doctorStamp true} sets field 5 to 7 when it reads 301001, but does
                            // nothing when it reads 101003.
                            if (cdoc.Elements[i].doctorStamp == false) continue;
                            Editor.SetFieldID(idx, cdoc.Elements[i].fieldID);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same matching as ApplySignatureLibModel, but looked up by DocumentID in the document
        /// list.
        /// </summary>
        protected void ApplySignatureModel(UBEditorCtrl Editor, string documentID)
        {
            if (this.Documents == null)
                return;
            UBSignatureDocument cdoc = this.Documents.Data.Find(x => { return x.DocumentID == documentID; });
            if (cdoc != null)
            {
                for (int i = 0; i < cdoc.Elements.Count; i++)
                {
                    int idx = cdoc.Elements[i].index;
                    switch (Editor.GetFieldID(idx))
                    {
                        case 101003: //서명
                        case 101013: //의사서명
                        case 101014: //대리인서명
                            if (cdoc.Elements[i].doctorStamp == false) Editor.SetFieldID(idx, cdoc.Elements[i].fieldID);
                            break;
                        case 301001: //의사직인
                        case 301005: //의사직인(빈값)
                        case 301006: //의사직인(다음줄)
                            if (cdoc.Elements[i].doctorStamp == false) continue;
                            Editor.SetFieldID(idx, cdoc.Elements[i].fieldID);
                            break;
                    }
                }
            }
        }

        public void AddSignatureElement(UBEditorCtrl Editor, UBDocumentModelData model, int index, int applyFieldID)
        {
            if (this.Documents == null)
                this.Documents = new UBFormSignatureDoc();
            // LibID is copied only when the entry is created; an existing entry keeps the LibID it
            // was first given.
            UBSignatureDocument cdoc = this.Documents.Data.Find(x => { return x.DocumentID == model.DocumentID; });
            if (cdoc == null)
            {
                cdoc = new UBSignatureDocument();
                cdoc.DocumentID = model.DocumentID;
                cdoc.LibID = model.DocumentLibID;

                this.Documents.Data.Add(cdoc);
            }

            UBSignatureElement elem = null;
            // Reusing an element with the same index keeps one element per position, so a later
            // call only replaces its fieldID.
            elem = cdoc.Elements.Find(x => { return x.index == index; });

            switch (Editor.GetFieldID(index))
            {
                default:
                    // The document entry added above remains even when the field is of neither
                    // kind, so it can be saved with no elements.
                    return;
                case 101003: //서명
                case 101013: //의사서명
                case 101014: //대리인서명
                    {
                        if (elem == null)
                        {
                            elem = new UBSignatureElement();
                            elem.index = index;
                            // doctorStamp is fixed from the field kind at creation, which is what
                            // the apply methods later filter on.
                            elem.doctorStamp = false;
                            cdoc.Elements.Add(elem);
                        }
                        elem.fieldID = applyFieldID;
                    }
                    break;
                case 301001: //의사직인
                case 301005: //의사직인(빈값)
                case 301006: //의사직인(다음줄)
                    {
                        if (elem == null)
                        {
                            elem = new UBSignatureElement();
                            elem.index = index;
                            elem.doctorStamp = true;
                            cdoc.Elements.Add(elem);
                        }
                        elem.fieldID = applyFieldID;
                    }
                    break;
            }
        }

        protected void LoadLibSignatureModel()
        {
            string path = Path.Combine(NorlaDor.Ysr.UBYsrFolder.GetFolder(), "exe\\FFormSignature.Lib");
            // A missing or empty file leaves the previous value in place, which is null on first
            // load.
            if (File.Exists(path))
            {
                string contents = File.ReadAllText(path);
                if(string.IsNullOrEmpty(contents) == false)
                {
                    this.Libs = JsonConvert.DeserializeObject<UBFormSignatureLib>(contents);
                }
            }
        }

        protected void LoadSignatureModel()
        {
            string path = Path.Combine(NorlaDor.Ysr.UBYsrFolder.GetFolder(), "exe\\FFormSignature.Dat");
            if (File.Exists(path))
            {
                string contents = File.ReadAllText(path);
                if (string.IsNullOrEmpty(contents) == false)
                {
                    // Replaces the whole list, discarding entries added by AddSignatureElement
                    // since the last save.
                    this.Documents = JsonConvert.DeserializeObject<UBFormSignatureDoc>(contents);
                }
            }
        }

        public void Load()
        {
            // Each file is read on its own, so a missing library file does not stop the document
            // file from loading.
            this.LoadLibSignatureModel();
            this.LoadSignatureModel();
        }

        public void SaveSignatureModel()
        {
            if (this.Documents == null)
                return;
            string path = Path.Combine(NorlaDor.Ysr.UBYsrFolder.GetFolder(), "exe\\FFormSignature.Dat");
            // Null members, such as an unset LibID, are left out of the JSON rather than written
            // as null.
            string contents = JsonConvert.SerializeObject(this.Documents, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            // The file is overwritten only when the output has non-whitespace content and does not
            // start with a NUL character.
            if (string.IsNullOrEmpty(contents.Trim()) == false && contents[0] != '\0')
                File.WriteAllText(path, contents);
        }
    }
}
