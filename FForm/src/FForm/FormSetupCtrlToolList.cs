/*
 * A scrollable list of tool buttons, drawn as 40-pixel rows with icon, caption and tooltip, whose
 * rows can be selected, dragged to reorder, or dropped in from another control through
 * cursor.DragModules. Open fills the list from the model's toolbar config or the library defaults.
 * The mouse handlers share the scroll offset topPos, kept equal to minus scrollBar.Pos, and the
 * row indices downIndex, overIndex and dragIndex. A press starts a drag carrying the pressed item,
 * movement tracks the drop row and auto-scrolls, and the release rebuilds menues in the new order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;


namespace FForm
{
	//--------------------------
	public class FormSetupCtrlToolList : UBControl
	{
		public FormModel Model { get; set; }

		/// <summary>
		/// Vertical offset of the rows, zero or negative; with scrollBar.Pos 80 it is -80, so row 2
		/// is drawn at 2*40 - 80 = 0 below the top.
		/// </summary>
		protected float topPos = 0;

		protected UBScrollBar scrollBar = new UBScrollBar();
		/// <summary>
		/// Row indices under the pointer, pressed, and chosen as drop target; -1 means none.
		/// </summary>
		protected int overIndex = -1;
		protected int downIndex = -1;
		protected int dragIndex = -1;
		private bool pressedIndex = false;

		protected List<UBToolButton> menues = new List<UBToolButton>();

		//---------------------
		public FormSetupCtrlToolList()
		{

		}

		//---------------------
		public List<UBToolButton> Menues
		{
			get { return menues; }
		}

		//---------------------
		protected override void RefreshLayout()
		{
			// The bar sits in the rightmost 12 pixels with a 10-pixel inset top and bottom; the
			// range is 40 per row, so 5 rows give 0..200.
			scrollBar.SetBounds(rcBounds.Width - 12, 10, 12, rcBounds.Height - 20);
			scrollBar.SetRange(0, menues.Count * 40);

			// A positive offset is forced to 0, then written through scrollBar.Pos and read back
			// so the bar's own limits also clamp topPos.
			topPos = -scrollBar.Pos;
			if (topPos > 0) topPos = 0;
			scrollBar.Pos = -topPos;
			topPos = -scrollBar.Pos;
		}

		//---------------------
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			Pen borderPen = new Pen(Color.FromArgb(204, 209, 217));
			Pen lightPen = new Pen(Color.FromArgb(224, 227, 232), 1.5f);
			SolidBrush bkgBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
			
			Region org_clip = g.Clip;

			// rcBounds moved by the caller's left/top into drawing coordinates.
			RectangleF rect = rcBounds;
			rect.X += left;
			rect.Y += top;

			GraphicsPath path = GetRoundRect(rect, 6);
			g.FillPath(bkgBrush, path);		

			// Clip so rows scrolled partly out of view do not paint past the panel.
			g.SetClip(rect);

			Font ft = new Font("맑은 고딕", 10f, FontStyle.Bold);
			Font ft2 = new Font("맑은 고딕", 8f);

			SolidBrush sb = new SolidBrush(Color.FromArgb(34, 34, 34));

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;
			sf.FormatFlags = StringFormatFlags.NoWrap;

			StringFormat sf2 = new StringFormat();
			sf2.LineAlignment = StringAlignment.Center;
			sf2.Alignment = StringAlignment.Far;
			sf2.Trimming = StringTrimming.EllipsisCharacter;
			sf2.FormatFlags = StringFormatFlags.NoWrap;

			float feeIconWidth = rcBounds.Width - 16;

			for (int i = 0; i < menues.Count; i++)
			{
				var item = menues[i];
				// A row without an image is not drawn but still takes its 40-pixel slot, since
				// position comes from i.
				if (item.toolImage != null)
				{
					RectangleF rt = rect;
					rt.X += 12;
					// Row i starts i*40 + topPos below the top; for i=3 and topPos=-50 that is 70.
					rt.Y += i * 40 + topPos;
					rt.Width = feeIconWidth - 16;
					rt.Height = 40;

					RectangleF rt1 = rt;
					rt1.X = rt.X + 10;
					// Centres the icon in the 40-pixel row, e.g. a 16-pixel image is placed 12
					// below the row top.
					rt1.Y = rt.Y + (rt.Height / 2) - item.toolImage.Height / 2;
					rt1.Width = item.toolImage.Width;
					rt1.Height = item.toolImage.Height;

					// The row is drawn only while its icon overlaps the visible area, so a row
					// whose icon is scrolled out is skipped even if its text would show.
					if (!RectangleF.Intersect(rt1, rect).IsEmpty)
					{
						float yy = rect.Y + i * 40 + topPos;
						g.DrawLine(lightPen, rcBounds.X, yy, rcBounds.Right, yy);

						RectangleF rt2 = rt1;
						rt2.Width += feeIconWidth - rt1.Width;

						RectangleF rt6 = rt;
						rt6.Width += 8;
						var path2 = UBControl.GetRoundRect(rt6, 4);
						rt6.Inflate(-1, -1);
						var path3 = UBControl.GetRoundRect(rt6, 4);

						// Pressed, hovered and selected rows share one fill colour; the selected
						// fill is applied on top of either of the others.
						if (cursor.DownControl == this && i == downIndex)
						{
							SolidBrush b = new SolidBrush(Color.FromArgb(239, 242, 248));
							g.FillPath(b, path2);
							b.Dispose();
						}
						else if (cursor.OverControl == this && i == overIndex)
						{
							SolidBrush b = new SolidBrush(Color.FromArgb(239, 242, 248));
							g.FillPath(b, path2);
							b.Dispose();
						}
						if (item.Selected)
						{
							SolidBrush b = new SolidBrush(Color.FromArgb(239, 242, 248));
							g.FillPath(b, path2);
							b.Dispose();
						}

						g.DrawImage(item.toolImage, (int)rt1.X, (int)rt1.Y, (int)rt1.Width, (int)rt1.Height);

						RectangleF rt3 = rt;
						// Text starts 10 pixels right of the icon; the bold caption is
						// left-aligned and the tooltip right-aligned in the same rectangle.
						rt3.X = rt1.Right + 10;
						rt3.Width = rt.Width - rt1.Width - 14;

						g.DrawString(item.caption, ft, sb, rt3, sf);
						g.DrawString(item.tooltip, ft2, sb, rt3, sf2);

						path2.Dispose();
						path3.Dispose();
					}
				}
			}
			// Clip restored first so the drag frame and border are drawn in full.
			g.Clip = org_clip;
			if (cursor.DragModules.Count > 0 && dragIndex > 0 && cursor.DragControl != this)
			{
				Pen p = new Pen(Color.FromArgb(220, 220, 220));
				g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
				p.Dispose();
			}


			g.DrawPath(borderPen, path);
			// Passes this control's x/y offset; the mouse handlers subtract the same x/y before
			// forwarding to the bar.
			scrollBar.Render(g, left + x, top + y, cursor);

			borderPen.Dispose();
			lightPen.Dispose();
			bkgBrush.Dispose();

			path.Dispose();
			ft.Dispose();
			ft2.Dispose();
			sb.Dispose();

			sf.Dispose();
			sf2.Dispose();
		}

		//---------------------
		public override void Open(UBCursor cursor)
		{
			menues.Clear();

			// With no configured toolbars the full library set is shown; otherwise each configured
			// entry is looked up in order.
			if (Model.Config.ToolBars.Count == 0)
			{
				for (int i = 0; i < FormToolMenuLib.Libs.Length; i++)
				{
					menues.Add(FormToolMenuLib.Libs[i]);
				}
			}
			else
			{
				for (int i = 0; i < Model.Config.ToolBars.Count; i++)
				{
					menues.Add(FormToolMenuLib.GetButton(Model.Config.ToolBars[i]));
				}
			}
			// Only the range is updated here; RefreshLayout re-clamps the offset.
			scrollBar.SetRange(0, menues.Count * 40);

		}

		//---------------------
		public void Reset()
		{
			menues.Clear();

			for (int i = 0; i < FormToolMenuLib.Libs.Length; i++)
			{
				menues.Add(FormToolMenuLib.Libs[i]);
			}
			
			scrollBar.SetRange(0, menues.Count * 40);
		}

		//---------------------
		protected override bool _LButtonDown(float px, float py, UBCursor cursor)
		{
			// The scrollbar gets the press first and consumes it when it returns true.
			if (scrollBar.LButtonDown(px - x, py - y, cursor)) return true;

			if (Contains(px, py))
			{
				downIndex = -1;

				RectangleF rc = rcBounds;

				if (rc.Contains(px, py))
				{
					cursor.DownControl = this;

					// Row index from the pointer: with py = rc.Y + 95 and topPos = -40, (95 + 40)
					// / 40 truncates to 3.
					int tpos = (int)((py - topPos - rc.Y) / 40);
					if (tpos >= 0 && tpos < menues.Count)
					{
						downIndex = tpos;

						// A new drag is opened with this list as source and emptied before the
						// pressed item is added.
						cursor.OpenDrag(this);
						cursor.DragClear();
						// Clicking a selected row deselects it; otherwise it becomes the only
						// selection. Either way the item is carried in the drag.
						if (menues[downIndex].Selected)
						{
							menues[downIndex].Selected = false;
						}
						else
						{
							for (int i = 0; i < menues.Count; i++)
							{
								menues[i].Selected = false;
							}
							menues[downIndex].Selected = true;
						}
						
						cursor.AddDragModule(menues[downIndex]);						
						UBScreenCursor.CreateCustomScreenCursor(menues[downIndex], cursor);

					}
					cursor.Wnd.Refresh();
				}
			}
			return false;
		}

		//---------------------
		protected override bool _MouseMove(float px, float py, UBCursor cursor)
		{
			if (scrollBar.MouseMove(px - x, py - y, cursor))
			{
				topPos = -scrollBar.Pos;
				cursor.Wnd.Refresh();
				return true;
			}

			if (Contains(px, py))
			{
				// Hover and drop rows are recomputed on every move; wheel input is routed to this
				// list while the pointer is over it.
				overIndex = -1;
				dragIndex = -1;
				cursor.MouseWheelControl = this;

				RectangleF rc = rcBounds;

				if (rc.Contains(px, py))
				{
					cursor.OverControl = this;

					int tpos = (int)((py - topPos - rc.Y) / 40);

					RectangleF rt = rc;
					rt.X += 12;
					// The hit box starts 7 pixels below the row top, so the top 7 pixels of a row
					// set neither hover nor drop row.
					rt.Y += 7 + tpos * 40 + topPos;
					rt.Width = width - 16;
					rt.Height = 46;
					if (rt.Contains(px, py))
					{
						int i = tpos;
						if (i >= 0 && i < menues.Count)
						{
							overIndex = i;
						}						

						// During a drag the drop row follows the hovered row.
						if (cursor.DragModules.Count > 0 && cursor.DownControl != null)
						{
							dragIndex = overIndex;
						}
					}

					if (cursor.DragModules.Count > 0 && cursor.DownControl != null)
					{
						// Auto-scroll while dragging: within 25 pixels of the top the rows move
						// down 10, near the bottom they move up 10, clamped by the scrollbar.
						if ((py - y) < 25)
						{
							topPos += 10;
							scrollBar.Pos = -topPos;
							topPos = -scrollBar.Pos;
						}
						else if ((py - y) > rcBounds.Height - 25)
						{
							topPos -= 10;
							scrollBar.Pos = -topPos;
							topPos = -scrollBar.Pos;
						}
					}
				}
				cursor.Wnd.Refresh();
			}
			
			return false;
		}

		protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
		{
			if (Contains(px, py))
			{
				RectangleF rc = rcBounds;

				if (rc.Contains(px, py))
				{
					int tpos = (int)((py - topPos - rc.Y) / 40);
					if (tpos >= 0 && tpos < menues.Count)
					{						
						// The item is selected and placed in cursor.DragModules before the parent
						// gets command 1, and the drag is closed afterwards.
						menues[tpos].Selected = true;
						cursor.AddDragModule(menues[tpos]);
						
						if (Parent != null) Parent.Command(ID, 1, cursor);
						cursor.CloseDrag();
					}
				}
			}
			return false;
		}

		//---------------------
		protected override bool _LButtonUp(float px, float py, UBCursor cursor)
		{
			if (scrollBar.LButtonUp(px - this.x, py - this.y, cursor))
			{
				topPos = -scrollBar.Pos;
				cursor.Wnd.Refresh();
				return true;
			}

			if (Contains(px, py))
			{
				RectangleF rc = rcBounds;

				if (rc.Contains(px, py))
				{
					int tpos = (int)((py - topPos - rc.Y) / 40);

					int i = tpos;
					if (i >= 0 && i < menues.Count)
					{
						if (i == downIndex)
						{
							if (pressedIndex)
							{
								menues[downIndex].Selected = false;
								cursor.RemoveDragModule(menues[downIndex]);
							}
						}
					}
					
					// If movement left no drop row, one is taken from the release point using the
					// plain 40-pixel row box.
					if (cursor.DragModules.Count > 0 && dragIndex == -1)
					{
						RectangleF rt = rc;
						rt.X += 12;
						rt.Y += tpos * 40 + topPos;
						rt.Width = width - 16;
						rt.Height = 40;
						if (rt.Contains(px, py))
						{
							i = tpos;
							if (i >= 0 && i < menues.Count)
							{
								dragIndex = i;
							}

						}
					}

					i = tpos;

					// The list is rebuilt only when the release row differs from the pressed row.
					if (cursor.DragModules.Count > 0 && dragIndex != -1)
					{
						if (downIndex != i)
						{							
							// Reordering within this list; dragIndex is clamped into range first.
							if (cursor.DragControl == this)
							{
								if (dragIndex >= menues.Count)
								{
									dragIndex = menues.Count - 1;
								}

								if(dragIndex < 0)
								{
									dragIndex = 0;
								}

								List<UBToolButton> drags = new List<UBToolButton>();

								if (menues.Count != 0)
								{
									// Moving down puts the target before the dragged items, moving
									// up puts it after: in A B C D, dropping B on D gives A C D B,
									// dropping D on B gives A D B C.
									UBToolButton dragItem = menues[dragIndex];
									int dragIndex2 = menues.IndexOf(dragItem);
									int downIndex2 = menues.IndexOf(cursor.DragModules[0]);

									for (int j = 0; j < menues.Count; j++)
									{
										var item = menues[j];

										if (j == dragIndex)
										{
											if (dragIndex2 > downIndex2 && cursor.DragModules.FirstOrDefault(x => x == item) == null)
											{
												drags.Add(item);
											}

											for (int k = 0; k < cursor.DragModules.Count; k++)
											{
												drags.Add(cursor.DragModules[k]);
											}

											if (dragIndex2 < downIndex2 && cursor.DragModules.FirstOrDefault(x => x == item) == null)
											{
												drags.Add(item);
											}
										}
										else
										{
											// Every other item is kept unless it is one of the
											// dragged ones, which appear only at the target.
											if (cursor.DragModules.FirstOrDefault(x => x == item) == null)
											{
												drags.Add(item);
											}
										}
									}
								}
								else
								{
									for (int j = 0; j < cursor.DragModules.Count; j++)
									{
										drags.Add(cursor.DragModules[j]);
									}
								}
								menues.Clear();
								for (int j = 0; j < drags.Count; j++)
								{
									menues.Add(drags[j]);
								}
							}
						else
						{
							// Drop from another control: dragged items are inserted before the
							// target row, or appended when the target index is past the end.
							List<UBToolButton> drags = new List<UBToolButton>();

							for (int j = 0; j < menues.Count; j++)
							{
								var item = menues[j];
								if (j == dragIndex)
								{
									for (int k = 0; k < cursor.DragModules.Count; k++)
									{
										drags.Add(cursor.DragModules[k]);
									}
									if (cursor.DragModules.FirstOrDefault(x => x == item) == null) { drags.Add(item); }
								}
								else
								{
									if (cursor.DragModules.FirstOrDefault(x => x == item) == null) { drags.Add(item); }
								}
							}
							if (dragIndex >= menues.Count)
							{
								for (int k = 0; k < cursor.DragModules.Count; k++)
								{
									drags.Add(cursor.DragModules[k]);
								}
							}

							// The source control drops the items through PostDrag before the drag
							// list is cleared, so it still sees what was moved.
							cursor.DragControl.PostDrag(cursor);
							cursor.DragModules.Clear();
							menues.Clear();
							for (int j = 0; j < drags.Count; j++)
							{
									menues.Add(drags[j]);
							}
						}

						// After any drop all selections are cleared and the scroll range is
						// updated for the new count.
						for (int j = 0; j < menues.Count; j++)
						{
							menues[j].Selected = false;
						}
						RefreshLayout();
					}
					}

					cursor.Wnd.Refresh();

				}

				// Press state is cleared on every release inside the control, whether or not a
				// drop happened.
				cursor.DownControl = null;
				downIndex = -1;
			}

			return false;
		}

		//---------------------
		public void PutSelectedList(UBCursor cursor, bool bInsert)
		{
			// With bInsert the dragged items go to the front, otherwise to the end; every item
			// ends deselected.
			List<UBToolButton> newlst = new List<UBToolButton>();
			if (bInsert)
			{
				for (int i = 0; i < cursor.DragModules.Count; i++)
				{
					cursor.DragModules[i].Selected = false;
					newlst.Add(cursor.DragModules[i]);
				}
				for (int i = 0; i < menues.Count; i++)
				{
					var data = menues[i];
					data.Selected = false;
					newlst.Add(data);
				}
			}
			else
			{
				for (int i = 0; i < menues.Count; i++)
				{
					var data = menues[i];
					data.Selected = false;
					newlst.Add(data);
				}
				for (int i = 0; i < cursor.DragModules.Count; i++)
				{
					cursor.DragModules[i].Selected = false;
					newlst.Add(cursor.DragModules[i]);
				}
			}
			menues.Clear();
			for (int i = 0; i < newlst.Count; i++)
			{
				menues.Add(newlst[i]);
			}
			RefreshLayout();
		}

		//---------------------
		public void GetSelectedList(UBCursor cursor)
		{
			// Replaces the drag contents with this list's selected items in list order.
			cursor.DragModules.Clear();
			for (int i = 0; i < menues.Count; i++)
			{
				if (menues[i].Selected)
				{
					cursor.DragModules.Add(menues[i]);
				}
			}
		}

		//---------------------
		public override void PostDrag(UBCursor cursor)
		{
			List<UBToolButton> newlst = new List<UBToolButton>();
			foreach (var item in menues)
			{
				// Removes every item that is in the drag list, compared by reference.
				if (cursor.DragModules.FirstOrDefault(x => x == item) == null)
				{
					newlst.Add(item);
				}
			}

			menues.Clear();
			for (int i = 0; i < newlst.Count; i++)
			{
				menues.Add(newlst[i]);
			}
			RefreshLayout();
		}

		//---------------------
		protected override void _MouseWheel(int delta, UBCursor cursor)
		{
			// The wheel delta is added directly, so a positive delta scrolls toward the top; the
			// round trip through the scrollbar clamps it.
			topPos += delta;
			scrollBar.Pos = -topPos;
			topPos = -scrollBar.Pos;
		}
	}
}
