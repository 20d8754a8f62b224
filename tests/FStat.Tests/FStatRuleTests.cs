// The rules the FStat jobs rest on: the condition presets, the enum values against STATITEM, the INI reader,
// the column-right filter.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NorlaDor.YSR.YSRComClass;
using NUnit.Framework;

namespace NorlaDor.YSR.FStat
{
    /// <summary>
    /// Each test checks a rule the FStat statistics depend on against the catalogue table, the
    /// enums, the INI reader or the column rights.
    /// </summary>
    [TestFixture]
    public class FStatRuleTests
    {
        [Test]
        public void EnumValues_AreTheCatalogueIds_AndEveryFileNameResolvesToOne()
        {
            // STATID is cast straight to enSubject, so every catalogue row must be a defined enum
            // value.
            DataTable items = YSRConnect.YSRExecuteFill("SELECT STATID, ITEMNAME, DESCRIPTION FROM STATITEM ORDER BY STATID", "S");
            // Adding or removing a statistic in STATITEM changes this count of 74, and the enum
            // has to follow.
            Assert.AreEqual(74, items.Rows.Count);
            foreach (DataRow r in items.Rows)
            {
                enSubject id = (enSubject)Convert.ToInt32(r["STATID"]);
                Assert.IsTrue(Enum.IsDefined(typeof(enSubject), id), "STATID " + id);
                // Rows described as 적정성평가 keep their own enum description; only the other rows
                // must match ITEMNAME exactly.
                if (Convert.ToString(r["DESCRIPTION"]).EndsWith("적정성평가")) continue;
                Assert.AreEqual(Convert.ToString(r["ITEMNAME"]), UBString.GetEnumDesc(id));
            }
            // the ids the code fixes: user statistics 44, evaluation groups 66/68, 보험구분별/항목별진료실적 23/24
            Assert.AreEqual(44, (int)enSubject.UsOrderManual);
            Assert.AreEqual(66, (int)enSubject.evalhyp);
            Assert.AreEqual(68, (int)enSubject.evaldia);
            Assert.AreEqual(23, (int)enSubject.IcUdeptSumManual);
            Assert.AreEqual(24, (int)enSubject.IcItemManual);
        }

        [Test]
        public void ComboEnums_HaveOneEntryPerValue_InTheMainWindowsOrder()
        {
            // the duration combo is cast by index, also when it holds only 달 and 년
            Assert.AreEqual(new[] { "달", "년", "일", "주", "분기", "잔여폭" },
                Enum.GetValues(typeof(enDuration)).Cast<enDuration>().Select(e => UBString.GetEnumDesc(e)).ToArray());
            // These enums are also read in combo order, so reordering their members changes what a
            // selected index means.
            Assert.AreEqual(new[] { "전체", "외래", "입원" },
                Enum.GetValues(typeof(enOutIn)).Cast<enOutIn>().Select(e => UBString.GetEnumDesc(e)).ToArray());
            Assert.AreEqual(new[] { "전체", "진료과별", "진료실별", "담당의별" },
                Enum.GetValues(typeof(enCli)).Cast<enCli>().Select(e => UBString.GetEnumDesc(e)).ToArray());
            // JS.UDEPT code = value - 1
            Assert.AreEqual(3, UBString.ConvEnumToInt(enUDept.의료급여) - 1);
        }

        [Test]
        public void Presets_ExistForEveryStatistic_AndSetItsPanel()
        {
            YSRStatSearchCondi condi = new YSRStatSearchCondi();
            foreach (DataRow r in YSRConnect.YSRExecuteFill("SELECT STATID FROM STATITEM", "S").Rows)
            {
                enSubject id = (enSubject)Convert.ToInt32(r[0]);
                // FindStatId gives null for an id with no preset; every catalogue id must have one
                // whose StatId is that id.
                Search_Condi p = condi.FindStatId(id);
                Assert.IsNotNull(p, id.ToString());
                Assert.AreEqual(id, p.StatId);
            }
            Assert.IsNull(condi.FindStatId(enSubject.재진율));   // a main-window name with no statistic
            Search_Condi age = condi.FindStatId(enSubject.AgeJsManual);
            Assert.AreEqual("JS.AGE", age.SubCol1);
            // The age preset breaks down by JS.AGE and turns on EtcAdd1, UDept and Clinic but not
            // OutIn.
            Assert.IsTrue(age.EtcAdd1 && age.UDept && age.Clinic && !age.OutIn);
            Search_Condi yearTax = condi.FindStatId(enSubject.IcYearTaxManual);
            Assert.AreEqual(enPeriod.년, yearTax.Period);
            Assert.IsTrue(yearTax.SubCkb && yearTax.BigubCkb);
            Assert.IsTrue(condi.FindStatId(enSubject.LifeTurningManual).CheckupBeginYear);
        }

