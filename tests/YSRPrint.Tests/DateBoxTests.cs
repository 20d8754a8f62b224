/*
 * Checks that report boxes holding yyyy-MM-dd dates are wide enough to print the whole date.
 * Fitted measures how many characters of a string fit in one line of a given width, with the font
 * and the box both scaled to 100 units per inch. The first test seeds one visit, drills the
 * prescription statistic down to it, previews it, and checks every printed copy of the day. The
 * second test loads every embedded .rpx layout and lists date boxes too narrow for "2016-09-30".
 * For layouts with a date column, it also lists any control that ends past the print width.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DataDynamics.ActiveReports;
using NorlaDor.ALROMEX.FStatCtrl;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;
using Doc = DataDynamics.ActiveReports.Document;

namespace YSRPrint.Tests
{
    /// <summary>A yyyy-MM-dd date prints whole in its box: the box holds it in the report's font as the page prints (100 dots an inch).</summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
    public class DateBoxTests
    {
        /// <summary>How many characters of <paramref name="text"/> the page draws in a box <paramref name="width"/> inches wide.</summary>
        static int Fitted(string text, Font font, float width)
        {
            // The bitmap only supplies a Graphics to measure with. The font is converted from
            // points to pixels at 100 per inch, so a 9 pt font becomes 12.5 px.
            using (Bitmap b = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(b))
            using (Font f = new Font(font.FontFamily, font.SizeInPoints * 100f / 72f, font.Style, GraphicsUnit.Pixel))
            using (StringFormat sf = new StringFormat { Trimming = StringTrimming.Character, FormatFlags = StringFormatFlags.NoWrap })
            {
                // NoWrap keeps the text on one line, and the 1000-unit height keeps the width as
                // the only limit. A 1-inch box gives 100 units, and chars counts the characters
                // that fit in it.
                g.MeasureString(text, f, new SizeF(width * 100f, 1000f), sf, out int chars, out int lines);
                return chars;
            }
        }

        // 기간별처방통계: an item double-clicked, 출력 of its days; each 내원일 prints whole
        [Test]
        public void JsOrder_SubReportPrintsTheWholeDay()
        {
            // Each insert is preceded by a delete on the same keys, so a rerun against the same
            // database still finds one visit, on 2013-03-28, with one HDD01 order.
            TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2013);
DELETE FROM USERINFO WHERE USERID = 'hDdoc';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hDdoc', '박날짜', 1, 'HD0001');
DELETE FROM PATIENT WHERE CNO = 'HD001';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, UDEPT) VALUES ('HD001', '한날짜', 'M', '1980-01-01', '8001011234567', 1);
DELETE FROM TSUNABO2013 WHERE WNO = 13481; DELETE FROM TRO2013 WHERE WNO = 13481; DELETE FROM SUTAKCODEO2013 WHERE WNO = 13481; DELETE FROM JSO2013 WHERE CNO = 'HD001';
INSERT INTO JSO2013 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, UDEPT, GRATE, SUBJECT) VALUES (13481, 'HD001', '2013-03-28', '1', 'hDdoc', 1, 1, '01');
INSERT INTO TSUNABO2013 (WNO, TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, RECVMONEY) VALUES (13481, 10000, 7000, 3000, 0, 3000);
INSERT INTO TRO2013 (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, CGSUGA, ILSUGA, JBSUGA, TRDOSE, TRDAY, SMETHOD, CDGUBUN, USERID) VALUES
  (13481, 1, 'HDD01', 'HDC01', '날짜정', '0301', '100', 0, 0, 1, 3, 1, 3, 'hDdoc');
INSERT INTO SUTAKCODEO2013 (WNO, ONO, BUNUPGUBUN) VALUES (13481, 1, 0);");
            // The three-grid form is searched over March 2013 as this user.
            using (Form form = Harness.Search(enSubject.JrOrderManual, 3, "hDdoc", "2013-03-01", "2013-03-31", "44&0"))
            {
                Harness.DoubleClick(form, 1, "YCODE", "HDD01");
                // Items are matched on their full text, so a day shortened in the data itself is
                // never found, and the empty check below then fails.
                Doc.PageItem[] days = Harness.Preview(form).Pages.SelectMany(pg => pg.Items).Where(i => i.Text == "2013-03-28").ToArray();
                // Without this check, the loop below would pass on a preview that holds no day at
                // all.
                Assert.That(days, Is.Not.Empty, "the day is in the preview");
                // Every copy must fit all 10 characters. If only 7 fit, the message shows
                // "2013-03".
                foreach (Doc.PageItem day in days)
                    Assert.AreEqual(day.Text.Length, Fitted(day.Text, day.Font, day.Bounds.Width), "내원일 cut to " + day.Text.Substring(0, Fitted(day.Text, day.Font, day.Bounds.Width)));
            }
        }

        // Every layout: a box of a date column holds a yyyy-MM-dd date in its font, and its row stays within the print width.
        [Test]
        public void EveryDateBoxHoldsADateWithinThePrintWidth()
        {
            // Named *DATE but holding a year (CheckupMain), a year-month (CheckupPeriodMain) or an age (PSMobileJSDetail).
            string[] notDates = { "CheckupMain.DeCheckupDate", "CheckupPeriodMain.DeCheckupDate", "PSMobileJSDetail.lbbirthday" };
            Assembly asm = typeof(ubCRpt).Assembly;
            var faults = new System.Collections.Generic.List<string>();
            foreach (string res in asm.GetManifestResourceNames().Where(n => n.EndsWith(".rpx")))
            {
                // A resource name without the _FStatReps_ pattern gives an empty layout name, so
                // none of the notDates keys can match it.
                string layout = Regex.Match(res, @"_FStatReps_(\w+)\.rpx$", RegexOptions.IgnoreCase).Groups[1].Value;
                ActiveReport rpt = new ActiveReport();
                using (Stream s = asm.GetManifestResourceStream(res)) rpt.LoadLayout(s);
                // Only Detail sections are searched. A control counts as a date if it is a TextBox
                // with "yyyy" in its format, or if its name ends in DATE or is BIRTHDAY or
                // LASTVISIT, in any case; tbJSDATE matches.
                var dates = rpt.Sections.OfType<Detail>().SelectMany(d => d.Controls.OfType<TextControl>())
                    .Where(t => ((t as DataDynamics.ActiveReports.TextBox)?.OutputFormat ?? "").Contains("yyyy") || Regex.IsMatch(t.Name, "(DATE|^BIRTHDAY|^LASTVISIT)$", RegexOptions.IgnoreCase))
                    .Where(t => !notDates.Contains(layout + "." + t.Name)).ToList();
                // A width holding fewer than 10 characters cuts the date short.
                foreach (TextControl t in dates.Where(t => Fitted("2016-09-30", t.Font, t.Width) < 10))
                    faults.Add(layout + "." + t.Name + " " + t.Width + " in");
                // The 0.001 in margin absorbs float rounding, so a control at Left 6.5 with Width
                // 1.0 passes a PrintWidth of 7.5.
                if (dates.Count > 0)
                    foreach (ARControl c in rpt.Sections.SelectMany(sec => sec.Controls).Where(c => c.Left + c.Width > rpt.PrintWidth + 0.001f))
                        faults.Add(layout + "." + c.Name + " ends at " + (c.Left + c.Width) + " in beyond " + rpt.PrintWidth);
            }
            // Faults are gathered first, so a single failure lists every layout at fault.
            Assert.IsEmpty(faults);
        }
    }
}
