/*
 * Static colour palette for button states and borders; the fields are mutable, so a change affects
 * every later reader.
 */
using System.Drawing;
using NorlaDor.Control;

namespace FForm
{
    public class FormTheme
    {
        public static Color BorderColor = Color.FromArgb(204, 209, 217);

        public static Color BtnActiveColor = Color.FromArgb(21, 126, 251);
        public static Color BtnActiveBorderColor = Color.FromArgb(21, 92, 184);
        public static Color BtnActiveOverColor = Color.FromArgb(21, 92, 184);
        public static Color BtnActiveTextColor = Color.FromArgb(255, 255, 255);
        public static Color BtnActiveOverTextColor = Color.FromArgb(255, 255, 255);

        public static Color BtnColor = Color.FromArgb(255, 255, 255);
        public static Color BtnBorderColor = Color.FromArgb(204, 209, 217);
        public static Color BtnTextColor = UBControl.controlTextColor;
        public static Color BtnOverColor = Color.FromArgb(239, 242, 248);
        public static Color BtnOverTextColor = UBControl.controlTextColor;

        /// <summary>
        /// Paints nothing: it marks btn as the cursor's main button control, and a null cursor
        /// makes it a no-op.
        /// </summary>
        public static void ApplyActiveColorSet(UBButton btn, UBCursor cursor)
        {
            if (cursor == null)
            {
                return;
            }
            cursor.ButtonMainControl = btn;
        }
    }
}
