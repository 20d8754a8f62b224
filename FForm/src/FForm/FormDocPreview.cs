/*
 * Shows a thumbnail of either a user document or a library document inside a white rounded box.
 * Setting Document or LibDocument copies the title and ID and fetches the thumbnail from
 * DocumentModel's document or library store, so DocumentModel must be set first; assigning null
 * clears the thumbnail and sets the ID to "-". RefreshLayout caches the control's center, and
 * _Render centers the thumbnail there at its pixel size, clipped to the rounded box.
 */
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormDocPreview : UBControl
    {
        public Color BorderColor { get; set; }
        public UBDocumentModel DocumentModel { get; set; }

        protected UBDocumentModelData doc = null;
        protected Bitmap thumbnail = null;
        protected string title;

        /// <summary>
        /// Center of the control in its own units, updated by RefreshLayout and used to center the
        /// thumbnail.
        /// </summary>
        protected float mx = 0;
        protected float my = 0;

        public FormDocPreview()
            : base()
        {
            this.BorderColor = Color.FromArgb(204, 209, 217);
        }

        public UBDocumentModelData Document
        {
            set
            {
                // Null leaves the previous title in place; only the thumbnail and ID are reset.
                if (value == null)
                {
                    thumbnail = null;
                    this.DocumentID = "-";
                    return;
                }

                title = value.Title;
                this.DocumentID = value.DocumentID;
                thumbnail = DocumentModel.Documents.GetThumbnail(value);
            }
        }

        public string DocumentID { get; set; }

        public NorlaDor.Ysr.Model.UBDocumentLibData LibDocument
        {
            set
            {
                if (value == null)
                {
                    thumbnail = null;
                    this.DocumentID = "-";
                    return;
                }

                title = value.Title;
                this.DocumentID = value.DocumentLibID.ToString();
                thumbnail = DocumentModel.Lib.GetThumbnail(value);   
            }
        }

        protected override void RefreshLayout()
        {
            mx = rcBounds.Width / 2;
            my = rcBounds.Height / 2;
        }

        public void Clear()
        {
            thumbnail = null;
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            Pen p = new Pen(this.BorderColor);
            SolidBrush old = new SolidBrush(Color.White);

            using (System.Drawing.Drawing2D.GraphicsPath path = UBControl.GetRoundRect(rc, 4f))
            {
                g.FillPath(old, path);
                g.DrawPath(p, path);

                // The empty box is still drawn when there is no thumbnail; returning here before
                // SetClip leaves the clip untouched.
                if (thumbnail == null)
                {
                    return;
                }

                // The caller's clip is saved so it can be restored after drawing inside the
                // rounded path.
                Region prevClip = g.Clip;

                g.SetClip(path);

                left += x;
                top += y;

                // For a 200x150 control and a 120x90 thumbnail, the rectangle is (40,30,120,90)
                // relative to the control, hence the x/y shift above.
                RectangleF rcsub = new RectangleF(mx - (thumbnail.Width / 2f), my - (thumbnail.Height / 2f), thumbnail.Width, thumbnail.Height);
                rcsub = ConvertToScreen(rcsub, left, top, cursor.ZoomFactor);

                RectangleF rc1 = rcsub;
                // The frame sits 5 units outside the image on every side, 130x100 in that example.
                rc1.Inflate(5, 5);
                g.DrawImage(thumbnail, (int)rcsub.X, (int)rcsub.Y, (int)rcsub.Width, (int)rcsub.Height);

                Pen p1 = new Pen(Color.FromArgb(181, 188, 200));
                g.DrawRectangle(p1, rc1.X, rc1.Y, rc1.Width, rc1.Height);
                g.Clip = prevClip;
            }
        }
    }
}
