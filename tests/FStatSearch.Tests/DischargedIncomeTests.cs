// 퇴원환자수입통계 figures, on their own year (2018) and patient prefix (HD).
using System;
using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

[TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
public class DischargedIncomeTests : StatFamilyTests
{
    [OneTimeSetUp]
    public void Seed()
    {
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2018);
DELETE FROM USERINFO WHERE USERID = 'hddoc1';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hddoc1', '한의사', 1, 'HD0001');
DELETE FROM PATIENT WHERE CNO LIKE 'HD%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, UDEPT) VALUES
  ('HD001', '가퇴원', 'M', '1950-01-01', '5001011234567', 1), ('HD002', '나퇴원', 'F', '1960-01-01', '6001012234567', 1);
-- two 직장 patients discharged in March 2018: HD001 2 days and 20,000, HD002 4 days and 40,000
DELETE FROM ADM WHERE CNO LIKE 'HD%'; DELETE FROM JSI2018; DELETE FROM TSUNABI2018;
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, STATE, UDEPT, CHOJAE, DOCTORUID, SUBJECT, WARD, JINRYOSIL, FREGI) VALUES
  (18001, 'HD001', '2018-03-01', '2018-03-02', 1, 1, '1', 'hddoc1', '01', 'HW1', 'HR1', ''),
  (18002, 'HD002', '2018-03-05', '2018-03-08', 1, 1, '1', 'hddoc1', '01', 'HW1', 'HR1', '');
INSERT INTO JSI2018 (WNO, ADMNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, ISDISREG, BCG) VALUES
  (1, 18001, 'HD001', '2018-03-01', '1', 'hddoc1', 'HR1', 1, '', 0), (2, 18001, 'HD001', '2018-03-02', '2', 'hddoc1', 'HR1', 1, '', 0),
  (3, 18002, 'HD002', '2018-03-05', '1', 'hddoc1', 'HR1', 1, '', 0), (4, 18002, 'HD002', '2018-03-06', '2', 'hddoc1', 'HR1', 1, '', 0),
  (5, 18002, 'HD002', '2018-03-07', '2', 'hddoc1', 'HR1', 1, '', 0), (6, 18002, 'HD002', '2018-03-08', '2', 'hddoc1', 'HR1', 1, '', 0);
INSERT INTO TSUNABI2018 (ADMNO, PAYDATE, TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, RECVMONEY, ALRDRCPT, DISCOUNTPRI, CUTPRICE, ORDERPRI1, ORDERPRI2, BILLPRI1, BILLPRI2, SECT, CARD, BILL, BANK) VALUES
  (18001, '2018-03-02', 20000, 16000, 4000, 0, 4000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 4000, 0),
  (18002, '2018-03-08', 40000, 32000, 8000, 0, 8000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 8000, 0);
");
    }

    // 퇴원환자수입통계 with two patients of one 보험구분: 1일 수입 = 수입 / 재원일수 of both (60,000 / 6 days), not / the average stay.
    [Test]
    public void DischargedIncome_DailyIncomeOverAllStayDays()
    {
        YSRStatSearchCondi c = StatSearchTests.Condi(enSubject.IcTwSumManual, "2018-03-01", "2018-03-31", "hddoc1");
        c.AddVal1 = "전체";

        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        DataRow r = StatSearchTests.Row(t, "UDEPT", "직장조합");
        Assert.AreEqual(new[] { 2.0, 3.0, 60000.0, 10000.0 }, new[] { "PACNT", "AVGIWDATE", "SUMINCOME", "AVGDAYINCOME" }.Select(x => Convert.ToDouble(r[x])).ToArray());
        Assert.AreEqual(10000.0, Convert.ToDouble(StatSearchTests.Row(t, "UDEPT", "합계")["AVGDAYINCOME"]));
    }
}