        [Test]
        public void Ini_ReadsAndWritesLikeTheWindowsProfileFunctions()
        {
            const string file = "C:\\Windows\\FStatRuleTest.INI";
            string path = CiniMgr.MapPath(file);
            // A file left by an earlier run would supply values that the default checks below
            // expect to be missing.
            if (File.Exists(path)) File.Delete(path);
            // The drive and Windows folder map under the YSR path, lower-cased; a relative path in
            // another case maps to the same file.
            Assert.AreEqual(Path.Combine(UBString.GetYSRPath(), "windows", "fstatruletest.ini"), path);
            Assert.AreEqual(CiniMgr.MapPath("windows\\FSTATRULETEST.ini"), path);

            StringBuilder sb = new StringBuilder(512);
            CiniMgr.GetPrivateProfileString("OneGrid", "1_WIDTH", "NoData", sb, 512, file);
            // A missing file or key yields the given default, as the Windows profile calls do.
            Assert.AreEqual("NoData", sb.ToString());
            Assert.AreEqual(332, CiniMgr.GetPrivateProfileInt("tabControl1", "Height", 332, file));

            CiniMgr.WritePrivateProfileString("ThreeGrid", "44_POSITION", "JSDATE CNO", file);
            CiniMgr.WritePrivateProfileString("tabControl1", "Height", "410", file);
            // Writing a key again replaces its value rather than adding a second entry.
            CiniMgr.WritePrivateProfileString("ThreeGrid", "44_POSITION", "CNO JSDATE", file);
            // Section and key names match case-insensitively.
            CiniMgr.GetPrivateProfileString("ThreeGrId", "44_position", "", sb, 512, file);
            Assert.AreEqual("CNO JSDATE", sb.ToString());
            Assert.AreEqual(410, CiniMgr.GetPrivateProfileInt("TABCONTROL1", "height", 0, file));
            CiniMgr.GetPrivateProfileString("ThreeGrid", "44_POSITION", "", sb, 4, file);
            Assert.AreEqual("CNO", sb.ToString());   // the buffer holds size - 1 characters
            // Two writes to ThreeGrid and one to tabControl1 leave exactly two section headers.
            Assert.AreEqual(2, File.ReadAllLines(path).Count(l => l.StartsWith("[")));
            File.Delete(path);
        }

        [Test]
        public void ColumnRights_AreTheUsersGroupsColumns()
        {
            FStatFixture.LoadSample();
            YSRStatSearchCondi condi = new YSRStatSearchCondi { StatId = enSubject.JrWaitManual, UserId = "doctor" };
            DataTable auth = YSRQueryCom.GetColumnAuth(condi);
            Assert.Greater(auth.Rows.Count, 0);
            Assert.IsTrue(auth.Rows.Cast<DataRow>().All(r => Convert.ToString(r["AUTH"]) == "1"));
            Assert.IsTrue(auth.Rows.Cast<DataRow>().Any(r => Convert.ToString(r["COL"]) == "JSDATE"));

            // With the user's only group switched off, no column rights come back at all.
            TestDatabase.Sql("UPDATE GROUPUSER SET ISUSE = 0 WHERE USERID = 'doctor';");
            Assert.AreEqual(0, YSRQueryCom.GetColumnAuth(condi).Rows.Count);   // no group in use: no column
            // Reloading the sample puts the group back in use for later tests.
            FStatFixture.LoadSample();
        }
    

        // 적정성평가: the sub grid is chosen by the row's 지표명 (INDEXNAME); another key makes no query.
        [TestCase(enSubject.evalhyp, "처방일수율"), TestCase(enSubject.evaldia, "처방지속성")]
        public void DrillDownKey_OfAnEvaluationRow_IsItsIndexName(enSubject aId, string aIndex)
        {
            YSRStatSearchCondi c = new YSRStatSearchCondi { StatId = aId, UserId = "doctor", StartDate = "2019-01-01", EndDate = "2019-12-31" };
            DataTable t = NorlaDor.YSR.FStatSearchCls.StatQueryCom.MakeQuery(c, new C1.Win.C1FlexGrid.C1FlexGrid(), "");
            // First throws if the main grid has no row with this index name.
            DataRow row = t.Rows.Cast<DataRow>().First(r => Convert.ToString(r["INDEXNAME"]) == aIndex);
            // With column 1 the drill-down key is the row's INDEXNAME, the same text the sub query
            // takes.
            Assert.AreEqual(aIndex, NorlaDor.ALROMEX.FStatCtrl.StatSubKey.Make(c, 1, row));
        }
    }
}
