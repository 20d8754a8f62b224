/*
 * Defines data holders for documents, categories, types, keywords and favorites, whose public
 * fields are filled by callers. UBDocumentModelData adds derived read-only views. Three DIDOS
 * properties split UserDocumentLibInfoOld on the backspace character and each picks one field by
 * position. HasSearch matches a search text against the title, the ID and the keywords. Dispose
 * releases only the cached thumbnail bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NorlaDor.Ysr.Model
{
  /// <summary>
  /// 서식 관련 데이터 모델
  /// </summary>
  public class UBDocumentModelData : IDisposable
  {
    #region 가본 필드

    public UBDocumentModelData()
    {
      thumbnail = null;
      binary = null;
    }

    public string DocumentID;
    public string CategoryID;
    public string DocumentTypeID;
    public string DocumentLibID;
    public string Title;
    public bool IsModify;
    public bool IsDelete;
    public string LastEditUserID;
    public string DocumentFileName;
    public DateTime CreatedDatetime;
    public DateTime LastEditDateTime;
    public DateTime RecentUseDateTime;
    public string DocumentLibInfoOLD;
    public int DocumentRegisterType;
    public string UserDocumentLibInfoOld;

    public bool Updated { get; set; }
    /// <summary>
    /// 이 데이터가 완성되었는가 여부
    /// </summary>
    public bool IsLoaded { get; set; }
    

    /// <summary>
    /// The cached image belongs to this object and is released in Dispose; binary holds raw bytes
    /// and Dispose leaves it alone.
    /// </summary>
    public Bitmap thumbnail;
    public byte[] binary;
    #endregion

    /// <summary>
    /// 항상 위촤 위에 고정되어 있는 것
    /// </summary>
    public bool Favorite { get; set; }

    /// <summary>
    /// 현재 서식이 업데이트 가능한 때 true
    /// </summary>
    public bool IsUpdatable { get; set; }

    /// <summary>
    /// 키워드 목록
    /// </summary>
    public List<UBDocumentKeywordsData> Keywords = new List<UBDocumentKeywordsData>();

    public void Dispose()
    {
      if (thumbnail != null)
        thumbnail.Dispose();
    }

    /// <summary>
    /// 마지막 변경 문서 시간을 얻어 옵니다
    /// </summary>
    public DateTime LastDocumentDate
    {
      // Returns the last edit time as is; SyncDocument compares its date part with the library's
      // edit date.
      get
      {
        DateTime date;

        date = LastEditDateTime;

        return (date);
      }
    }

    /// <summary>
    /// DIDOS 양식에서 나누어서 읽기
    /// </summary>
    public string DIDOSTable
    {
      get
      {
        // With fields A, B and C separated by \x08, this returns JDSC, DIDOSJdsID gives A and
        // DIDOSTableName gives B. Fewer than three fields yield an empty string here.
        if (string.IsNullOrEmpty(UserDocumentLibInfoOld))
          return ("");

        string[] sp = UserDocumentLibInfoOld.Split('\x08');
        if (sp.Length < 3)
          return ("");

        return ("JDS" + sp[2]);
      }
    }

    /// <summary>
    /// DIDOS양식에서 나누어서 읽기
    /// </summary>
    public string DIDOSJdsID
    {
      get
      {
        if (string.IsNullOrEmpty(UserDocumentLibInfoOld))
          return ("");

        // Any non-empty value yields its text before the first separator, or the whole string when
        // no separator is present.
        string[] sp = UserDocumentLibInfoOld.Split('\x08');
        if (sp.Length < 1)
          return ("");

        return (sp[0]);
      }
    }

    /// <summary>
    /// DIDOS양식에서 나누어 읽기
    /// </summary>
    public string DIDOSTableName
    {
      get
      {
        if (string.IsNullOrEmpty(UserDocumentLibInfoOld))
          return ("");

        string[] sp = UserDocumentLibInfoOld.Split('\x08');
        if (sp.Length < 2)
          return ("");

        return (sp[1]);
      }

    }

    /// <summary>
    /// 검색어로 검색이 되는지 검사합니다
    /// </summary>
    /// <param name="searchText"></param>
    /// <returns></returns>
    public bool HasSearch(string searchText, bool useKeyword = true)
    {
      // The title matches as a case-insensitive substring, but DocumentID must equal the
      // upper-cased text exactly. searchText and Title must be non-null.
      string upperText = searchText.ToUpper();
      if (Title.ToUpper().IndexOf(upperText) != -1 || this.DocumentID == upperText)
      {
        return (true);
      }


      if (useKeyword)
      {
        // Keyword matching uses the original text and is case-sensitive; any keyword containing it
        // is enough.
        UBDocumentKeywordsData data = Keywords.FirstOrDefault(x => x.Keyword.IndexOf(searchText) != -1);
        if (data != null)
          return (true);
      }

      return (false);
    }


    public static DateTime EmptyDate
    {
      get
      {
        return (emptyDate);
      }
    }
    /// <summary>
    /// Equals default(DateTime) and DateTime.MinValue.
    /// </summary>
    private static DateTime emptyDate = new DateTime(1, 1, 1);

  }


  /// <summary>
  /// 양식 카테고리 정보
  /// </summary>
  public class UBDocumentCategoryData
  {
    public const int CATEGORY_TYPE_ROOT = -1, CATEGORY_TYPE_TREE_ROOT = -2, CATEGORY_TYPE_FAVORITE = 2;
    public string CategoryID;
    public string Name;
    public string Description;
    public List<UBDocumentTypeData> Types = new List<UBDocumentTypeData>();

    /// <summary>
    /// Returns Name, which is the text list controls display for the object.
    /// </summary>
    public override string ToString()
    {
      return (this.Name);
    }
  }

  /// <summary>
  /// 양식 Type 정보
  /// </summary>
  public class UBDocumentTypeData
  {
    public string DocumentTypeID;
    public string CategoryID;
    public string Name;
    public string Description;
    /// <summary>
    /// Documents grouped under this type; the list starts empty rather than null.
    /// </summary>
    public List<UBDocumentModelData> Documents = new List<UBDocumentModelData>();

    public override string ToString()
    {
        return (this.Name);
    }
  }

  /// <summary>
  /// 문서 키워드에 들어가는 내용
  /// </summary>
  public class UBDocumentKeywordsData
  {
    public string DocumentID;
    public string KeywordID;
    public string Keyword;
  }

  public class UBDocumentFavorites
  {
    public int Index;
    public string DocumentID;
  }
}
