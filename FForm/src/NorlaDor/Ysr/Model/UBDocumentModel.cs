/*
 * Holds the document list, the document library, and the users and hospitals a session needs, and
 * copies library documents into the document list. Init fills in any missing connection, users and
 * hospitals; UpdateDocumentFromLib needs Users with a LoginUser set. The library is given the
 * document list through MyDoc in the constructor. ConstructDocuments reloads the list only when
 * asked to refresh.
 */
using System;
using System.Data.Common;

namespace NorlaDor.Ysr.Model
{
    public class UBDocumentModel
    {
        protected UBDocments documents = new UBDocments();
        protected UBDocumentLibModel lib = new UBDocumentLibModel();
        public UBDocumentModel()
        {
            Connection = null;
            Users = null;
            Hospitals = null;
            lib.MyDoc = documents;
        }

        public DbConnection Connection
        {
            get;
            set;
        }

        public UBUsers Users
        {
            get;
            set;
        }

        public UBHospitals Hospitals
        {
            get;
            set;
        }

        public UBDocments Documents
        {
            get { return documents; }
        }


        public UBDocumentLibModel Lib
        {
            get { return lib; }
        }

        public void Init()
        {
            // Each missing piece is filled in and existing ones are kept, so calling Init again
            // does not reload anything.
            if(Connection == null)
            {
                Connection = UBYsrDataConnection.DB.Connection;
            }
            if(Users == null)
            {
                Users = new UBUsers();
                Users.Connection = Connection;
                // Users.Data is still null here, so ConstructData loads the users even though
                // false is passed.
                Users.ConstructData(false);
            }
            if(Hospitals == null)
            {
                Hospitals = new UBHospitals();
                Hospitals.Connection = Connection;
                Hospitals.ConstructData(false);
            }
        }

        /// <summary>
        /// Without bRefresh nothing happens, so loading the list needs ConstructDocuments(true).
        /// </summary>
        public void ConstructDocuments(bool bRefresh = false)
        {
            if(bRefresh == true)
            {
                // The list is disposed first, then reconnected and reloaded, with favorites and
                // the table list loaded last.
                this.documents.Dispose();
                this.documents.Connection = Connection;
                this.documents.ConstructData();
                this.documents.LoadFavorites();
                this.documents.LoadDIDOSTableList();
            }
        }

        public void ConstructLibrary(bool bRefresh = false)
        {
            this.lib.LoadLibrary(bRefresh);
        }

        /// <summary>
        /// Linear search by DocumentID that returns the first match, or null if there is none.
        /// </summary>
        public UBDocumentModelData FindDocument(string documentID)
        {
            UBDocumentModelData d = null;
            for(int i=0;i<this.Documents.Count;i++)
            {
                if(this.Documents.Document[i].DocumentID == documentID)
                {
                    d = this.Documents.Document[i];
                    break;
                }
            }

            return d;
        }

        /// <summary>
        /// Copies a library document into the document list and returns the resulting document ID.
        /// With data given, that document is updated. With null, the list is searched for a
        /// document already linked to the library ID, and a new document is inserted if none is
        /// found. If the library ID matches nothing, or its binary cannot be loaded, nothing
        /// changes and the return value is data's ID or "".
        /// </summary>
        public string UpdateDocumentFromLib(string documnetLibID, UBDocumentModelData data)
        {
            string szDocumentID = "";
            if (data != null)
            {
                szDocumentID = data.DocumentID;
            }
            for(int i=0;i<lib.Documents.Count;i++)
            {
                if(lib.Documents[i].DocumentLibID == documnetLibID)
                {
                    UBDocumentLibData d = lib.Documents[i];
                    if(d.DocumentBinary == null)
                    {
                        // The binary is loaded on demand through GetThumbnail. If it is still
                        // null, the method returns before touching the list.
                        lib.GetThumbnail(d);
                    }
                    if(d.DocumentBinary == null)
                    {
                        return szDocumentID;
                    }
                    if (data == null)
                    {
                        // Only the first document linked to this library ID is updated.
                        for (int j = 0; j < Documents.documents.Count; j++)
                        {
                            if (Documents.documents[j].DocumentLibID == documnetLibID)
                            {
                                data = Documents.documents[j];
                                szDocumentID = data.DocumentID;
                                break;
                            }
                        }
                    }
                    if (data == null)
                    {
                        // InsertDocument returns the new ID, and the in-memory entry built next
                        // carries that same ID.
                        szDocumentID = documents.InsertDocument(d.CategoryID, d.DocumentTypeID, d.DocumentLibID,
                            d.Title, d.DocumentBinary, d.Thumnail, this.Users.LoginUser.userid);
                        UBDocumentModelData nd = new UBDocumentModelData();
                        nd.CategoryID = d.CategoryID.ToString();
                        nd.DocumentID = szDocumentID;
                        nd.DocumentTypeID = d.DocumentTypeID.ToString();
                        nd.DocumentLibID = d.DocumentLibID;
                        // Both dates are set to today's date with no time part, not to the current
                        // moment.
                        nd.CreatedDatetime = DateTime.Today;
                        nd.LastEditDateTime = DateTime.Today;
                        nd.LastEditUserID = this.Users.LoginUser.userid;
                        nd.Title = d.Title;
                        for (int j = 0; j < d.KeywordList.Count; j++)
                        {
                            UBDocumentKeywordsData kd = new UBDocumentKeywordsData();
                            kd.Keyword = d.KeywordList[j].Keyword;
                            kd.DocumentID = szDocumentID;
                            // Keyword IDs start empty. UpdateKeyword then receives the entry
                            // together with its keywords.
                            kd.KeywordID = "";
                            nd.Keywords.Add(kd);
                        }
                        this.documents.documents.Add(nd);
                        this.documents.UpdateKeyword(nd);

                    }
                    else
                    {
                        documents.UpdateDocument(szDocumentID, d.Title, d.DocumentBinary, d.Thumnail,
                            this.Users.LoginUser.userid);
                        data.LastEditDateTime = DateTime.Today;
                        data.IsUpdatable = false;
                    }
                    // In both branches the library entry is marked as downloaded and no longer
                    // updatable.
                    d.IsDown = true;
                    d.IsUpdatable = false;
                    break;
                }
            }

            return szDocumentID;
        }
    }
}
