using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.ALROMEX.FStatCtrl;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;

namespace YSRPrint.Tests
{
    /// <summary>
    /// The sub and detail reports of drilled grids as the user gets them: the statistic's form searched over
    /// March 2013, a row of the upper grid double-clicked (StatSubKey builds the key), then 출력 and 엑셀 of the
    /// grid below (StatPrintExcelCom with that key as the sub caption).
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
    public class DrillReportTests
    {
        const string User = "h4doc";
        const string TitleId = "13044";

        [OneTimeSetUp]
        public void Seed()
        {
            TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2013);
DELETE FROM USERINFO WHERE USERID = 'h4doc';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('h4doc', '박처방', 1, 'H40001');
DELETE FROM PCINFO WHERE PCID = 'H4R1';
INSERT INTO PCINFO (PCID, SUBJECT, JINRYO, YOYANGNUM) VALUES ('H4R1', 1, 1, 'H40001');
DELETE FROM GROUPUSER WHERE USERID = 'h4doc';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('h4doc', 1, 1);
DELETE FROM PATIENT WHERE CNO LIKE 'H4%'; DELETE FROM PATIENT1 WHERE CNO LIKE 'H4%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, UDEPT) VALUES
  ('H4001', '한처방', 'M', '1980-01-01', '8001011234567', 1), ('H4002', '두처방', 'F', '1970-01-01', '7001012234567', 2);
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('H4001', '01040000001'), ('H4002', '01040000002');
DELETE FROM TSUNABO2013 WHERE WNO BETWEEN 13401 AND 13409; DELETE FROM TRO2013 WHERE WNO BETWEEN 13401 AND 13409;
DELETE FROM SUTAKCODEO2013 WHERE WNO BETWEEN 13401 AND 13409; DELETE FROM JSO2013 WHERE CNO LIKE 'H4%';
-- H4001 on 3/4 and H4002 on 3/11: 처방정 (a narcotic) and 비급여주사 (SMETHOD 2) both days
INSERT INTO JSO2013 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, GRATE, SUBJECT) VALUES
  (13401, 'H4001', '2013-03-04', '1', 'h4doc', 'H4R1', 1, 1, '01'), (13402, 'H4002', '2013-03-11', '2', 'h4doc', 'H4R1', 2, 1, '01');
INSERT INTO TSUNABO2013 (WNO, TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, RECVMONEY) VALUES (13401, 10000, 7000, 3000, 2000, 5000), (13402, 8000, 5600, 2400, 2000, 4400);
INSERT INTO TRO2013 (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, CGSUGA, ILSUGA, JBSUGA, TRDOSE, TRDAY, SMETHOD, CDGUBUN, USERID) VALUES
  (13401, 1, 'H4D01', 'H4C01', '처방정', '0301', '100', 0, 0, 2, 3, 1, 3, 'h4doc'),
  (13401, 2, 'H4N01', 'H4C02', '비급여주사', '0401', '0', 2000, 0, 1, 1, 2, 3, 'h4doc'),
  (13402, 1, 'H4D01', 'H4C01', '처방정', '0301', '100', 0, 0, 1, 5, 1, 3, 'h4doc'),
  (13402, 2, 'H4N01', 'H4C02', '비급여주사', '0401', '0', 2000, 0, 1, 1, 2, 3, 'h4doc');
INSERT INTO SUTAKCODEO2013 (WNO, ONO, BUNUPGUBUN) VALUES (13401, 1, 0), (13401, 2, 0), (13402, 1, 0), (13402, 2, 0);
DELETE FROM SUGACODE WHERE UCODE LIKE 'H4%';
INSERT INTO SUGACODE (UCODE, CGCODE, KNAME, MNAME, DRUG) VALUES ('H4D01', 'H4C01', '처방정', '가제약', 1);
-- the user's own statistic of 처방정
DELETE FROM USTCODE WHERE TITLEID = 13044; DELETE FROM USTNAME WHERE TITLEID = 13044;
INSERT INTO USTNAME (TITLEID, USERID, TITLENAME) VALUES (13044, 'h4doc', '내처방');
INSERT INTO USTCODE (TITLEID, UCODE, KNAME) VALUES (13044, 'H4D01', '처방정');
-- mobile reception: both patients on 3/4, H4002 cancelled
DELETE FROM DDOCDOCRECEIPT WHERE CNO LIKE 'H4%';
INSERT INTO DDOCDOCRECEIPT (CNO, NAME, GENDER, JSDATE, STATUS, BIRTHDAY, JINRYOSIL, PHONE) VALUES
  ('H4001', '한처방', 'M', '2013-03-04', 5, '1980-01-01', 'H4R1', '010'), ('H4002', '두처방', 'F', '2013-03-04', -2, '1970-01-01', 'H4R1', '010');");
        }

        Form form;

        [TearDown]
        public void Close()
        {
            if (form != null) form.Dispose();
            form = null;
        }

        /// <summary>The statistic's form as frmMain opens it, searched as frmMain runs it (March 2013).</summary>
        void Search(enSubject stat, int grids)
        {
            form = Harness.Search(stat, grids, User, "2013-03-01", "2013-03-31", "44&" + TitleId);
        }

        /// <summary>The user double-clicks the row of grid <paramref name="level"/> whose column holds the value.</summary>
        void DoubleClick(int level, string column, string value)
        {
            Harness.DoubleClick(form, level, column, value);
        }

        /// <summary>출력 then 엑셀 of the drilled grid: the preview's texts and the sheet's cells.</summary>
        void PrintAndExcel(out string preview, out string sheet)
        {
            string shown = null, other = null;
            Button print = Harness.Find<Button>(form).Single(b => b.Text == YSRMsgStr.Print);
            Button excel = Harness.Find<Button>(form).Single(b => b.Text == YSRMsgStr.Excel);
            Harness.Run(() => print.PerformClick(), f =>
            {
                if (f is fPrinter p) { shown = string.Join("|", Harness.Texts(Harness.Viewer(p).Document)); p.bt_Close.PerformClick(); }
                else { other = f.Text + ": " + string.Join(" ", Harness.Find<Control>(f).Select(c => c.Text)); f.Close(); }
            });
            Assert.IsNull(other, "a window other than the preview opened");
            Assert.IsNotNull(shown, "no preview");

            string file = Path.Combine(Path.GetTempPath(), "ysrprint-drill.xls");
            File.Delete(file);
            Harness.Run(() => excel.PerformClick(), f =>
            {
                if (f is frmPrivacyMemo memo)
                {
                    memo.Controls.Find("tBPrivacyMemo", true)[0].Text = "통계 점검";
                    ((Button)memo.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                else if (f.Text == "Save As") Harness.SaveAs(f, file);
                else { other = f.Text + ": " + string.Join(" ", Harness.Find<Control>(f).Select(c => c.Text)); f.Close(); }
            });
            Assert.IsNull(other, "a window other than the reason and the save dialog opened");
            preview = shown;
            sheet = Harness.SheetText(file);
        }

        // 기간별처방통계: the item's days, captioned with the item's name (the key's fourth part)
        [Test]
        public void JsOrder_SubReportShowsTheItemsDays()
        {
            Search(enSubject.JrOrderManual, 3);
            DoubleClick(1, "YCODE", "H4D01");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 처방정", preview);
            StringAssert.Contains("2013-03-11", sheet);
        }

        // 기간별처방통계: the day's patients, captioned with the item's name and the day
        [Test]
        public void JsOrder_DetailReportShowsTheDaysPatients()
        {
            Search(enSubject.JrOrderManual, 3);
            DoubleClick(1, "YCODE", "H4D01");
            DoubleClick(2, "JSDATE", "2013-03-04");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 처방정, 2013-03-04", preview);
            StringAssert.Contains("한처방", sheet);
            StringAssert.DoesNotContain("두처방", sheet);
        }

        // 비급여처방통계: the item's days, captioned with the item's name (the key's third part)
        [Test]
        public void Ngy_SubReportShowsTheItemsDays()
        {
            Search(enSubject.JrNgyManual, 3);
            DoubleClick(1, "YCODE", "H4N01");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 비급여주사", preview);
            StringAssert.Contains("2013-03-11", sheet);
        }

        // 비급여처방통계: the day's patients, captioned with the item's name and the day
        [Test]
        public void Ngy_DetailReportShowsTheDaysPatients()
        {
            Search(enSubject.JrNgyManual, 3);
            DoubleClick(1, "YCODE", "H4N01");
            DoubleClick(2, "JSDATE", "2013-03-11");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 비급여주사, 2013-03-11", preview);
            StringAssert.Contains("두처방", sheet);
            StringAssert.DoesNotContain("한처방", sheet);
        }

        // 사용자통계: the item's days, captioned with the item's name (the key's third part)
        [Test]
        public void UserStat_SubReportShowsTheItemsDays()
        {
            Search(enSubject.UsOrderManual, 3);
            DoubleClick(1, "YCODE", "H4D01");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 처방정", preview);
            StringAssert.Contains("2013-03-11", sheet);
        }

        // 사용자통계: the day's patients, captioned with the item's name
        [Test]
        public void UserStat_DetailReportShowsTheItemsName()
        {
            Search(enSubject.UsOrderManual, 3);
            DoubleClick(1, "YCODE", "H4D01");
            DoubleClick(2, "JSDATE", "2013-03-11");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[처방] 처방정", preview);
            StringAssert.Contains("두처방", sheet);
        }

        // 향정약품사용통계: the drug's uses, captioned with the drug's name (the key's third part)
        [Test]
        public void HyangJung_SubReportShowsTheDrugsUses()
        {
            Search(enSubject.JrHyangJungManual, 2);
            DoubleClick(1, "UCODE", "H4D01");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[약 품 명] 처방정", preview);
            StringAssert.Contains("두처방", sheet);
        }

        // 모바일접수통계: a day of the month opens that day's patients (the key is the day)
        [Test]
        public void Mobile_DetailReportShowsTheDaysPatients()
        {
            Search(enSubject.PSMobileJSManual, 3);
            DoubleClick(1, "REALMONTH", "3");
            DoubleClick(2, "JSDATE", "2013-03-04");
            string preview, sheet;
            PrintAndExcel(out preview, out sheet);
            StringAssert.Contains("[조 회 일] 2013-03-04", preview);
            StringAssert.Contains("H4002", sheet);
        }
    }
}
