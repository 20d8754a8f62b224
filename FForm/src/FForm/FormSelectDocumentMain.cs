/*
 * A document-selection panel made of a category tree with tabs that switch between the user's own
 * documents and a library, a document list, a preview, a search box and action buttons. Child
 * controls report to Command using the cmdID values as their IDs. Picking a category rebuilds the
 * list, and picking a list row fills the preview and shows the Modify or Download button depending
 * on the tree mode. Select requests go to the parent as DO_SELECT_FORM. Model must be set before
 * Open; OpenWinControl adds the native search box to the window, and CloseUp removes it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

using System.Drawing;

namespace FForm
{
	public class FormSelectDocumentMain : UBControl
	{
		public FormModel Model { get; set; }

		protected FormDocList grdSelectForm = new FormDocList();
		protected FormDocPreview preview = new FormDocPreview();

		protected FormDocCategoryTree category = new FormDocCategoryTree();
		protected UBButton btnSelectForm = new UBButton();
		protected UBButton btnUpdateForm = new UBButton();
		protected UBButton btnModifyForm = new UBButton();
		protected UBButton btnDownload = new UBButton();
		protected UBCtrlTab tabCategory = new UBCtrlTab();

		protected UBToast toast = new UBToast();

		protected UBSearchTextBox search = new UBSearchTextBox();

		/// <summary>
		/// Command casts the incoming id back to this enum, so each child's ID must match one of
		/// these values; UpdateFormComplete and DownloadComplete have no control created here with
		/// that ID.
		/// </summary>
		protected enum cmdID
		{
			Category                = 100,
			Tab				    = 110,
			FormList			    = 120,
			Preview				    = 130,
			SelectForm			    = 140,
			ShowKeyword			    = 150,
			UpdateForm			    = 160,
			UpdateFormComplete  = 170,
			ModifyForm			    = 180,
			Download			    = 190,
			DownloadComplete    = 200
		};

		public FormSelectDocumentMain()
		{
			grdSelectForm.ID = (int)cmdID.FormList;
			grdSelectForm.ShowHeader = false;
			grdSelectForm.ItemHeight = 30.0f;
			grdSelectForm.ItemFontSize = 10.0f;
			grdSelectForm.AddColumn(0, "서식명", 200);
			grdSelectForm.EvenItem = true;

			category.ID = (int)cmdID.Category;
			tabCategory.ID = (int)cmdID.Tab;
			tabCategory.AddTab("내서식", 100);
			tabCategory.AddTab("서식 자료실", 100);

			AddControl(category);
			AddControl(grdSelectForm);
			AddControl(preview);
			AddControl(btnSelectForm);
			AddControl(btnUpdateForm);
			AddControl(btnModifyForm);
			AddControl(btnDownload);
            AddControl(tabCategory);

			btnSelectForm.Create((int)cmdID.SelectForm, 0, 0, 95, 30);
			btnSelectForm.Caption = "서식열기";

			btnUpdateForm.Create((int)cmdID.UpdateForm, 0, 0, 95, 30);
			btnUpdateForm.Caption = "모두업데이트";

			btnModifyForm.Create((int)cmdID.ModifyForm, 0, 0, 95, 30);
			btnModifyForm.Caption = "정보수정";
			btnModifyForm.Visible = false;

			btnDownload.Create((int)cmdID.Download, 0, 0, 95, 30);
			btnDownload.Caption = "다운로드";
			btnDownload.Visible = false;

			category.BackColor = Color.FromArgb(239, 242, 248);
			tabCategory.SelectTabColor = Color.FromArgb(239, 242, 248);
			category.ItemOverColor = Color.FromArgb(224, 227, 232);
			category.RoundLT = false;

			category.TabCtrl = tabCategory;

			// 서식 검색
			search.ImeMode = ImeMode.Hangul;
			search.EmptyString = "검색어 입력";

			search.GotFocus += Search_GotFocus;
			search.OnSearch += Search_OnSearch;
		}

		void Search_OnSearch(object sender)
		{
			grdSelectForm.Search();
		}

		void Search_GotFocus(object sender, EventArgs e)
		{
			// The cursor's key control is cleared whenever the search box gains focus; TextChanged
			// and OpenWinControl do the same.
			if (Cursor != null)
				Cursor.KeyControl = null;
		}

		/// <summary>
		/// Enter runs the same list search as the box's OnSearch event; this handler is attached in
		/// Open, not in the constructor.
		/// </summary>
		void Search_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				grdSelectForm.Search();
			}
		}
		public void DetermineState()
        {
			grdSelectForm.DetermineState();
        }
		/// <summary>
		/// Null when no list row is selected; otherwise the selected row is cast to
		/// IFormDocumentItem, so every list row must implement it.
		/// </summary>
		public UBDocumentModelData SelectedDocument
		{
			get
			{
				if (grdSelectForm.SelectedItem != null)
					return ((IFormDocumentItem)grdSelectForm.SelectedItem).DocumentData;
				return null;
			}
		}

		/// <summary>
		/// Returns an empty string rather than null when nothing is selected.
		/// </summary>
		public String Title
		{
			get
			{
				if (grdSelectForm.SelectedItem != null)
					return ((IFormDocumentItem)grdSelectForm.SelectedItem).Title;
				return "";
			}
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			// This control's own position is added to the offsets before the children draw, so
			// child bounds are relative to this panel.
			left += rcBounds.X;
			top += rcBounds.Y;

			for (int i = 0; i < Childs.Count; i++)
				Childs[i].Render(g, left, top, cursor);

			var font = new Font("맑은 고딕", 11.0f, FontStyle.Bold);
			SolidBrush fontBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
			var format = new StringFormat();

			format.LineAlignment = StringAlignment.Center;

			// Each heading is placed 33 units above its panel (3 margin plus 30) and is 25 high;
			// with the list top at 45, the heading runs from 12 to 37.
			RectangleF backRc = grdSelectForm.Bounds;
			backRc.X -= 3;
			backRc.Y -= (3 + 30);
			backRc.Height = 25;
			backRc = ConvertToScreen(backRc, left, top, cursor.ZoomFactor);

			// The heading shows the tree's current document type text in brackets before the fixed
			// list label.
			String title = "[" + category.DocumentTypeString + "] 서식목록";

			g.DrawString(title, font, fontBrush, backRc, format);

			RectangleF backRc2 = preview.Bounds;
			backRc2.X -= 3;
			backRc2.Y -= (3 + 30);
			backRc2.Height = 25;
			backRc2 = ConvertToScreen(backRc2, left, top, cursor.ZoomFactor);

			g.DrawString("미리보기", font, fontBrush, backRc2, format);
		}

		protected override void RefreshLayout()
		{
			// The width splits 20/40/40; for example, 1000 gives a 200 tree column, a 400 list and
			// a 400 preview, each inset 9 from its left edge, with the preview also kept 9 from
			// the right.
			float width1 = this.width * 0.2f;
			float width2 = this.width * 0.4f;
			float width3 = this.width * 0.4f;

			float yTop = 7.0f;

			// The panels are 95 units shorter than the control, which leaves room for the tab
			// strip above and the button row below.
			float height2 = this.height - 95;
			
			tabCategory.SetBounds(9, yTop, width1-9, 38.0f);

			category.SetBounds(9, yTop + 38.0f, width1-9, height2);
			grdSelectForm.SetBounds(width1 + 9, yTop + 38.0f, width2-9, height2);
			preview.SetBounds(width1 + width2 + 9, yTop + 38.0f, width3-18, height2);

			// The search box is right-aligned over the list at 40% of its width; DlgMode raises it
			// by 6 units (yTop plus 29 instead of plus 35).
			float width4 = grdSelectForm.Bounds.Width * 0.4f;
			if(DlgMode)
			{
				search.SetBounds((int)(grdSelectForm.Bounds.Right - width4), (int)yTop+29, (int)width4, 30);
			}
			else
			{
				search.SetBounds((int)(grdSelectForm.Bounds.Right - width4), (int)yTop + 35, (int)width4, 30);
			}

			// yTop becomes 7 plus height2 plus 46, which puts the buttons 8 units below the
			// panels' bottom at 45 plus height2.
			yTop += height2 + 46.0f;

			btnUpdateForm.SetBounds(grdSelectForm.Bounds.X, yTop, 101, 30);

			btnSelectForm.SetBounds(grdSelectForm.Bounds.Right - 157, yTop, 72, 30);
			btnModifyForm.SetBounds(grdSelectForm.Bounds.Right - 77, yTop, 77, 30);
			// Modify and Download share the same rectangle at the list's right edge, with Select
			// just to their left.
			btnDownload.SetBounds(grdSelectForm.Bounds.Right - 77, yTop, 77, 30);
			// The Update button shows only while the list reports pending updates, and this is
			// checked again on every layout pass.
			btnUpdateForm.Visible = grdSelectForm.HasUpdate;
		}
		public bool DlgMode
        {
			set;get;
        }
		/// <summary>
		/// Requires Model to be set. The tree and the list both get Model.Doc, and the list is
		/// first built with empty category and type codes.
		/// </summary>
		public override void Open(UBCursor cursor)
		{
			grdSelectForm.Doc = Model.Doc;
			category.Model = Model;
			category.DocumentModel = Model.Doc;
			category.Open(cursor);

			grdSelectForm.Model = Model;
			grdSelectForm.ShowKeyword = false;
			grdSelectForm.ConstructList("", "");
			grdSelectForm.Open(cursor);

			btnDownload.Visible = false;
			btnModifyForm.Visible = false;

			this.Cursor = cursor;
			
			FormTheme.ApplyActiveColorSet(btnSelectForm, Cursor);

			search.KeyDown += Search_KeyDown;

			search.TextBox.TextChanged += TextBox_TextChanged;

			search.Text = "";

			FormTheme.ApplyActiveColorSet(btnSelectForm, Cursor);

			RefreshLayout();
		}
		/// <summary>
		/// Stores the cursor, clears the search text and reruns the category command, which
		/// rebuilds the list from the current tree selection without reopening the tree.
		/// </summary>
		public void Reopen(UBCursor cursor)
        {
			this.Cursor = cursor;
			search.Text = "";
			Command((int)cmdID.Category, 0, cursor);
		}
		void TextBox_TextChanged(object sender, EventArgs e)
		{
			Cursor.KeyControl = null;
		}

		/// <summary>
		/// Adds the native search box to the window, focuses it, then clears the cursor's key
		/// control.
		/// </summary>
		public override void OpenWinControl(UBCursor cursor)
		{
			Cursor = cursor;
			search.Text = "";
			grdSelectForm.Model = Model;
			grdSelectForm.Open(cursor);

			this.AddWinControl(search);

			search.Focus();
			cursor.KeyControl = null;
		}

		public override void Command(int id, int cmd, UBCursor cursor)
		{
			cmdID controlID = (cmdID)id;
			switch (controlID)
			{
				// 카테고리
				case cmdID.Category:
					if (cmd == UBControl.CMD0)
					{
						// The search text is copied into the list before the rebuild, so the new
						// list uses the current search text.
						grdSelectForm.SearchText = search.Text;
						if (category.SelectedItem == null) return;

						((IFormDocItem)category.SelectedItem).Select();
						// The item kind picks the list source: own-document categories, favorites,
						// the library's new or update lists, or library categories. Tree-root rows
						// leave the list unchanged.
						int itemType = ((IFormDocItem)category.SelectedItem).GetDocItemType();

						if (itemType == FormConst.DOC_ITEM_CATEGORY)
						{
							switch (((FormDocCategoryItem)category.SelectedItem).CategoryType)
							{
								case UBDocumentCategoryData.CATEGORY_TYPE_ROOT:    /* 최상위는 실행하지 않도록 */    break;
								case UBDocumentCategoryData.CATEGORY_TYPE_TREE_ROOT:    /* 비어있는 오른쪽은 실행하지 않도록 */    break;
								case UBDocumentCategoryData.CATEGORY_TYPE_FAVORITE:        /* 즐겨찾기폴더 */    grdSelectForm.ConstructFavoriteList(); break;
								default:
									grdSelectForm.ConstructList(category.SelectedCategoryID, category.SelectedTypeID);
									break;
							}
						}
						else if (itemType == FormConst.DOC_ITEM_CATEGORY_GROUP)
						{
							grdSelectForm.ConstructList(category.SelectedCategoryID, category.SelectedTypeID);
						}
						else if (itemType == FormConst.DOC_ITEM_LIB_CATEGORY)
						{
							switch (((FormLibCategoryItem)category.SelectedItem).CategoryType)
							{
								case FormLibCategoryItem.CATEGORY_NEW:
									grdSelectForm.ConstructNewLibList();
									break;
								case FormLibCategoryItem.CATEGORY_UPDATE:
									grdSelectForm.ConstructUpdateLibList();
									break;
								default:
									grdSelectForm.ConstructLibList(category.SelectedCategoryID, category.SelectedTypeID);
									break;
							}
						}
						else if (itemType == FormConst.DOC_ITEM_LIB_CATEGORY_GROUP)
						{
							grdSelectForm.ConstructLibList(category.SelectedCategoryID, category.SelectedTypeID);
						}

						RefreshLayout();
						// After the rebuild, the preview is cleared when a row is still selected
						// and it differs from the previewed document.
						var doc = ((IFormDocumentItem)grdSelectForm.SelectedItem);
						if ((doc != null) && (cmd != UBControl.CMD1) && (doc.DocumentID != preview.DocumentID))
							preview.Document = null;

						btnModifyForm.Visible = false;
						btnDownload.Visible = false;
						Cursor.Wnd.Invalidate(false);

						// If no row is selected after the rebuild, the preview is emptied;
						// otherwise the switch exits here.
						if (grdSelectForm.SelectedItem != null)
							break;
						
						preview.Document = null;
					}
					else if (cmd == UBControl.CMD_PREV)
                    {
						// CMD_PREV moves the tree selection back one item and reruns the CMD0 path
						// for it.
						category.SelectPrevItem();
						Command((int)cmdID.Category, UBControl.CMD0, cursor);
					}

					break;

				// 내서식 / 서식자료실 탭
				case cmdID.Tab:
					// Tab 0 shows own documents and tab 1 shows the library. Each swaps the tree's
					// two background shades, reloads the tree, reruns the category command and
					// clears the preview, but only tab 0 restores the Select button and makes it
					// the cursor's main button.
					switch (tabCategory.SelectedIndex)
					{
						case 0:
							category.BackColor = Color.FromArgb(239, 242, 248);
							tabCategory.SelectTabColor = Color.FromArgb(239, 242, 248);
							category.ItemOverColor = Color.FromArgb(224, 227, 232);
							category.OpenMyDoc(Cursor);
							Command((int)cmdID.Category, UBControl.CMD0, Cursor);
							btnDownload.Visible = false;
							btnSelectForm.Visible = true;
							Cursor.ButtonMainControl = btnSelectForm;
							break;

						case 1:
							category.BackColor = Color.FromArgb(224, 227, 232);
							tabCategory.SelectTabColor = Color.FromArgb(224, 227, 232);
							category.ItemOverColor = Color.FromArgb(239, 242, 248);
							category.OpenLibrary(Cursor);
							Command((int)cmdID.Category, UBControl.CMD0, Cursor);
							btnModifyForm.Visible = false;

							break;
					}
					preview.Document = null;
					break;

				// 서식 리스트
				case cmdID.FormList:
					if (cmd == UBControl.CMD0)
					{
						// In own-document mode a picked row is previewed and enables Modify. In
						// library mode a multi-selection hides Select and offers Download when any
						// selected document is downloadable, while a single row is previewed and
						// offers Download unless it is already downloaded.
						switch (category.Mode)
						{
							case FormDocCategoryTree.CategoryMode.MyDocument:
								FormDocItem doc = (FormDocItem)grdSelectForm.SelectedItem;
								preview.DocumentModel = Model.Doc;
								preview.Document = (doc != null) ? doc.Document : null;
								Cursor.NeedInvalidate = true;
								if (doc != null)
									btnModifyForm.Visible = true;
								else
									btnModifyForm.Visible = false;

								btnDownload.Visible = false;
								break;

							case FormDocCategoryTree.CategoryMode.Library:
								{
									if(grdSelectForm.HasMultiSelect)
									{
										btnSelectForm.Visible = false;
										if (grdSelectForm.DownableDocCount > 0)
										{
											btnDownload.Visible = true;
											Cursor.ButtonMainControl = btnDownload;
										}
										else
											btnDownload.Visible = false;

										preview.LibDocument = null;
									}
									else
									{ 
										FormLibItem libDoc = (FormLibItem)grdSelectForm.SelectedItem;
										preview.DocumentModel = Model.Doc;
										preview.LibDocument = libDoc.Document;
										Cursor.NeedInvalidate = true;
										btnSelectForm.Visible = true;
										btnModifyForm.Visible = false;
										if (!libDoc.Document.IsDown)
										{
											btnDownload.Visible = true;
											Cursor.ButtonMainControl = btnDownload;
										}
										else
											btnDownload.Visible = false;
									}
								}
								break;
						}
					}
					else if (cmd == UBControl.CMD1)
					{
						// 더블클릭해서 선택시 바로 선택할 때
						if (grdSelectForm.SelectedItem != null)
						if (Parent != null)
								Parent.Command(UBFForm.DO_SELECT_FORM, 0, Cursor);
					}
					else if(cmd==UBControl.CMD_PREV)
                    {
						btnModifyForm.Visible = false;
						preview.Document = null;
					}

					break;

				// 서식 선택
				case cmdID.SelectForm:
					{
                        if (cmd == UBControl.CMD0)
                        {
                            if (grdSelectForm.SelectedItem != null)
                            {
                                // A library row must pass CheckDownload before the selection is
                                // forwarded, and a failed check does nothing more here. With no
                                // row selected, a message box says so.
                                if ((category.Mode == FormDocCategoryTree.CategoryMode.Library) && !((FormLibItem)grdSelectForm.SelectedItem).CheckDownload())
                                {
                                }
                                else
                                {
                                    if (Parent != null)
                                        Parent.Command(UBFForm.DO_SELECT_FORM, 0, Cursor);
                                }
                            }
                            else
                            {
                                UBMsgBox.Show("선택한 서식이 없습니다.", "확인", MessageBoxButtons.OK, null,
                                         StringAlignment.Center);
                            }
                        }
					}
					break;

				// 서식업데이트
				case cmdID.UpdateForm:
					grdSelectForm.UpdateAll(Cursor);
					break;

				// 서식업데이트완료
				case cmdID.UpdateFormComplete:
					toast.ShowToastMessage("서식 업데이트를 완료했습니다.", Cursor.Wnd);
					break;

				// 서식속성변경
				case cmdID.ModifyForm:
					{
						// Opens the category-change dialog modally for the selected document, then
						// reruns the category command so the list is rebuilt afterward.
						if (grdSelectForm.SelectDocument == null) return;

						ChangeDocumentCategoryDlg form = new ChangeDocumentCategoryDlg();
						form.Model = Model;
						form.Document = grdSelectForm.SelectDocument;
						form.Init();
						form.ShowDialog();
						Command((int)cmdID.Category, UBControl.CMD0, Cursor);
					}
					break;

				// 다운로드
				case cmdID.Download:

					// A multi-selection with downloadable items downloads them all; otherwise only
					// the single selected library row is handled.
					if (grdSelectForm.HasMultiSelect && grdSelectForm.DownableDocCount > 0)
					{
						grdSelectForm.DownloadAll(cursor);
					}
					else
					if (grdSelectForm.SelectedItem != null)
					{
						// If IsDown is true the update call is skipped; otherwise the completion
						// message appears only when UpdateDocumentFromLib returns a non-empty
						// string.
						if (!(((FormLibItem)grdSelectForm.SelectedItem).Document.IsDown || String.IsNullOrEmpty(Model.Doc.UpdateDocumentFromLib(((FormLibItem)grdSelectForm.SelectedItem).Document.DocumentLibID, null))))
						{
							using (var msg = new UBMsgBox())
							{
								msg.Meassage = "다운로드가 완료되었습니다.\n내서식에서 확인할 수 있습니다.";
								msg.Caption = "확인";
								msg.AddExtButton(1, "내서식보기", 0);
								msg.AddExtButton(2, "닫기", 0);

								// Any result other than OK ends here; OK switches to tab 0 and
								// reruns the tab command to show own documents.
								if (msg.Show() != DialogResult.OK)
									break;

								tabCategory.SelectedIndex = 0;
								Command((int)cmdID.Tab, UBControl.CMD0, Cursor);
							}
						}
					}

					break;

				// 다운로드완료
				case cmdID.DownloadComplete:
					toast.ShowToastMessage("서식 다운로드를 완료했습니다.", Cursor.Wnd);
					btnDownload.Visible = false;
					break;
			}
		}

		//----------------------------------------------------------------------------------------------
		public void DoSelectForm(UBCursor cursor)
		{
			// Forwards DO_SELECT_FORM the same way as the double-click path, for callers outside
			// Command.
			if (grdSelectForm.SelectedItem != null)
				if (Parent != null)
					Parent.Command(UBFForm.DO_SELECT_FORM, 0, cursor);
		}

        /// <summary>
        /// Releases the list and removes the native search box that OpenWinControl added to the
        /// window's controls.
        /// </summary>
        public override void CloseUp(UBCursor cursor)
        {
			grdSelectForm.CloseUp(cursor);
			cursor.Wnd.Controls.Remove(search);
        }

		public void Focus()
		{
			grdSelectForm.Focus();
		}

		public int Mode
        {
			// Mode is stored on the list control, not in this panel.
			set { grdSelectForm.Mode = value; }
			get { return grdSelectForm.Mode; }
        }

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// Any visibility change also hides Download and Modify, so they return only after
				// a new list pick.
				base.Visible = value;

				btnDownload.Visible = false;
				btnModifyForm.Visible = false;
			}
		}
	}
}
