/*
 * A single-column report listing categories in two modes: my documents (`OpenMyDoc`, which `Open`
 * also calls) and the library (`OpenLibrary`). Each open clears all rows and builds a flat list
 * where every category row is followed by its type rows. Those type rows start hidden and are also
 * held in the category row's `ChildDocs`. `OnSelected` stores the chosen index per mode, and the
 * next open of that mode reselects it, clamped to the last row. `prevItem` keeps the last non-null
 * selection so `Command` and `SelectPrevItem` can restore it. The selected row's codes and label
 * are read by casting it to `IFormDocItem`.
 */
using System;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;
using System.Drawing;

namespace FForm
{
    public class FormDocCategoryTree : UBCtrlReport
    {
        /// <summary>
        /// Last non-null selection; written by `OpenMyDoc`, `OnSelected` and `Command`, and read
        /// back by `Command` and `SelectPrevItem`.
        /// </summary>
        protected UBCtrlReportItem prevItem;

        public FormDocCategoryTree()
            : base()
        {
            // No header, one column with id 0 and width 200, and 32 px rows. `MyDocSelectIndex`
            // starts at 1, so the first my-documents open selects the second row, the type-0 fixed
            // row.
            ShowHeader = false;
            AddColumn(0, "분류", 200);
            ItemHeight = 32;
            ItemFontSize = 10;
            MyDocSelectIndex = 1;
            LibSelectIndex = 0;
        }
        public UBDocumentModel DocumentModel { get; set; }

        public string SelectedCategoryID
        {
            get
            {
                if (SelectedItem != null)
                {
                    // The selected row must implement `IFormDocItem` or this cast throws; the same
                    // holds for the two properties below.
                    return ((IFormDocItem)SelectedItem).GetCategoryCode();
                }
                return "";
            }
        }
        public string SelectedTypeID
        {
            get
            {
                if (SelectedItem != null)
                {
                    return ((IFormDocItem)SelectedItem).GetDocTypeCode();
                }
                return "";
            }
        }
        public string DocumentTypeString
        {
            get
            {
                if (SelectedItem != null)
                {
                    return ((IFormDocItem)SelectedItem).GetCategory();
                }
                return "";
            }
        }

        public FormModel Model{get;set;}
        public UBCtrlReportItem CategoryItem{get;set;}

        /// <summary>
        /// Decides which stored index `OnSelected` writes to.
        /// </summary>
        public enum CategoryMode{
            MyDocument,
            Library
        }
        public override void Open(UBCursor cursor)
        {
            OpenMyDoc(cursor);
        }
        public void OpenMyDoc(UBCursor cursor)
        {
            // Needs `DocumentModel` set. Row order is the type-2 fixed row, the type-0 fixed row
            // (its `CategoryType` is left at the default 0), then each category followed by its
            // types.
            Mode = CategoryMode.MyDocument;
            this.items.Clear();
                FormDocCategoryItem itemRecent = new FormDocCategoryItem();
                itemRecent.CategoryType = 2;
                AddRecord(itemRecent);

                FormDocCategoryItem itemUpdate = new FormDocCategoryItem();
                AddRecord(itemUpdate);

                for (int i = 0; i < DocumentModel.Documents.Category.Count; i++)
                {
                    UBDocumentCategoryData cat = DocumentModel.Documents.Category[i];
                    FormDocCategoryItem itemCategory = new FormDocCategoryItem();
                    itemCategory.Category = cat;
                    itemCategory.Expanded = false;
                    // The category row's `Parent` is set to this tree.
                    itemCategory.Parent = this;
                    AddRecord(itemCategory);

                    for (int j = 0; j < cat.Types.Count; j++)
                    {
                        UBDocumentTypeData type = cat.Types[j];
                        FormDocTypeItem itemType = new FormDocTypeItem();
                        itemType.CategoryName = cat.Name;
                        itemType.Type = type;
                        itemType.Visible = false;
                        itemType.Parent = this;
                        // Adding the type to `ChildDocs` is what makes the category row draw its
                        // arrow; the type row is also added as a record of its own, hidden until
                        // expanded.
                        itemCategory.ChildDocs.Add(itemType);
                        AddRecord(itemType);
                    }
                }

                if (items.Count != 0)
                {
                    // Clamps the stored index: with 4 rows and a stored index of 6 the last row
                    // (index 3) is selected. `prevItem` is set to the same row so `Command` can
                    // fall back to it.
                    prevItem = SelectedItem = this.items[MyDocSelectIndex>= items.Count? this.items.Count-1:MyDocSelectIndex];
                }
                this.RefreshLayout();
                // Called after the rows are built here, whereas `OpenLibrary` calls it before
                // reading `DocumentModel.Lib`.
                DocumentModel.ConstructLibrary(false);
        }


