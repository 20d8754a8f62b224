// 월별세무통계 figures, on their own years (2011, 2012) and patient prefix (HG).
using System;
using System.Data;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

/// <summary>
/// Checks 월별세무통계 day rows and totals over year tables seeded for 2011 and 2012 with HG patients.
/// The seed creates both years' tables and adds one admission paid once plus four outpatient visits
/// on known days. The tests run the main query with a chosen period and OutIn and compare a day's
/// row and the 합계 row, covering an admission spread over two patient numbers, a period starting in
/// a short month and a period over the year's turn.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
public class MonthTaxTests : StatFamilyTests
{
    [OneTimeSetUp]
    public void Seed()
    {
        // JSO2011 and TSUNABO2011 are emptied whole, but in 2012 only HG rows are deleted, and the
        // TSUNABO2012 delete comes first because it finds its rows through JSO2012. The outpatient
        // payments give no TOTJINRYOBI; each expected total equals CHUNGGU + BONGY, for example
        // 2100 + 900 = 3000 on 3/30.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2011), dba.fstat_make_year(2012);
DELETE FROM USERINFO WHERE USERID = 'hgdoc1';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hgdoc1', '지의사', 1, 'HG0001');
-- one 직장 admission whose inpatient records carry two CNO values, paid once on 3/10: 10,000 (8,000 + 2,000)
DELETE FROM ADM WHERE CNO LIKE 'HG%'; DELETE FROM JSO2011; DELETE FROM TSUNABO2011; DELETE FROM JSI2011; DELETE FROM TSUNABI2011;
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, STATE, UDEPT, CHOJAE, DOCTORUID, SUBJECT, WARD, JINRYOSIL, FREGI) VALUES
  (11001, 'HG1', '2011-03-09', '2011-03-10', 1, 1, '1', 'hgdoc1', '01', 'GW1', 'GR1', '');
INSERT INTO JSI2011 (WNO, ADMNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, ISDISREG, BCG) VALUES
  (1, 11001, 'HG1', '2011-03-09', '1', 'hgdoc1', 'GR1', 1, '', 0), (2, 11001, 'HG2', '2011-03-10', '2', 'hgdoc1', 'GR1', 1, '', 0);
INSERT INTO TSUNABI2011 (ADMNO, PAYDATE, TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, RECVMONEY, ALRDRCPT, DISCOUNTPRI, CUTPRICE, ORDERPRI1, ORDERPRI2, BILLPRI1, BILLPRI2, SECT, CARD, BILL, BANK) VALUES
  (11001, '2011-03-10', 10000, 8000, 2000, 0, 2000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2000, 0);
-- 직장 외래 visits: 2/10 (1,000), 3/30 (3,000), 12/5 (2,000) and 1/7/2012 (4,000)
DELETE FROM TSUNABO2012 WHERE WNO IN (SELECT WNO FROM JSO2012 WHERE CNO LIKE 'HG%'); DELETE FROM JSO2012 WHERE CNO LIKE 'HG%';
INSERT INTO JSO2011 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT) VALUES
  (1101, 'HG3', '2011-02-10', '1', 'hgdoc1', 'GR1', 1), (1102, 'HG3', '2011-03-30', '2', 'hgdoc1', 'GR1', 1), (1103, 'HG3', '2011-12-05', '2', 'hgdoc1', 'GR1', 1);
INSERT INTO TSUNABO2011 (WNO, PAYDATE, CHUNGGU, BONGY, BONNGY) VALUES
  (1101, '2011-02-10', 700, 300, 0), (1102, '2011-03-30', 2100, 900, 0), (1103, '2011-12-05', 1400, 600, 0);
INSERT INTO JSO2012 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT) VALUES (1201, 'HG3', '2012-01-07', '2', 'hgdoc1', 'GR1', 1);
INSERT INTO TSUNABO2012 (WNO, PAYDATE, CHUNGGU, BONGY, BONNGY) VALUES (1201, '2012-01-07', 2800, 1200, 0);
");
    }

    // 월별세무통계, all and inpatient: the one payment counts once, though the admission's records carry two CNO values.
    [TestCase(enOutIn.All)]
    [TestCase(enOutIn.In)]
    public void MonthTax_AdmissionOverTwoCnoCountsOnce(enOutIn outIn)
    {
        YSRStatSearchCondi c = StatSearchTests.Condi(enSubject.IcMonthTaxManual, "2011-03-01", "2011-03-31", "hgdoc1");
        // Both cases expect the same 10일 row, since the March outpatient visit falls on the 30th
        // and leaves it alone.
        c.OutIn = outIn;

        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        DataRow r = StatSearchTests.Row(t, "DAY", "10일");
        // The stay's JSI rows name HG1 and HG2, yet the one TSUNABI payment of 10000 appears as
        // one case.
        Assert.AreEqual(new[] { 1.0, 10000.0 }, new[] { Convert.ToDouble(r["BOHUMCNT"]), Convert.ToDouble(r["TOTJINRYOBI"]) });
    }

    // 월별세무통계 over February and March (외래): the day rows hold March's 30th, and the 합계 both months.
    [Test]
    public void MonthTax_ShortStartMonthKeepsLaterDays()
    {
        YSRStatSearchCondi c = StatSearchTests.Condi(enSubject.IcMonthTaxManual, "2011-02-01", "2011-03-31", "hgdoc1");
        c.OutIn = enOutIn.Out;

        // Outpatient only, so the stay paid on 3/10 is left out.
        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // February has no 30th, so the 30일 row holds March's 3000 alone, and the 합계 adds
        // February's 1000 to give 4000.
        Assert.AreEqual(3000.0, Convert.ToDouble(StatSearchTests.Row(t, "DAY", "30일")["BOHUMTOTJINRYOBI"]));
        Assert.AreEqual(4000.0, Convert.ToDouble(StatSearchTests.Row(t, "DAY", "합계")["BOHUMTOTJINRYOBI"]));
    }

    // 월별세무통계 over the year's turn (외래): January's visit, in the next year's tables, counts beside December's.
    [Test]
    public void MonthTax_RangeOverYearTurnReadsBothYears()
    {
        YSRStatSearchCondi c = StatSearchTests.Condi(enSubject.IcMonthTaxManual, "2011-12-01", "2012-01-31", "hgdoc1");
        c.OutIn = enOutIn.Out;

        // This period spans 2011 and 2012, so the query must read both years' tables.
        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        Assert.AreEqual(4000.0, Convert.ToDouble(StatSearchTests.Row(t, "DAY", "7일")["BOHUMTOTJINRYOBI"]));
        // 7일 holds only the January visit from the 2012 tables (2800 + 1200), and the 합계 adds
        // December's 2000.
        Assert.AreEqual(6000.0, Convert.ToDouble(StatSearchTests.Row(t, "DAY", "합계")["BOHUMTOTJINRYOBI"]));
    }
}
