/*
 * Lists symptoms read from the medical library with two columns, code (id 10) and name (id 20).
 * Assigning Model builds the columns from the stored "Symptom" column configuration, so it must
 * happen before any Load. Load queries the library with the search text, column and order, and
 * OnReadData turns each returned row into a FormSearchSymptomReportItem. Header clicks set the
 * order column and direction, and Sort reloads through Load.
 */
using System.Drawing;

using NorlaDor.Ysr.Model;
using NorlaDor.Control;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  public class FormSearchSymptomReport : UBCtrlDBReport
  {
    protected string _searchText;
    protected bool bLoaded = false;

    protected FormModel model { get; set; }
    public FormModel Model
    {
      get { return model; }
      set
      {
        this.model = value;
        InitColumns(model.Config.GetColumnConfig("Symptom"));
        AddConfigColumns(10, "코드", 80, true, UBReportColumnSortType.None);
        AddConfigColumns(20, "명칭", 640, true, UBReportColumnSortType.None);
        EndColumns(true);
      }
    }

    public FormSearchSymptomReport()
    {
      bLoaded = false;

      this.BorderColor = Color.FromArgb(180, 180, 180);
      this.ItemHeight = 34;
      this.ShowHeader = true;
      this.ShowSortControl = false;
      this.SearchableSort = false;
      this.ShowSortItem = false;
      this.ResizableHeader = true;              // can resize header
      this.sortHeader.EmptySearchString = "검색할 코드나 명칭 입력";

      header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);
      this.header.SortHeader = this.sortHeader;
    }

    /// <summary>
    /// Code and name headers set order to 0 or 1, flip the sort direction, reload through Sort and
    /// store the new direction in the column config.
    /// </summary>
    void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
    {
      switch (column.id)
      {
        case 10:
          this.sortHeader.sortIndex = 0;
          this.order = 0;
          this.sortHeader.ToggleMethod();
          Sort();
          header.UpdateConfigSortMethod();
          break;

        case 20:
          this.sortHeader.sortIndex = 1;
          this.order = 1;
          this.sortHeader.ToggleMethod();
          Sort();
          header.UpdateConfigSortMethod();
          break;
      }
    }

    protected override void RefreshLayout()
    {
      base.RefreshLayout();
    }

    public override void Open(UBCursor cursor)
    {
      this.Cursor = cursor;
      base.Open(cursor);
    }

    /// <summary>
    /// Reloads with the text typed into the report's own sort header, keeping the current search
    /// field.
    /// </summary>
    public override void Search()
    {
      Load(method, sortHeader.SearchText, false);
      if (Cursor != null)
      {
        Cursor.Wnd.Invalidate(false);
      }
    }

    /// <summary>
    /// Search field index passed by the last Load: 0 searches by code, 1 by name.
    /// </summary>
    protected int method { get; set; }
    // The column a header click chose to order by; until then the search field's own column.
    protected int order = -1;

    /// <summary>
    /// Clears the list and re-queries; with order still -1 the ordering follows the search field,
    /// so a name search (1) orders by SYMPTOM, while after a click on the code header order is 0
    /// and UCODE is used whatever the search field. DESC is added only when the header is
    /// descending.
    /// </summary>
    public void Load(int _method, string searchText, bool bSearching = false)
    {
      this.method = _method;
      _searchText = searchText;

      items.Clear();

      string orderColumn = "UCODE";
      // Column 0 orders by UCODE; any other value orders by SYMPTOM.
      switch (order < 0 ? method : order)
      {
        case 0: orderColumn = "UCODE"; break;
        default: orderColumn = "SYMPTOM"; break;
      }

      string orderMethod = "";
      if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending) orderMethod = "DESC";
      DBReader = Model.MedicalLib.QuerySymptom(searchText, orderColumn, orderMethod, _method);
      Read();

      this.RefreshLayout();

      // For an explicit search the list takes keyboard control and its first record is selected,
      // or nothing is selected when there are no results.
      if (bSearching)
      {
        if (this.Cursor != null)
        {
          this.Cursor.KeyControl = this;
        }
        SelectedItem = Records.Count > 0 ? Records[0] : null;
      }
    }

    /// <summary>
    /// Builds one item from the current row's UCODE and SYMPTOM fields.
    /// </summary>
    protected override bool OnReadData()
    {
      FormSearchSymptomReportItem item = new FormSearchSymptomReportItem();
      UBSymptomData symptom = new UBSymptomData();

      symptom.ucode = GetFieldValue("UCODE");
      symptom.symptom = GetFieldValue("SYMPTOM");

      item.Symptom = symptom;

      this.AddRecord(item);
      return (true);
    }

    /// <summary>
    /// Always reloads with the last search field and text, whatever bReload is.
    /// </summary>
    public override void Sort(bool bReload = true)
    {
      Load(method, _searchText, false);
    }
  }
}
