/*
 * Keeps an in-memory copy of the document library read from the UBE_ tables through Dapper, and
 * writes user edits back over the same connection. ConstructData must run first: it fills the
 * document, category, type, keyword and keyword-master lists and links them, and the favorites,
 * thumbnail and file helpers look documents up in that list. Favorites are stored in an XML file
 * under the application folder, not in the database. Binary columns are read with hand-built
 * DbCommands and written through UBYsrDataConnection.DB.UpdateBinary, and several queries change
 * syntax when that connection reports a PostgreSQL database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Dapper;
using System.Xml;

namespace NorlaDor.Ysr.Model
{
	/// <summary>
	/// The public properties return the live lists, so callers change the same objects that this
	/// class links and saves.
	/// </summary>
	public class UBDocments : IDisposable
	{
		/// <summary>
		/// Holds only rows with IsDelete = 0, sorted by DocumentLibInfoOLD and then DocumentID;
		/// every lookup by DocumentID in this class scans this list.
		/// </summary>
		public List<UBDocumentModelData>	documents = new List<UBDocumentModelData>();
		protected List<UBDocumentCategoryData>	categories = new List<UBDocumentCategoryData>();
		protected List<UBDocumentTypeData> types = new List<UBDocumentTypeData>();
		/// <summary>
		/// Document-to-keyword links joined with the keyword text; ConstructData also attaches each
		/// one to its document's Keywords list.
		/// </summary>
		protected List<UBDocumentKeywordsData>	keywords = new List<UBDocumentKeywordsData>();
		/// <summary>
		/// Filled from and saved to listFavorite.xml; a document's Favorite flag mirrors whether it
		/// is in this list.
		/// </summary>
		protected List<UBDocumentFavorites>	favorites = new List<UBDocumentFavorites>();
        /// <summary>
        /// Every keyword text with its ID; UpdateKeyword uses it to reuse an existing ID instead of
        /// inserting the same text again.
        /// </summary>
        protected List<UBDocumentKeywords> keywordMaster = new List<UBDocumentKeywords>();

		public string	lastUpdateDate;
		/// <summary>
		/// Same value as DateTime.MinValue.
		/// </summary>
		public DateTime	emptyDate = new DateTime(1,1,1);

		public UBDocments()
		{
			Connection = null;
		}

        public int Count 
        {
            get { return documents.Count; }
        }

        public List<UBDocumentModelData> Document
        {
            get { return documents; }
        }

        public List<UBDocumentKeywordsData> Keywords
        {
            get { return keywords; }
        }

		public List<UBDocumentCategoryData> Category
		{
			get { return categories; }
		}

		public List<UBDocumentTypeData> DocumentType
		{
			get { return types; }
		}

		public List<UBDocumentFavorites> Favorites
		{
			get { return favorites; }
		}

        public List<UBDocumentKeywords> KeywordMaster
        {
            get { return keywordMaster; }
        }

		public DbConnection	Connection
		{
			get; set;
		}

		/// <summary>
		/// Empties only four of the lists; favorites, the keyword master and the connection are
		/// left as they are.
		/// </summary>
		public void Dispose()
		{
			documents.Clear();
			keywords.Clear();
			categories.Clear();
			types.Clear();
		}

		public void ConstructData()
		{
			// Without a connection, the lists loaded earlier are kept unchanged.
			if(Connection == null) return;

			// 게시판 초기화
			documents.Clear();
			categories.Clear();
			types.Clear();
			keywords.Clear();
            keywordMaster.Clear();

			string	query;

			// 문서테이블에서 리스트 정보 가져오가
			query = "SELECT DocumentID,CategoryID,DocumentTypeID,DocumentLibID,Title,IsModify,IsDelete,LastEditUserID,CreatedDatetime,LastEditDateTime,DocumentLibInfoOLD,DocumentRegisterType,UserDocumentLibInfoOld FROM UBE_Documents WHERE IsDelete = 0 ORDER BY DocumentLibInfoOLD,DocumentID ";

            // The ORDER BY makes DocumentLibInfoOLD the list order, and ChangeOrderDocument edits
            // that column.
            documents = Connection.Query<UBDocumentModelData>(query).AsList();

			// 카테고리 코드 값 가져오기
			query = "SELECT CategoryID,Name,Description FROM UBE_DocumentCategoryCodes";
            categories = Connection.Query<UBDocumentCategoryData>(query).AsList();

			// 문서 타입 코드값 가져오기
			query = "SELECT DocumentTypeID,CategoryID,Name,Description FROM UBE_DocumentTypeCodes";
            types = Connection.Query<UBDocumentTypeData>(query).AsList();

			// 키워드 테이블 정보 가져오기
            query = "SELECT DocumentID,A.KeywordID,KeyWord FROM UBE_DocumentsKeywords A,UBE_Keywords B WHERE A.KeywordID = B.KeywordID";
            keywords = Connection.Query<UBDocumentKeywordsData>(query).AsList();

            // 키워드 마스터 가져오기
            query = "SELECT KeywordId,Keyword FROM UBE_Keywords ORDER BY KeywordId";
            keywordMaster = Connection.Query<UBDocumentKeywords>(query).AsList();

			// 문서와 키워드 연결
            for (int i = 0; i < keywords.Count; i++)
            {
                // A link whose document is not loaded, such as a soft-deleted one, is skipped.
                UBDocumentModelData data = documents.FirstOrDefault(x => x.DocumentID == keywords[i].DocumentID);
                if (data != null)
                {
                    data.Keywords.Add(keywords[i]);
                }
            }
			

			// 문서와 카테고리, 타입과 연결
			for (int i = 0; i < documents.Count; i++)
			{
				UBDocumentCategoryData cateogoryData = categories.FirstOrDefault(x => x.CategoryID == documents[i].CategoryID);
				if(cateogoryData != null)
				{
                    // A type matches only when both its category ID and its type ID equal the
                    // document's; a document with an unknown category or type stays in documents
                    // but is left out of the category tree.
                    UBDocumentTypeData typeData = types.FirstOrDefault(x => x.CategoryID == documents[i].CategoryID && x.DocumentTypeID == documents[i].DocumentTypeID);
					if(typeData != null)
					{
						typeData.Documents.Add(documents[i]);
						// This reference check adds each type to its category once, even when many
						// documents share that type.
						if(cateogoryData.Types.FirstOrDefault(x=>x==typeData) == null)
						{
							cateogoryData.Types.Add(typeData);
						}
					}
				}
			}
		}

		/// <summary>
		/// Call after ConstructData so the Favorite flags can be set; entries are appended to
		/// favorites.
		/// </summary>
		public void LoadFavorites()
		{
			string filepath = Path.Combine(UBYsrFolder.GetFolder(),"exe\\listFavorite.xml");
			if( File.Exists( filepath ) )
			{
				using (XmlReader reader = XmlReader.Create(filepath))
				{
					while (reader.Read())
					{
						if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("DocumentID") && reader.HasAttributes)
						{
							UBDocumentFavorites data = new UBDocumentFavorites();
							// A missing index attribute converts to 0.
							data.Index = Convert.ToInt32(reader.GetAttribute("index"));
							// Reads the element text and moves the reader past the element.
							data.DocumentID = reader.ReadElementContentAsString();
							favorites.Add(data);

							for(int i=0; i<documents.Count; i++)
							{
								if( documents[i].DocumentID == data.DocumentID )
								{
									documents[i].Favorite = true;
								}
							}
						}
					}
				}
			}
		}

		public void SaveFavorites()
		{
			string filepath = Path.Combine(UBYsrFolder.GetFolder(),"exe\\listFavorite.xml");

			// An empty list deletes the file, so the next load finds no favorites.
			if(favorites.Count == 0)
			{
				File.Delete(filepath);
				return;
			}
			// Loops over a copy so entries can be removed inside the loop; favorites whose
			// document is no longer loaded are dropped before writing.
			foreach(UBDocumentFavorites f in favorites.ToArray())
			{
				UBDocumentModelData d =	documents.Find(delegate(UBDocumentModelData x) { return x.DocumentID == f.DocumentID; });

				if(d == null)
				{
					favorites.Remove(f);
				}
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.Encoding = System.Text.Encoding.UTF8;
			using(XmlWriter writer = XmlWriter.Create(filepath, settings))
			{
				// Indexes are written counting down: with three favorites, the file holds index 3,
				// 2 and 1 in list order.
				int index = favorites.Count;
				writer.WriteStartDocument();
				writer.WriteStartElement("FavoriteList");
				foreach( UBDocumentFavorites f in favorites.ToArray() )
				{
					writer.WriteStartElement("DocumentID");
					writer.WriteAttributeString("index",index.ToString());
					writer.WriteString(f.DocumentID);
					writer.WriteEndElement();
					index--;
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		/// <summary>
		/// Adding a document that is already in the list only sets its flag. A new entry's Index is
		/// the list size before the add, so the first entry gets 0.
		/// </summary>
		public void AddFavorites(UBDocumentModelData data)
		{
			for( int i=0; i<favorites.Count; i++ )
			{
				if( favorites[i].DocumentID == data.DocumentID )
				{
					data.Favorite = true;
					return;
				}
			}
			data.Favorite = true;
			UBDocumentFavorites f = new UBDocumentFavorites();
			f.DocumentID = data.DocumentID;
			f.Index = favorites.Count;
			favorites.Add(f);
		}

		/// <summary>
		/// Removes the first entry with the same DocumentID; if none matches, the document's flag
		/// is left as it was.
		/// </summary>
		public void DeleteFavorites(UBDocumentModelData data)
		{
			for( int i=0; i<favorites.Count; i++ )
			{
				if( favorites[i].DocumentID == data.DocumentID )
				{
					data.Favorite = false;
					favorites.RemoveAt(i);
					return;
				}

			}
		}

		/// <summary>
		/// Returns the cached bitmap when there is one; otherwise loads it once and caches it on
		/// the document.
		/// </summary>
		public Bitmap GetThumbnail(UBDocumentModelData data)
		{
			if(data == null)
			{
				return null;
			}

			if(data.thumbnail != null)
			{
				return data.thumbnail;
			}

			Bitmap result = null;
			try
			{
				// A broken connection is reset and a closed one is opened before the command runs.
				if (Connection.State == ConnectionState.Broken)
				{
					Connection.Close();
					Connection.Open();
				}
				else
				{
					if(Connection.State == ConnectionState.Closed)
					{
						Connection.Open();
					}
				}

				string query = "SELECT ThumbnailBinary FROM UBE_Documents WHERE DocumentID = ?";
				DbCommand cmd = Connection.CreateCommand();
				cmd.CommandText = query;
				cmd.CommandType =CommandType.Text;
				// The name does not appear in the SQL; the value binds to the single ?
				// placeholder.
				AddParameter(cmd, "@DocumentID", data.DocumentID);

				// A null or DBNull thumbnail makes the cast or the stream constructor throw, which
				// the catch below handles.
				MemoryStream ms = new MemoryStream((byte[])cmd.ExecuteScalar());				
				using (Bitmap loaded = new Bitmap(ms))
				{
					// Copying into a new Bitmap detaches the image from the memory stream, so the
					// stream can be disposed.
					result = new Bitmap(loaded);
				}
				data.thumbnail = result;
				ms.Dispose();
				
				
			}
			catch(Exception e)
			{
				// Any failure returns null and marks the document as updatable.
				data.IsUpdatable = true;
				Trace.Write(e.ToString() + "\n");
			}
			return result;
		}

		/// <summary>
		/// Downloads the document binary unless it is cached and bReload is false, writes it to one
		/// fixed temp file and returns that path.
		/// </summary>
		public string GetDocumentFileName(UBDocumentModelData data, bool bReload)
		{

			if( data.binary == null | bReload )
			{
				int	 trycnt = 0;
				bool trybreak = true;
				// Each failed read resets the connection and waits 100 ms; the loop stops once
				// trycnt exceeds 5, so at most six attempts run.
				while(trybreak)
				{
					try
					{
					string query = "SELECT DocumentBinary FROM UBE_Documents WHERE DocumentID = ?";
					DbCommand cmd = Connection.CreateCommand();
					cmd.CommandText = query;
					cmd.CommandType =CommandType.Text;
					AddParameter(cmd, "@DocumentID", data.DocumentID);
					data.binary = (byte[])cmd.ExecuteScalar();				
					trybreak = false;
					}
					catch
					{
						data.binary = null;
				
						Connection.Close();
						Connection.Open();
						System.Threading.Thread.Sleep(100);					
						trycnt++;
					}
					if( trycnt> 5 ) break;
				}
			}

			// If there are no bytes after the retries, the document is marked as updatable and an
			// empty path is returned.
			if( data.binary == null )
			{
				data.IsUpdatable = true;
				return "";
			}
			
			string filePath = Path.Combine(UBYsrFolder.GetFolder(),"temp\\TempDoc.ubdoc");
			// The temp file and any sibling .dir folder from an earlier call are removed first, so
			// each call replaces the previous document.
			if( System.IO.File.Exists( filePath ) )
			{
				System.IO.File.Delete( filePath );
			}
			if( Directory.Exists(filePath+".dir") )
			{
				Directory.Delete(filePath+".dir",true);
			}
			File.WriteAllBytes(filePath,data.binary);
			
			return filePath;
		}

		/// <summary>
		/// Returns, as a string, one more than the highest issue number this document got in
		/// workDate's year: if the highest is 41, the result is 42. With no row, FirstOrDefault
		/// yields null, Convert.ToInt32 turns that into 0 and the result is 1; any exception also
		/// gives 1.
		/// </summary>
		public string GetIssueNumber(UBDocumentModelData data, DateTime workDate)
		{
			int	docId;

            try
            {
                // The number is stored as text, so it is converted to an integer for sorting,
                // which ranks 10 above 9. The ?name? markers are Dapper pseudo-positional
                // parameters.
                string queryString = "SELECT TOP 1 A.IssuedDocumentNo as IssuedDocumentNo FROM UBE_IssuedDocumentCustomer A,UBE_IssuedDocuments B WHERE LEFT(B.CreateDateTime,4) = ?workYear? AND  A.IssuedDocumentsID = B.IssuedDocumentsID AND A.DocumentID = ?documentID? ORDER BY CONVERT(INT,A.IssuedDocumentNo) DESC";

                // PostgreSQL has no TOP, so this variant uses CAST and limits the result with
                // LIMIT 1.
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                {
                    queryString = "SELECT A.IssuedDocumentNo as IssuedDocumentNo FROM UBE_IssuedDocumentCustomer A,UBE_IssuedDocuments B WHERE LEFT(B.CreateDateTime,4) = ?workYear? AND  A.IssuedDocumentsID = B.IssuedDocumentsID AND A.DocumentID = ?documentID? ORDER BY CAST(A.IssuedDocumentNo AS INT) DESC LIMIT 1";
                }

                // The year is the first four characters of workDate's short date string.
                docId = Convert.ToInt32(Connection.Query<string>(queryString, new { workYear = workDate.ToShortDateString().Substring(0, 4), documentID = data.DocumentID }).FirstOrDefault()) + 1;
            }
            catch
            {
				docId = 1;
			}
			return string.Format("{0}",docId);
		}

		/// <summary>
		/// A number is free when no issued record for the same DocumentID in workDate's year
		/// already uses it. A taken number is also accepted when the first match is
		/// currentIssuedDocumentsID itself and createDateYear is non-zero and equals workDate's
		/// year; with createDateYear 0, a taken number is always rejected.
		/// </summary>
		public bool AvailableIssueNumber(UBDocumentModelData data, string checkIssueNumber, string currentIssuedDocumentsID, DateTime workDate, int createDateYear) 
		{
			string repeatIssuedDocumentsID;
			// 해당년도의 중복발급번호를 검색한다.
            string queryString = "SELECT IssuedDocumentsID FROM UBE_IssuedDocuments WHERE LEFT(CreateDateTime,4) = ?workYear? AND IssuedDocumentNo = ?issueNumber? AND DocumentID = ?documentID?";
            repeatIssuedDocumentsID = Connection.Query<string>(queryString, new { workYear = workDate.ToShortDateString().Substring(0,4), issueNumber = checkIssueNumber, documentID = data.DocumentID }).FirstOrDefault();

			if (string.IsNullOrEmpty(repeatIssuedDocumentsID)) 
			{
				return true;
			} 
			else 
			{
				if (createDateYear != 0 && repeatIssuedDocumentsID == currentIssuedDocumentsID && createDateYear == workDate.Year) 
				{
					return true;
				} 
				else 
				{
					return false;
				}
			}
		}

		public UBDocumentModelData Current
		{
			get;set;
		}

		public UBDocumentModelData Candidate
		{
			get;set;
		}
		
		/// <summary>
		/// A new GUID in its default hyphenated form, stored as the UUID of each inserted document.
		/// </summary>
		protected string GetUUID()
		{
			string result;
			result = System.Guid.NewGuid().ToString();
			return result;
		}

		/// <summary>
		/// Null values are sent as DBNull.
		/// </summary>
		private static void AddParameter(DbCommand cmd, string name, object value)
		{
			DbParameter param = cmd.CreateParameter();
			param.ParameterName = name;
			param.Value = value ?? DBNull.Value;
			cmd.Parameters.Add(param);
		}

        /// <summary>
        /// Inserts the row with both user columns set to userID and both timestamps from the
        /// server's getdate(), reads back the new ID, then stores the two binaries in separate
        /// updates. Returns the new DocumentID, or an empty string when the insert returns no row,
        /// in which case no binary is written.
        /// </summary>
        public string InsertDocument(int categoryID, int documentTypeID, string documentLibID, string title, byte[] documentBinary, byte[] thumbnailBinary, string userID)
        {
            string query;

            query = "INSERT INTO UBE_Documents (";
            query += "CategoryID,DocumentTypeID,DocumentLibID,UUID,Title,isModify,isDelete,CreateUserID,LastEditUserID,";
            query += "CreatedDateTime,LastEditDateTime,MainDocumentID,DrugCount";
            query += ") VALUES (";
            query += "?categoryID?,?documentTypeID?,?documentLibID?,?uuid?,?title?,0,0,?createUserID?,?lastEditUserID?,getdate(),getdate(),0,0";

            // PostgreSQL returns the ID through RETURNING; other databases append a SELECT
            // @@identity batch.
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                query += ") RETURNING documentID";
            }
            else
            {
                query += "); SELECT @@identity as documentID";
            }

            List<string> resultKeywordID = Connection.Query<string>(query, new
            {
                categoryID = categoryID,
                documentTypeID = documentTypeID,
                documentLibID = documentLibID,
                uuid = GetUUID(),
                title = title,
                createUserID = userID,
                lastEditUserID = userID
            }).AsList();

            if (resultKeywordID.Count == 0)
            {
                return ("");
            }

            // Despite the variable name, this is the new document's ID, which is joined into the
            // UPDATE statements below.
            string keywordId = resultKeywordID[0];

            query = "UPDATE UBE_DOCUMENTS SET DocumentBinary = ? WHERE DocumentID = " + keywordId;

            UBYsrDataConnection.DB.UpdateBinary(query, "@Binary", documentBinary);


            query = "UPDATE UBE_DOCUMENTS SET ThumbnailBinary = ? WHERE DocumentID = " + keywordId;

            UBYsrDataConnection.DB.UpdateBinary(query, "@Binary", thumbnailBinary);

            return keywordId;
        }

		/// <summary>
		/// Updates the title, editor and edit time, then overwrites both binary columns; the
		/// in-memory document is not changed here.
		/// </summary>
		public void UpdateDocument(string documentID, string title, byte[] documentBinary, byte[] thumbnailBinary, string userID)
		{
			string query;

            query = "UPDATE UBE_Documents SET title=?title?,LastEditUserID=?userID?,LastEditDateTime=getDate() WHERE DocumentID=?documentID?";

            Connection.Execute(query, new { title = title, userID = userID, documentID = documentID });

			query = "UPDATE UBE_DOCUMENTS SET DocumentBinary = ? WHERE DocumentID = " + documentID;
		
			UBYsrDataConnection.DB.UpdateBinary(query,"@Binary",documentBinary);


			query = "UPDATE UBE_DOCUMENTS SET ThumbnailBinary = ? WHERE DocumentID = " + documentID;
		
			UBYsrDataConnection.DB.UpdateBinary(query,"@Binary",thumbnailBinary);
		}

		/// <summary>
		/// Removes the document from the loaded list and from favorites, then soft-deletes it by
		/// setting IsDelete, which keeps it out of the next ConstructData.
		/// </summary>
		public void DeleteDocument(string documentID)
		{
            for (int i = 0; i < documents.Count; i++)
            {
                if (documents[i].DocumentID == documentID)
                {
                    documents.Remove(documents[i]);
                    break;
                }
            }

            for (int i = 0; i < favorites.Count; i++)
            {
                if (favorites[i].DocumentID == documentID)
                {
                    favorites.RemoveAt(i);
                    break;
                }
            }

			string query;

			query = "UPDATE UBE_Documents SET IsDelete = 1 WHERE DocumentID = ?documentID?";
			Connection.Execute(query, new { documentID = documentID });
		}

		/// <summary>
		/// Updates the sort key in memory and in the database; the list itself is not re-sorted
		/// until the next ConstructData.
		/// </summary>
		public void ChangeOrderDocument(string documentID, string order)
		{
            for (int i = 0; i < documents.Count; i++)
            {
                if (documents[i].DocumentID == documentID)
                {
                    documents[i].DocumentLibInfoOLD = order;
                    break;
                }
            }

			string query;

			query = "UPDATE UBE_Documents SET DocumentLibInfoOLD = ?order? WHERE DocumentID = ?documentID?";
			Connection.Execute(query, new { order = order, documentID = documentID });
		}

		/// <summary>
		/// Changes only the database row; the loaded document and the category/type tree keep the
		/// old values until ConstructData runs again.
		/// </summary>
		public void UpdateCategory(string documentID, string categoryID, string typeID, string title)
		{
			string query;

			query = "UPDATE UBE_Documents SET CategoryID = ?categoryID?,DocumentTypeID = ?typeID?,Title=?title? WHERE DocumentID = ?documentID?";
            Connection.Execute(query, new { categoryID = categoryID, typeID = typeID, title = title, documentID = documentID });
 		}

		/// <summary>
		/// Saves only those of the document's keywords that have no ID yet, then links each one to
		/// the document.
		/// </summary>
		public void UpdateKeyword(UBDocumentModelData data)
		{
			string query;

			for( int i=0; i<data.Keywords.Count; i++)
			{
                // An empty KeywordID marks a keyword that is not yet saved; any other value, null
                // included, counts as already linked.
                if (data.Keywords[i].KeywordID != "")
                    continue;

                // 키워드 테이블에 저장하고 키워드 아이디값을 받아온다.
                string keyword = data.Keywords[i].Keyword;
                string keywordId = "";
                bool insertKeyword = true;
                // Reuses the ID of a master keyword with the same text, so each text is stored
                // once.
                for( int k = 0; k < keywordMaster.Count; k++)
                {
                    if (keywordMaster[k].Keyword == keyword)
                    {
                        keywordId = keywordMaster[k].KeywordId;
                        insertKeyword = false;
                        break;
                    }
                }

                if (insertKeyword)
                {
                    if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    {
                        query = "INSERT INTO UBE_Keywords (Keyword) VALUES (?keyword?) RETURNING keywordID";
                    }
                    else
                    {
                        query = "INSERT INTO UBE_Keywords (Keyword) VALUES (?keyword?); SELECT @@identity as keywordID";
                    }

                    List<string> resultKeywordID = Connection.Query<string>(query, new { keyword = keyword }).AsList();

                    if (resultKeywordID.Count == 0)
                    {
                        // If the insert returns no ID, the method stops and the remaining keywords
                        // stay unsaved.
                        return;
                    }

                    keywordId = resultKeywordID[0];

                    UBDocumentKeywords k = new UBDocumentKeywords();
                    k.KeywordId = keywordId;
                    k.Keyword = keyword;

                    keywordMaster.Add(k);
                }

                // Writing the ID back makes a later call skip this keyword.
                data.Keywords[i].KeywordID = keywordId;

                // 문서 키워 테이블에 추가.
                query = "INSERT INTO UBE_DocumentsKeywords (DocumentID,KeywordId) VALUES (?documentID?,?keywordID?)";
				Connection.Execute(query, new { documentID = data.DocumentID, keywordID = keywordId });
			}
		}

		protected List<UBDocOldTemplate> templates = new List<UBDocOldTemplate>();
		public List<UBDocOldTemplate>	DIDOSTable
		{
			get { return templates; }
		}

		/// <summary>
		/// Lists only templates whose table, JDS followed by FileName, exists in SYSTABLE;
		/// PostgreSQL needs || instead of + for the concatenation.
		/// </summary>
		public void LoadDIDOSTableList()
		{
			string queryString = "select T.Name,T.FILENAME,T.DID FROM TEMPLATE AS T JOIN SYSTABLE AS S ON 'JDS' + T.FileName = S.Table_name;";
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                queryString = "select T.Name,T.FILENAME,T.DID FROM TEMPLATE AS T JOIN SYSTABLE AS S ON 'JDS' || T.FileName = S.Table_name;";
            }
			templates = Connection.Query<UBDocOldTemplate>(queryString).AsList();
		}
	}

    /// <summary>
    /// One row of the keyword master.
    /// </summary>
    public class UBDocumentKeywords
    {
        public string KeywordId; 
        public string Keyword;
    }

	public class UBDocOldTemplate
	{
		public string name;
		public string fileName;
		public string did;

		/// <summary>
		/// Builds the same table name that the join in LoadDIDOSTableList matches on.
		/// </summary>
		public string TableName
		{
			get {return "JDS" + fileName;}
		}
	}
}
