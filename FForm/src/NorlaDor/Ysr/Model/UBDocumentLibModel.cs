/*
 * Holds a document library fetched from a UBDocLib web service: documents, keywords and
 * categories, each built from XML strings the service returns. LoadLibrary clears all three lists
 * and fetches keywords and categories synchronously. It then requests the document list
 * asynchronously, and that completion handler fills Documents, sets Loaded and calls SyncDocument
 * to match library entries against MyDoc. Thumbnails are fetched per document on demand and cached
 * on the data object. Exceptions in any fetch or parse are caught and discarded, so each list
 * keeps whatever it held at that point.
 */
using System;
using System.Collections.Generic;
using System.Text;

using NorlaDor.Ysr.UBDocLib;

using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaDor.Ysr.Model
{
  public class UBDocumentLibModel
  {
    #region Data & Service 생성자

    /// <summary>
    /// 파일
    /// </summary>
    public List<UBDocumentLibData> Documents
    {
      get
      {
        return (documents);
      }
    }

    public List<UBDocumentLibKeywordData> Keywords
    {
      get
      {
        return (keywords);
      }
    }

    public List<DocumentCategoryCodes> Categories
    {
      get
      {
        return (categories);
      }
    }

    public UBDocments MyDoc { get; set; }

    /// <summary>
    /// Set only by the document list completion handler; while false, LoadLibrary reloads even
    /// without bRefresh.
    /// </summary>
    protected bool Loaded { get; set; }

    protected List<UBDocumentLibData> documents = new List<UBDocumentLibData>();
    protected List<UBDocumentLibKeywordData> keywords = new List<UBDocumentLibKeywordData>();
    protected List<DocumentCategoryCodes> categories = new List<DocumentCategoryCodes>();

    protected NorlaDor.Ysr.UBDocLib.UBDocLibServices service = new NorlaDor.Ysr.UBDocLib.UBDocLibServices();

    public UBDocumentLibModel()
    {
      service.GetUBDocCategoryCompleted += new GetUBDocCategoryCompletedEventHandler(Service_GetUBDocCategoryCompleted);
      service.GetUBDocKeywordsCompleted += new GetUBDocKeywordsCompletedEventHandler(Service_GetUBDocKeywordsCompleted);
      service.GetUBDocLibListCompleted += new GetUBDocLibListCompletedEventHandler(Service_GetUBDocLibListCompleted);
      service.GetUBDocLibListForWebCompleted += new GetUBDocLibListForWebCompletedEventHandler(Service_GetUBDocLibListForWebCompleted);

      Loaded = false;
    }

    void Service_GetUBDocLibListForWebCompleted(object sender, GetUBDocLibListForWebCompletedEventArgs e)
    {
      string result = e.Result;
    }

    void Service_GetUBDocLibListCompleted(object sender, GetUBDocLibListCompletedEventArgs e)
    {
      try
      {
        // The XML text is re-encoded as UTF-8 bytes so XmlSerializer can read it from a stream,
        // and the result replaces the whole documents list.
        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(e.Result));
        XmlSerializer xs = new XmlSerializer(typeof(List<UBDocumentLibData>));
        documents = xs.Deserialize(stream) as List<UBDocumentLibData>;

        // Loaded is set before syncing, so a failure inside SyncDocument still counts the library
        // as loaded. SyncDocument reads MyDoc, which must be assigned before the list arrives.
        Loaded = true;
        SyncDocument();

        stream.Dispose();
      }
      catch
      {
      }
    }

    void Service_GetUBDocKeywordsCompleted(object sender, GetUBDocKeywordsCompletedEventArgs e)
    {
      try
      {
        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(e.Result));
        XmlSerializer xs = new XmlSerializer(typeof(List<UBDocumentLibKeywordData>));
        keywords = xs.Deserialize(stream) as List<UBDocumentLibKeywordData>;

        stream.Dispose();
      }
      catch
      {
      }
    }

    void Service_GetUBDocCategoryCompleted(object sender, GetUBDocCategoryCompletedEventArgs e)
    {
      try
      {
        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(e.Result));
        XmlSerializer xs = new XmlSerializer(typeof(List<DocumentCategoryCodes>));
        categories = xs.Deserialize(stream) as List<DocumentCategoryCodes>;

        stream.Dispose();
      }
      catch
      {
      }
    }
    #endregion

    #region Load

    /// <summary>
    /// A refresh, or any call before a successful load, clears and refills the lists. Keywords and
    /// categories block on the service, but documents arrive later through
    /// Service_GetUBDocLibListCompleted, so Documents stays empty until then.
    /// </summary>
    public void LoadLibrary(bool bRefresh = false)
    {
      if (bRefresh || !Loaded)
      {
        // Clearing categories matters because LoadCategory appends to the list rather than
        // replacing it.
        documents.Clear();
        categories.Clear();
        keywords.Clear();

        LoadKeywords();
        LoadCategory();

        service.GetUBDocLibListAsync(false, true);
      }
    }


    protected void LoadKeywords()
    {
      try
      {
        string result = service.GetUBDocKeywords(false, true);

        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(result));
        XmlSerializer xs = new XmlSerializer(typeof(List<UBDocumentLibKeywordData>));
        keywords = xs.Deserialize(stream) as List<UBDocumentLibKeywordData>;

        stream.Dispose();
      }
      catch
      {
      }
    }

    protected void LoadCategory()
    {
      try
      {
        string xml = service.GetUBDocCategory(false, true);
        XmlDocument xdoc = new XmlDocument();
        xdoc.XmlResolver = null;

        xdoc.LoadXml(xml);

        List<DocumentTypeCodes> tempt = new List<DocumentTypeCodes>();
        // Only direct children of the document's last node are scanned. Category nodes are added
        // at once, but type nodes are held back and attached after the scan, so a type listed
        // before its category still finds it.
        foreach (XmlNode node in xdoc.LastChild)
        {
          if (node.Name.CompareTo("DocumentCategoryCodes") == 0)
          {
            // A missing attribute or a non-numeric ID throws, which ends the scan and keeps the
            // categories added so far.
            categories.Add(new DocumentCategoryCodes()
            {
              CategoryID = int.Parse(node.Attributes["CategoryID"].Value),
              Name = node.Attributes["Name"].Value
            });
          }
          else if (node.Name.CompareTo("DocumentTypeCodes") == 0)
          {
            tempt.Add(new DocumentTypeCodes()
            {
              CategoryID = int.Parse(node.Attributes["CategoryID"].Value),
              DocumentTypeID = int.Parse(node.Attributes["DocumentTypeID"].Value),
              Name = node.Attributes["Name"].Value
            });
          }
        }

        // Each type goes to the first category with the same CategoryID; a type whose category is
        // absent is dropped.
        foreach (DocumentTypeCodes type in tempt)
        {
          foreach (DocumentCategoryCodes category in categories)
          {
            if (type.CategoryID == category.CategoryID)
            {
              category.DocumentTypeCodes.Add(type);
              break;
            }
          }
        }

      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the cached Bitmap when there is one. Otherwise it decodes the thumbnail bytes, first
    /// downloading them together with the document binary if they are not yet held. Returns null
    /// for null data or on failure, and then nothing is cached, so the next call tries again.
    /// </summary>
    public Bitmap GetThumbnail(UBDocumentLibData data)
    {
      if (data == null)
        return null;

      if (data.thumbnail != null)
        return data.thumbnail;

      Bitmap bitmap = null;
      try
      {
        if (data.Thumnail == null)
        {
          string result = service.GetDocumentLib(Convert.ToInt32(data.DocumentLibID));

          XmlDocument xdoc = new XmlDocument();
          xdoc.XmlResolver = null;
          xdoc.LoadXml(result);

          foreach (XmlNode node in xdoc.LastChild)
          {
            if (node.Name.CompareTo("XMLUBDocLibForCRU") == 0)
            {
              data.Thumnail = Convert.FromBase64String(node.Attributes["Thumbnail"].Value);
              data.DocumentBinary = Convert.FromBase64String(node.Attributes["DocumentBinary"].Value);
            }
          }
        }

        // The decoded image is copied into a new Bitmap before the stream is disposed, because
        // GDI+ may need the source stream for the life of the image.
        MemoryStream stream = new MemoryStream(data.Thumnail);

        using (Bitmap source = new Bitmap(stream))
        {
          bitmap = new Bitmap(source);
        }
        data.thumbnail = bitmap;

        stream.Dispose();
      }
      catch
      {
      }

      return bitmap;
    }

    /// <summary>
    /// Only the first document with a matching ID is reset; an unknown ID changes nothing.
    /// </summary>
    public void RemoveDownloadStatus(string documentLibID)
    {
      for (int i = 0; i < documents.Count; i++)
      {
        UBDocumentLibData data = documents[i];

        if (data.DocumentLibID == documentLibID)
        {
          data.IsDown = false;
          data.IsUpdatable = false;

          break;
        }
      }

    }

    /// <summary>
    /// Pairs each library document with the first MyDoc document sharing its DocumentLibID, marks
    /// it downloaded and copies that document's ID as an int. Unmatched library documents keep
    /// their flags.
    /// </summary>
    protected void SyncDocument()
    {
      for (int i = 0; i < documents.Count; i++)
      {
        UBDocumentLibData temptData = documents[i];

        for (int j = 0; j < MyDoc.documents.Count; j++)
        {
          if (temptData.DocumentLibID == MyDoc.documents[j].DocumentLibID)
          {
            UBDocumentModelData doc = MyDoc.documents[j];

            temptData.IsDown = true;
            temptData.DocumentID = Convert.ToInt32(doc.DocumentID);

            // Only the date parts are compared and a tie counts as updatable. A library edit on
            // the same day as the local edit sets true whatever the hours, and a library date one
            // day older sets false.
            if (temptData.LastEditDatetime.Date >= doc.LastDocumentDate.Date)
            {
              temptData.IsUpdatable = true;
            }
            else
            {
              temptData.IsUpdatable = false;
            }

            // The flag is copied to the local document too, so both sides agree.
            doc.IsUpdatable = temptData.IsUpdatable;
            break;
          }
        }
      }

    }


    #endregion
  }
}