        protected int GetUpdateMyDocCount()
        {
            // Counts non-null entries of `DocumentModel.Documents.documents` whose `IsUpdatable`
            // is set; null entries are skipped.
            int nRet = 0;
            for (int i = 0; i < DocumentModel.Documents.documents.Count; i++)
            {
                UBDocumentModelData data = DocumentModel.Documents.documents[i];
                if (data != null && data.IsUpdatable)
                {
                    nRet++;
                }
            }

            return nRet;
        }
        protected int GetUpdateLibCount()
        {
            // Same count over the library's documents; `OpenLibrary` uses a result above 0 to add
            // the update row.
            int nRet = 0;
            for (int i = 0; i < DocumentModel.Lib.Documents.Count; i++)
            {
                UBDocumentLibData lib = DocumentModel.Lib.Documents[i];
                if (lib != null && lib.IsUpdatable)
                {
                    nRet++;
                }
            }

            return nRet;
        }
        protected int GetNewLibCount()
        {
            // An unset `DateTime` has year 1, so no inquiry date means no new documents are
            // counted.
            if (Model.Config.InquiryDateTime.Year == 1) return 0;              
            int nRet = 0;
            for (int i = 0; i < DocumentModel.Lib.Documents.Count; i++)
            {
                UBDocumentLibData lib = DocumentModel.Lib.Documents[i];
                // A library document counts as new when it was created on or after the inquiry
                // date and is neither downloaded nor updatable.
                if (lib != null && lib.CreatedDateTime>=
                    Model.Config.InquiryDateTime && !lib.IsDown && !lib.IsUpdatable)
                {
                    nRet++;
                }
            }

            return nRet;
        }
        public void OpenLibrary(UBCursor cursor)
        {
            // Row order is a general row, then an optional new row and an optional update row,
            // then each library category followed by its hidden type rows. Unlike `OpenMyDoc`, it
            // does not set `prevItem`.
            Mode = CategoryMode.Library;

            this.items.Clear();
            DocumentModel.ConstructLibrary(false);
            FormLibCategoryItem itemCategory = new FormLibCategoryItem();
            AddRecord(itemCategory);

            // The new and update rows are there while the library has such forms; the new row also
            // while the inquiry date is unset, as only its list sets the date.
            if (GetNewLibCount() > 0 || Model.Config.InquiryDateTime.Year == 1)
            {
                FormLibCategoryItem itemNew = new FormLibCategoryItem();
                // The new row's kind is set through the `FormLibCategoryItem.CATEGORY_NEW`
                // constant rather than a literal number.
                itemNew.CategoryType = FormLibCategoryItem.CATEGORY_NEW;
                AddRecord(itemNew);
            }
            if (GetUpdateLibCount() > 0)
            {
                FormLibCategoryItem itemUpdate = new FormLibCategoryItem();
                itemUpdate.CategoryType = FormLibCategoryItem.CATEGORY_UPDATE;
                AddRecord(itemUpdate);
            }

            for (int i = 0; i < DocumentModel.Lib.Categories.Count; i++)
            {
                DocumentCategoryCodes cat = DocumentModel.Lib.Categories[i];
                FormLibCategoryItem category = new FormLibCategoryItem();
                category.Category = cat;
                category.Expanded = false;
                category.Parent = this;
                AddRecord(category);

                for (int j = 0; j < cat.DocumentTypeCodes.Count; j++)
                {
                    DocumentTypeCodes type = cat.DocumentTypeCodes[j];
                    FormLibTypeItem itemType = new FormLibTypeItem();
                    itemType.CategoryName = cat.Name;
                    itemType.Type = type;
                    itemType.Visible = false;
                    itemType.Parent = this;
                    category.ChildDocs.Add(itemType);
                    AddRecord(itemType);
                }
            }
            if (items.Count != 0)
            {
                // Same clamping as in `OpenMyDoc`, using `LibSelectIndex`.
                this.SelectedItem = this.items[LibSelectIndex>= items.Count? this.items.Count-1:LibSelectIndex];
            }
            this.RefreshLayout();
        }

        public CategoryMode Mode { get; set; }

        protected int MyDocSelectIndex
        {
            get;set;
        }
        protected int LibSelectIndex
        {
            get;set;
        }
        protected override void OnSelected(UBCtrlReportItem item, int index, UBCursor cursor)
        {
            // Keeping one index per mode means switching to the library and back reselects the
            // my-documents row the user had chosen.
            if (Mode == CategoryMode.MyDocument)
                MyDocSelectIndex = index;
            else
                LibSelectIndex = index;

            // A null selection is not recorded, so `prevItem` keeps the last real row.
            if (this.SelectedItem != null) prevItem = this.SelectedItem;
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            // Nothing happens without a parent. A cleared selection is first restored from
            // `prevItem`, and the layout is refreshed. The command is then passed up under this
            // control's own `ID`, not the incoming `id`. Afterwards the selection is recorded
            // again in case the parent changed it.
            if (this.Parent != null)
            {
                if (SelectedItem == null)
                {
                    this.SelectedItem = prevItem;
                }
                this.RefreshLayout();
                Parent.Command(ID, cmd, cursor);
                if (this.SelectedItem != null) this.prevItem = this.SelectedItem;
            }
        }

        public void SelectPrevItem()
        {
            // May set the selection to null if no row has been recorded yet.
            this.SelectedItem = prevItem;
        }

        public UBCtrlTab TabCtrl
        {
            get;set;
        }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // After the rows are drawn, this draws a line in the background colour near the bottom
            // edge of the attached tab control's selected tab.
            base._Render(g, left, top, cursor);
            if (TabCtrl != null)
            {
                if (TabCtrl.SelectedIndex != -1)
                {
                    Pen pen = new Pen(BackColor);

                    RectangleF rc = ConvertToScreen(TabCtrl.GetSelectBounds, left + this.x, top + this.y, cursor.ZoomFactor);
                    // The converted tab bounds are shifted 3 left and 6 up, widened by 3, and cut
                    // to a 4 px band. For example, bounds of (100, 50, 80, 30) give X 97, Y 44 and
                    // width 83, so the line runs at y 48 from x 98 to x 179.
                    rc.X -= 3;
                    rc.Y -= 6;
                    rc.Width += 3;
                    rc.Height = 4;

                    g.DrawLine(pen, rc.X + 1, rc.Bottom, rc.Right - 1, rc.Bottom);
                }
            }
        }
    }
}
