using System;
using System.Collections.Generic;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;

namespace YSRPrint.Tests
{
    /// <summary>
    /// Columns the user's group may not see (STATAUTH AUTH 0) stay out of the printed report, values and caption,
    /// as 006 opens the report for the statistic's 출력.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class ColumnRightsTests
    {
        const string User = "RIGHTSUSER";
        const int Group = 9801;

        [SetUp]
        public void Rights()
        {
            TestDatabase.Sql($"DELETE FROM GROUPUSER WHERE USERID = '{User}'; INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('{User}', {Group}, 1);" +
                $"DELETE FROM STATAUTH WHERE GROUPID = {Group}; DELETE FROM STATCOLS WHERE COLID BETWEEN 9801 AND 9809;");
        }

        [TearDown]
        public void Clean()
        {
            TestDatabase.Sql($"DELETE FROM STATAUTH WHERE GROUPID = {Group}; DELETE FROM STATCOLS WHERE COLID BETWEEN 9801 AND 9809;" +
                $"DELETE FROM GROUPUSER WHERE USERID = '{User}'; DELETE FROM BASECODE WHERE UCODE = 'RIGHTS1';");
        }

        /// <summary>The group's rights on the statistic's columns, in this order: (column, AUTH).</summary>
        static void Grant(enSubject stat, params (string col, int auth)[] rights)
        {
            int id = UBString.ConvEnumToInt(stat);
            for (int i = 0; i < rights.Length; i++)
                TestDatabase.Sql($"INSERT INTO STATCOLS (COLID, STATID, GRIDORDER, COLNAME, COL) VALUES ({9801 + i}, {id}, 1, '{rights[i].col}', '{rights[i].col}');" +
                    $"INSERT INTO STATAUTH (GROUPID, STATID, COLID, AUTH) VALUES ({Group}, {id}, {9801 + i}, {rights[i].auth});");
        }

        /// <summary>출력 of the report as 006 opens it for the user: the preview's texts.</summary>
        static List<string> Preview(Type holder, string key, enSubject stat, DataTable rows)
        {
            YSRStatSearchCondi condi = Harness.Condi(stat);
            condi.UserId = User;
            object data = Activator.CreateInstance(holder, rows, condi, "2024-03-05");
            List<string> texts = null;
            Harness.Run(() => new ubCRpt(data, key, string.Empty, true, stat, enViewLarge.Main, User, "127.0.0.1", "FStat.exe").Excute(),
                f => { texts = Harness.Texts(Harness.Viewer((fPrinter)f).Document); ((fPrinter)f).bt_Close.PerformClick(); });
            Assert.IsNotNull(texts, "no preview");
            return texts;
        }

        static string Cell(DataTable rows, string column) { return "R0C" + rows.Columns.IndexOf(column); }

        // 사용자통계 with the clinic's own codes in use: the code column's right comes first, and the total
        // amount the group may not see stays hidden, its caption too.
        [Test]
        public void UserStat_DeniedAmountStaysHiddenAfterTheCodeRight()
        {
            TestDatabase.Sql("DELETE FROM BASECODE WHERE UCODE = 'RIGHTS1'; INSERT INTO BASECODE (UCODE, FACECODE) VALUES ('RIGHTS1', 'F1');");
            Grant(enSubject.UsOrderManual, ("YCODE", 1), ("TOTAMT", 0));
            DataTable rows = Harness.Rows(2);
            List<string> texts = Preview(typeof(clsUSOrderMain), "통계-사용자통계", enSubject.UsOrderManual, rows);
            CollectionAssert.Contains(texts, Cell(rows, "TOTCNT"));
            CollectionAssert.DoesNotContain(texts, Cell(rows, "TOTAMT"));
            CollectionAssert.DoesNotContain(texts, "총액");
        }

        // 일일수입통계: the day's cash-receipt amount the group may not see stays hidden, its caption too.
        [Test]
        public void IncomePerDay_DeniedColumnStaysHidden()
        {
            Grant(enSubject.IcPerDayManual, ("CASHAMT", 0));
            DataTable rows = Harness.Rows(2);
            List<string> texts = Preview(typeof(clsICPerDayMain), "통계-일일수입통계", enSubject.IcPerDayManual, rows);
            CollectionAssert.Contains(texts, Cell(rows, "CARDAMT"));
            CollectionAssert.DoesNotContain(texts, Cell(rows, "CASHAMT"));
            CollectionAssert.DoesNotContain(texts, "현금영수증수납액");
        }
    }
}
