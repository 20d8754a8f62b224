/*
 * Defines the search condition that the main screen fills in and that query and output code read,
 * plus a screen preset for each statistics item. Search_Condi.LoadPresets builds the presets into
 * a dictionary keyed by item. YSRStatSearchCondi.FindStatId builds that dictionary on its first
 * call and keeps it in a static field shared by every instance. YSRCheckupManager maps positions
 * in the checkup combos to code strings. Nothing here touches the database: every value is a plain
 * field that callers read and write.
 */
using System;
using System.Collections.Generic;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 조회 조건 (메인 화면이 채우고 조회 클래스·출력이 읽는다)</summary>
    public class YSRStatSearchCondi
    {
        /// <summary>
        /// Holds the enum value 0 until it is set; the other enum fields below start the same way.
        /// </summary>
        public enSubject StatId;
        /// <summary>
        /// String fields start as empty strings rather than null, so a newly created condition
        /// holds no null text.
        /// </summary>
        public string UserId = string.Empty;
        public string UserName = string.Empty;
        public string StartDate = string.Empty;
        public string EndDate = string.Empty;
        public string SubValue = string.Empty;
        public string AddVal1 = string.Empty;
        public string AddVal2 = string.Empty;
        public string AddVal3 = string.Empty;
        public string TagId = string.Empty;
        public string StandDate = string.Empty;
        public string SubCols1 = string.Empty;
        public string SubCols2 = string.Empty;
        public string tbAddSear1 = string.Empty;
        public string tbAddSear2 = string.Empty;
        public enDuration Duration;
        public enOutIn OutIn;
        public enUDept UDept;
        public enCli Cli;
        /// <summary>
        /// The bools start false and the ints start at 0 until the screen sets them.
        /// </summary>
        public bool SubCkb, BigubCkb, Bohun, rbStandEdc;
        public bool cbAddSear1, cbAddSear2, rbAddSearDw1, rbAddSearDw2, rbAddSearUp1, rbAddSearUp2;
        public int cbxPgWeek, cbxAddSear1, intCheckupBeginYear;
        /// <summary>
        /// Unlike the string fields, this starts as null, so readers must check it before reaching
        /// its members.
        /// </summary>
        public CheckupSearchOption CheckupSearchOption;
        /// <summary>수납 구분 (출력 머리글)</summary>
        public string IBGbn = string.Empty;
        /// <summary>계산 방식 (0, 1)</summary>
        public int EDGbn;

        /// <summary>
        /// Static and built lazily. The first FindStatId call on any instance creates it, and every
        /// later call on any instance uses the same dictionary and the same Search_Condi objects.
        /// </summary>
        private static Dictionary<enSubject, Search_Condi> m_Presets;

        /// <summary>통계 항목의 조건 화면 설정 (모르는 항목이면 null)</summary>
        public Search_Condi FindStatId(enSubject aStatId)
        {
            // Presets are built on the first lookup, not when a condition object is created.
            if (m_Presets == null) m_Presets = Search_Condi.LoadPresets();
            Search_Condi condi;
            // Returns the stored preset itself, not a copy, so changing its fields changes what
            // every later lookup sees. An item that LoadPresets does not register gives null.
            return m_Presets.TryGetValue(aStatId, out condi) ? condi : null;
        }
    }

    /// <summary>통계 항목마다의 조건 화면 설정: 기본 기간, 보일 입력, 나이 열 식</summary>
    public class Search_Condi
    {
        /// <summary>
        /// Holds the same value as this preset's key in the dictionary.
        /// </summary>
        public enSubject StatId;
        /// <summary>기본 기간 단위</summary>
        public enDuration Duration;
        /// <summary>범위면 시작·끝 날짜, 그 밖에는 한 날짜</summary>
        public enPeriod Period;
        /// <summary>외래/입원, 보험구분, 진료실 콤보를 쓸 수 있는지</summary>
        public bool OutIn, UDept, Clinic;
        /// <summary>추가 콤보 1-3을 보이는지</summary>
        public bool EtcAdd1, EtcAdd2, EtcAdd3;
        /// <summary>추가 확인란(ckbAdd), 비급여포함, 검진 시작년도를 보이는지</summary>
        public bool SubCkb, BigubCkb, CheckupBeginYear;
        /// <summary>나이 열 식 (처음 세 글자가 나이)</summary>
        public string SubCol1 = string.Empty, SubCol2 = string.Empty;

        /// <summary>
        /// Builds a new dictionary on every call; FindStatId keeps only the first one.
        /// </summary>
        internal static Dictionary<enSubject, Search_Condi> LoadPresets()
        {
            Dictionary<enSubject, Search_Condi> d = new Dictionary<enSubject, Search_Condi>();
            // Add takes fourteen positional values in the order given by the header comment below.
            // Many neighbouring arguments are bool, so a value placed in the wrong slot still
            // compiles and lands in another field. It stores through the indexer, so a repeated
            // item replaces the earlier entry instead of throwing.
            Action<enSubject, enDuration, enPeriod, bool, bool, bool, bool, bool, bool, bool, bool, bool, string, string> Add =
                (id, dura, period, outIn, udept, clinic, add1, add2, add3, subCkb, bigub, checkupYear, sub1, sub2) =>
                d[id] = new Search_Condi
                {
                    StatId = id, Duration = dura, Period = period, OutIn = outIn, UDept = udept, Clinic = clinic,
                    EtcAdd1 = add1, EtcAdd2 = add2, EtcAdd3 = add3, SubCkb = subCkb, BigubCkb = bigub,
                    CheckupBeginYear = checkupYear, SubCol1 = sub1, SubCol2 = sub2,
                };
            //  항목, 기간, 날짜, 외래/입원, 보험구분, 진료실, 추가1, 추가2, 추가3, 확인란, 비급여, 검진년도, 나이열1, 나이열2
            Add(enSubject.AgeJsManual, enDuration.달, enPeriod.범위, false, true, true, true, false, false, false, false, false, "JS.AGE", "");
            // Example: this item uses a month duration over a date range. It enables the
            // insurance-type and clinic combos and extra combos 1 and 2, and it shows no checkbox
            // and no age column.
            Add(enSubject.PsTimeJsManual, enDuration.달, enPeriod.범위, false, true, true, true, true, false, false, false, false, "", "");
            Add(enSubject.PsJsDateManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.PsDayJsManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.PsIwDateManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.PsTwDateManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.PsSchedManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            // A year item pairs a year duration with a single-year period; IcYearTaxManual,
            // MnYearManual and PsPuHeCenManual use the same pair.
            Add(enSubject.PsNewPuHeCenManual, enDuration.년, enPeriod.년, false, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.JrOrderManual, enDuration.달, enPeriod.범위, true, true, true, true, true, true, false, false, false, "", "");
            Add(enSubject.JrMnameManual, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.JrVacStatManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.JrVacNoteManual, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrMansungManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrSanjungManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrSinjangManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            // JrDisManual is the only item with a second age-column expression, and it also shows
            // the checkbox.
            Add(enSubject.JrDisManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "J.AGE");
            Add(enSubject.JrHyangJungManual, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.IcPaJsDateManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcPerDayManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.IcPerMonthManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.IcEachPerDayManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.IcEachPerMonthManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.IcUdeptSumManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcItemManual, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.IcTwSumManual, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcIwSumManual, enDuration.달, enPeriod.범위, false, false, true, true, false, false, false, false, false, "", "");
            Add(enSubject.IcCreditCardManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcCashReceiptManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcDongManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            // IcMonthTaxManual and IcYearTaxManual are the only items that show the non-insured
            // option. Both also show the checkbox and enable the outpatient/inpatient combo, but
            // not insurance type or clinic.
            Add(enSubject.IcMonthTaxManual, enDuration.달, enPeriod.범위, true, false, false, false, false, false, true, true, false, "", "");
            Add(enSubject.IcYearTaxManual, enDuration.년, enPeriod.년, true, false, false, false, false, false, true, true, false, "", "");
            Add(enSubject.CgMonthManual, enDuration.달, enPeriod.범위, true, false, false, false, false, false, true, false, false, "", "");
            Add(enSubject.CgEachMonthManual, enDuration.달, enPeriod.범위, true, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.CgDisManual, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.CgJinryoManual, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.CgOrderManual, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            // MnDayManual is the only item with a day duration and a single-day period.
            // MnWeekManual, just below, is the only item with a week duration, and it still uses a
            // range.
            Add(enSubject.MnDayManual, enDuration.일, enPeriod.일, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.MnWeekManual, enDuration.주, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.MnMonthManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.MnYearManual, enDuration.년, enPeriod.년, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.MnWardRateManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcJaboSumManual, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrMonthGun, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.UsOrderManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.CgJungAekManual, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.JrJusaManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrHangManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.IcGamAekManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.PsPuHeCenManual, enDuration.년, enPeriod.년, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.CgEachWeekManual, enDuration.달, enPeriod.범위, true, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.PsJsPrescripManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            // LifeTurningManual is the only item that shows the checkup start-year field.
            Add(enSubject.LifeTurningManual, enDuration.달, enPeriod.범위, false, true, false, true, false, false, false, false, true, "", "");
            Add(enSubject.PsAdmGradeManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.JrWaitManual, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.CgDrgManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.PsAdrgManual, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcVatMonthManual, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.CgJbManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.IcNoclaimDate, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.JrJindanseoManual, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.JrNgyManual, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.PsFollowUp, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.IcCswManual, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.CgDis2Manual, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.IcPtGroupManual, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.evalhyp, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evalhyp_month, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evaldia, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evaldia_month, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.PSMobileJSManual, enDuration.달, enPeriod.범위, false, false, true, true, false, false, false, false, false, "", "");
            Add(enSubject.JrDefiniteStat, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.DeliverySCHE, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            // Both checkup items enable none of the combos, extras or checkboxes.
            Add(enSubject.Checkup, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.CheckupPeriod, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            return d;
        }
    }

    /// <summary>검진 통계의 추가 조건</summary>
    public class CheckupSearchOption
    {
        /// <summary>
        /// These three fields have no initializer, so they start as null.
        /// </summary>
        public string WorkplaceAreaCodeId;
        public string StatusCodeId;
        public string DoctorId;
    }

    /// <summary>검진 조건 콤보의 순서 → 코드</summary>
    public class YSRCheckupManager
    {
        /// <summary>사업장 구분: 0 전체 → "0", 이후 없음·직장·지역·공교·의료급여 = 73..77</summary>
        public static string GetWorkplaceAreaCodeId(int aIndex)
        {
            // Index 1 gives "73" and 5 gives "77". Nothing caps the upper end, so 6 gives "78".
            return aIndex <= 0 ? "0" : Convert.ToString(72 + aIndex);
        }

        /// <summary>
        /// Indexed by combo position; position 0 stands for all statuses.
        /// </summary>
        private static readonly string[] m_StatusCodes = { "0", "45", "46", "47", "48", "202", "49" };

        /// <summary>검진 상태: 전체 "0", 접수 45, 입력중 46, 입력완료 47, 출력완료 48, 전송완료 202, 생성완료 49</summary>
        public static string GetStatusCodeId(int aIndex)
        {
            // Negative or out-of-range positions give "0", the same as position 0. For example, 5
            // gives "202", and 7 or more gives "0".
            return aIndex <= 0 || aIndex >= m_StatusCodes.Length ? "0" : m_StatusCodes[aIndex];
        }
    }
}
