using System;
using System.Collections.Generic;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 조회 조건 (메인 화면이 채우고 조회 클래스·출력이 읽는다)</summary>
    public class YSRStatSearchCondi
    {
        public enSubject StatId;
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
        public bool SubCkb, BigubCkb, Bohun, rbStandEdc;
        public bool cbAddSear1, cbAddSear2, rbAddSearDw1, rbAddSearDw2, rbAddSearUp1, rbAddSearUp2;
        public int cbxPgWeek, cbxAddSear1, intCheckupBeginYear;
        public CheckupSearchOption CheckupSearchOption;
        /// <summary>수납 구분 (출력 머리글)</summary>
        public string IBGbn = string.Empty;
        /// <summary>계산 방식 (0, 1)</summary>
        public int EDGbn;

        private static Dictionary<enSubject, Search_Condi> m_Presets;

        /// <summary>통계 항목의 조건 화면 설정 (모르는 항목이면 null)</summary>
        public Search_Condi FindStatId(enSubject aStatId)
        {
            if (m_Presets == null) m_Presets = Search_Condi.LoadPresets();
            Search_Condi condi;
            return m_Presets.TryGetValue(aStatId, out condi) ? condi : null;
        }
    }

    /// <summary>통계 항목마다의 조건 화면 설정: 기본 기간, 보일 입력, 나이 열 식</summary>
    public class Search_Condi
    {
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

        internal static Dictionary<enSubject, Search_Condi> LoadPresets()
        {
            Dictionary<enSubject, Search_Condi> d = new Dictionary<enSubject, Search_Condi>();
            Action<enSubject, enDuration, enPeriod, bool, bool, bool, bool, bool, bool, bool, bool, bool, string, string> Add =
                (id, dura, period, outIn, udept, clinic, add1, add2, add3, subCkb, bigub, checkupYear, sub1, sub2) =>
                d[id] = new Search_Condi
                {
                    StatId = id, Duration = dura, Period = period, OutIn = outIn, UDept = udept, Clinic = clinic,
                    EtcAdd1 = add1, EtcAdd2 = add2, EtcAdd3 = add3, SubCkb = subCkb, BigubCkb = bigub,
                    CheckupBeginYear = checkupYear, SubCol1 = sub1, SubCol2 = sub2,
                };
            //  항목, 기간, 날짜, 외래/입원, 보험구분, 진료실, 추가1, 추가2, 추가3, 확인란, 비급여, 검진년도, 나이열1, 나이열2
            Add(enSubject.jsage, enDuration.달, enPeriod.범위, false, true, true, true, false, false, false, false, false, "JS.AGE", "");
            Add(enSubject.jstime, enDuration.달, enPeriod.범위, false, true, true, true, true, false, false, false, false, "", "");
            Add(enSubject.jsday, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.dayjs, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.admin, enDuration.달, enPeriod.범위, false, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.retire, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.schedule, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.newphoulist, enDuration.년, enPeriod.년, false, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.jsorder, enDuration.달, enPeriod.범위, true, true, true, true, true, true, false, false, false, "", "");
            Add(enSubject.doctmeno, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.joza, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.vaccinate_note, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.manson, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.load, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.sinjang, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.disage, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "J.AGE");
            Add(enSubject.hyangjung, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.incomeday, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.incomeperday, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.incomepermonth, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.income, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.incomemonth, enDuration.달, enPeriod.범위, true, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.incomesum, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.income_it, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.tw, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.iw, enDuration.달, enPeriod.범위, false, false, true, true, false, false, false, false, false, "", "");
            Add(enSubject.incomeci, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.cash, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.dong, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.monthsm, enDuration.달, enPeriod.범위, true, false, false, false, false, false, true, true, false, "", "");
            Add(enSubject.yearsm, enDuration.년, enPeriod.년, true, false, false, false, false, false, true, true, false, "", "");
            Add(enSubject.chetic, enDuration.달, enPeriod.범위, true, false, false, false, false, false, true, false, false, "", "");
            Add(enSubject.chetic_month, enDuration.달, enPeriod.범위, true, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.chetic_disease, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.chetic_jin, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.chetic_order, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.day, enDuration.일, enPeriod.일, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.week, enDuration.주, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.month, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.year, enDuration.년, enPeriod.년, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.pa_hang, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.ja_cob, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.jsmongu, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.month_old, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.chetic_payres, enDuration.달, enPeriod.범위, true, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.jusa, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.hangmok, enDuration.달, enPeriod.범위, false, true, true, false, false, false, true, false, false, "", "");
            Add(enSubject.incomegam, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.phouproper, enDuration.년, enPeriod.년, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.chetic_day, enDuration.달, enPeriod.범위, true, true, false, false, false, false, false, false, false, "", "");
            Add(enSubject.presprint, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.lifetime, enDuration.달, enPeriod.범위, false, true, false, true, false, false, false, false, true, "", "");
            Add(enSubject.admgrade, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.wait, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.chetic_drg, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.adrg, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.vat, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.cjb_tuit, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.bcg, enDuration.달, enPeriod.범위, false, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.NGY, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.VMT, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.fu, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.csw, enDuration.달, enPeriod.범위, true, false, true, false, false, false, false, false, false, "", "");
            Add(enSubject.dischetic, enDuration.달, enPeriod.범위, false, false, false, true, true, false, false, false, false, "", "");
            Add(enSubject.incomeper, enDuration.달, enPeriod.범위, true, true, true, true, false, false, false, false, false, "", "");
            Add(enSubject.evalhyp, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evalhyp_month, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evaldia, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.evaldia_month, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.mobile, enDuration.달, enPeriod.범위, false, false, true, true, false, false, false, false, false, "", "");
            Add(enSubject.jlmed, enDuration.달, enPeriod.범위, true, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.gbm, enDuration.달, enPeriod.범위, false, true, true, false, false, false, false, false, false, "", "");
            Add(enSubject.checkup, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            Add(enSubject.checkup_period, enDuration.달, enPeriod.범위, false, false, false, false, false, false, false, false, false, "", "");
            return d;
        }
    }

    /// <summary>검진 통계의 추가 조건</summary>
    public class CheckupSearchOption
    {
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
            return aIndex <= 0 ? "0" : Convert.ToString(72 + aIndex);
        }

        private static readonly string[] m_StatusCodes = { "0", "45", "46", "47", "48", "202", "49" };

        /// <summary>검진 상태: 전체 "0", 접수 45, 입력중 46, 입력완료 47, 출력완료 48, 전송완료 202, 생성완료 49</summary>
        public static string GetStatusCodeId(int aIndex)
        {
            return aIndex <= 0 || aIndex >= m_StatusCodes.Length ? "0" : m_StatusCodes[aIndex];
        }
    }
}
