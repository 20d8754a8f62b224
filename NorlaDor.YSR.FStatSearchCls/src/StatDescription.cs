/*
 * Returns the Korean help text shown for a statistics screen, chosen by the subject value passed
 * in. The single static method switches on a NorlaDor.YSR.YSRComClass.enSubject value, stores the
 * matching fixed literal in a local and returns it after the switch. Nothing is cached or shared
 * between calls, so calls can come in any order. Any value without its own case gets a short
 * generic text, so the result is never null or empty. The texts only describe filters and
 * formulas; no figure they mention is computed here.
 */
using System;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Has no fields or instance members, so callers use the static method directly. The class is
    /// not marked static, so it can still be instantiated, but an instance adds nothing.
    /// </summary>
    public class StatDescription
    {
        /// <summary>
        /// Maps one subject value to its help text. Every branch assigns a constant literal, so
        /// repeated calls with the same value return equal strings.
        /// </summary>
        public static String GetStatDescription(NorlaDor.YSR.YSRComClass.enSubject aStatId)
        {
            // Starts empty, but every case and the default overwrite it before the return, so this
            // start value is never what comes back.
            String FDescription = String.Empty;

            // Each case assigns and then breaks, because C# forbids falling through from a
            // non-empty case. Adding a subject means adding a whole case with its own break. Case
            // order does not matter, but each enum value may appear only once, or the switch will
            // not compile.
            switch (aStatId)
            {
                // Every text opens with the ▣ marker and mostly describes a statistic over the
                // date range the user picks. This one groups visiting patients by age band.
                case NorlaDor.YSR.YSRComClass.enSubject.AgeJsManual:
                    FDescription = "▣ 선택한 기간동안 내원한 환자를 연령대별로 구분하여 보여주는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsTimeJsManual:
                    FDescription = "▣ 선택한 기간동안 내원한 환자를 시간대별로 구분하여 보여주는 통계 입니다.";
                    break;
                // This text also tells the user that the enlarged view offers extra search
                // options.
                case NorlaDor.YSR.YSRComClass.enSubject.PsJsDateManual:
                    FDescription = "▣ 선택한 기간동안 내원한 환자를 조회할 수 있는 통계 입니다. 크게보기를 선택하시면 추가적인 검색을 하실 수 있습니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsDayJsManual:
                    // An embedded \n starts a new paragraph. That paragraph warns that the lower
                    // grid counts a repeat patient once, so its totals can be lower than the upper
                    // grid's.
                    FDescription = "▣ 선택한 기간동안 내원한 환자를 요일별로 구분하여 보여주는 통계 입니다. 기본 조건은 일 ~ 토입니다. \n하단의 통계에서는 중복된 환자는 1명으로 표시되어 상단 통계의 숫자와는 차이가 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsIwDateManual:
                    // The first paragraph warns that the system date must match the real date for
                    // correct figures. The last one says that checking "current inpatients"
                    // ignores the date range.
                    FDescription = "▣ 시스템날짜를 실제 오늘날짜로 변경하셔야 올바를 통계치를 보실 수 있습니다.\n\n선택한 기간동안 입원등록된 환자의 정보를 보여주는 통계 입니다.\n\n현재입원환자를 체크 하시면 기간에 상관없이 현재 입원하고 있는 모든 환자가 조회됩니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsTwDateManual:
                    // According to this text, only discharges whose discharge payment has been
                    // taken are listed.
                    FDescription = "▣ 선택한 기간동안 퇴원처리된 환자의 정보를 보여주는 통계 입니다. 퇴원수납을 하셔야만 조회가됩니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsSchedManual:
                    // Reservations count as kept when a reservation made at the outpatient desk is
                    // later received as a reserved visit.
                    FDescription = "▣ 선택한 기간동안 예약환자수와 실제 방문했는지 여부를 보여주는 통계 입니다. 외래접수실에서 예약등록한 환자를 예약접수한 경우 예약이행으로 처리합니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsNewPuHeCenManual:
                    // This is a public health centre report. In its example, one patient admitted
                    // and discharged in the same period counts twice. A stay that spans a year
                    // boundary is split at year end, and the current year is counted only up to
                    // the system date.
                    FDescription = "▣ 시스템날짜를 실제 오늘날짜로 변경하셔야 올바른 통계치를 보실 수 있습니다. \n\n보건소에서 1, 2차 병원에 요청하는 선택기간 동안 급여종류별 통계 자료입니다. \n\n1. 외래환자수 : 환자의 총방문횟수 \n2. 입/퇴원환자수 : 입/퇴원한 환자 수의 합계(예:한 환자가 같은 달(년) 입원과 퇴원을 했다면 2명으로 책정.) \n3. 총입원재원일수 : 입원 하고있거나 했던 입원기간의 합계(예:2006년 입원환자가 2007년까지 입원하고 있을 경우 2007년의 입원기간은 2007년 01월 01일부터 시스템날짜까지 책정 2006년은 2006년 12월 31일까지 책정, 월은 해당월의 1일부터 말일까지 책정)";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsPuHeCenManual:
                    // The text uses a sample search year and defines seven indicators against the
                    // years around it. Examples are inpatients on hand at the start and end of the
                    // year, and distinct outpatients versus total outpatient visits.
                    FDescription = "▣ 보건소에서 2차 병원에 요청하는 통계 자료입니다. 검색년도를 2004년으로 한 경우 \n\n1. 전년말 현재 입원환자 수   : 2003년 12월 31일 ~2004년 1월1일 에 입원중인 환자수 \n2. 연도중 신입원 환자 실인원 :  최초내원일이 2004년 이면서 입원을 한 환자수 \n3. 연도중 퇴원환자 실인원 수 :  2004년 중복 퇴원환자 제외한 실 퇴원 환자수 \n4. 연도말 현재 입원환자 수   :  2004년 12월31일 ~ 2005년 1월1일에 입원중인 환자수 \n5. 연도중 입원환자 연인원 수 :  2004년 입원환자들의 재원기간 (A환자입원일수+B환자입원일수) \n6. 연도중 외래환자 실인원 수 :  2004년 외래 실제 환자 수 \n7. 연도중 외래환자 연인원 수 :  2004년 외래 총 진료 횟수";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrOrderManual:
                    FDescription = "▣ 선택한 기간동안 사용한 처방의 투여량, 총액, 환자들을 확인할 수 있는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrMnameManual:
                    FDescription = "▣ 선택한 기간동안의 약품의 사용량을 제약사 별로 구분하여 보여주는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrVacStatManual:
                    FDescription = "▣ 선택한 기간동안 접종된 예방주사를 보여주는 통계 입니다. 예방주사별로 접종횟수를 보여줍니다. 예방주사를 선택하면 예방주사를 맞은 환자의 리스트가 아랫부분에 표시가 됩니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrVacNoteManual:
                    FDescription = "▣ 선택한 기간동안 예방주사를 맞은 환자를 보여주는 통계 입니다. 주로 보건소 제출용으로 사용합니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrMansungManual:
                    // The text names one fee code that marks chronic disease management. Only
                    // patients billed with that code are described as included.
                    FDescription = "▣ 진료실에서 만성질환관리료(AH200)을 사용한 환자를 보여주는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrSanjungManual:
                    FDescription = "▣ 선택한 기간동안 본인부담금 산정특례로 진료를 한 환자들을 확인할 수 있는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrSinjangManual:
                    // Dialysis patients are found by two order codes named in the text, one for
                    // health insurance and one for medical aid.
                    FDescription = "▣ 본인부담금 산정특례 중 신장투석을 실시한 환자들을 확인할 수 있는 통계 입니다. 건강보험은 O7020, 의료급여 환자는 O9991 처방이 있는 환자가 검색이 됩니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrDisManual:
                    // Describes a three-step drill-down: main diagnosis, then the age bands of
                    // that diagnosis, then the patients of the chosen band.
                    FDescription = "▣ 선택한 기간 동안의 진료내역을 주상병별로 분류하고 상병을 선택하면 상병이 발생한 환자의 연령대별로 구분이 됩니다. 연령대를 선택하면 이 연령대의 환자가 우측에 나타납니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrHyangJungManual:
                    FDescription = "▣ 선택한 기간 동안에 사용된 향정약품의 투여량, 총액, 환자들을 조회할 수 있는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcPaJsDateManual:
                    // Average cost is the insured total divided by visits. For example, 300,000
                    // insured over 6 visits gives 50,000 per visit. The insured total here
                    // excludes non-insured amounts.
                    FDescription = "▣ 선택한 기간 동안에 내원한 환자별로 급여총액,비급여총액, 평균진료비, 내원횟수를 조회하는 통계 입니다. 이 통계를 활용하시면 요양기관에 기여수익이 높은 환자들을 확인하실 수 있습니다. \n\n급여총액: 비급여총액을 제외한 보험급여 총액 \n비급여총액: 비급여 총액 \n평균진료비: 급여 총액/내원횟수";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcPerDayManual:
                    // The claim amount is the insured total minus the patient share, so 100,000
                    // insured with a 30,000 share gives a 70,000 claim. Unpaid or refunded amounts
                    // for patients who had no treatment are left out, which is why the text warns
                    // that figures can differ from the reception closing.
                    FDescription = "▣ 요양기관의 하루매출을 보험구분별로 보여주는 통계 입니다. 일일수입통계에서는 진료를 받지 않은 환자의 미수/환불 처리는 집계되지 않습니다.(접수실 마감과 차이가 있습니다) \n진료실별, 진료과별, 담당의별로 구분하여 통계를 조회하실 수 있습니다. \n\n총진료비: 비급여총액을 포함한 보험급여총액 \n급여총액: 비급여총액을 제외한 보험급여총액 \n청구액: 급여 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n진료수납액: 환자에게 받은 영수액(본인부담금+비급여+미수환불) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n초진수: 초진 진찰료 환자 내원 횟수 \n재진수: 재진 진찰료 환자 내원 횟수 \n인원계: 초진수+재진수 \n방문당 진료비: 급여총액/인원계 \n방문당 청구액: 청구액/ 인원계 \n현급 수납액: 현금으로 수납한 금액 \n카드수납액: 신용카드로 수납한 금액 \n현금영수증수납액: 현금 수납액 중 의사랑 프로그램으로 현금영수증을 발행한 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcPerMonthManual:
                    // The monthly text repeats the daily definitions but drops the cash-receipt
                    // column.
                    FDescription = "▣ 요양기관의 한달동안의 매출을 보험구분별로 보여주는 통계 입니다. 월수입통계에서는 진료를 받지 않은 환자의 미수/환불 처리는 집계되지 않습니다.(접수실 마감과 차이가 있습니다) \n진료실별, 진료과별, 담당의별로 구분하여 통계를 조회하실 수 있습니다. \n\n총진료비: 비급여총액을 포함한 보험급여총액 \n급여총액: 비급여총액을 제외한 보험급여총액 \n청구액: 급여 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n진료수납액: 환자에게 받은 영수액(본인부담금+비급여+미수환불) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n초진수: 초진 진찰료 산정 환자 내원 횟수 \n재진수: 재진 진찰료 산정 환자 내원 횟수 \n인원계: 초진수+재진수 \n방문당 진료비: 급여총액/인원계 \n방문당 청구액: 청구액/ 인원계 \n현급 수납액: 현금으로 수납한 금액 \n카드수납액: 신용카드로 수납한 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcEachPerDayManual:
                    // This is a per-day trend with a graph. The per-month variant below drops the
                    // claim amount and per-visit claim definitions.
                    FDescription = "▣ 선택한 기간동안의 매출을 일자별로 어떻게 변화되었는지 확인 할 수 있는 통계입니다. 그래프를 이용하시면 요양기관의 매출변화를 한눈에 보실 수 있습니다. 일별 수입통계에서는 진료를 받지 않은 환자의 미수/환불 처리는 집계 되지 않습니다.(접수실 마감과 차이가 있습니다) \n\n초진인원: 초진 진찰료 산정 환자 내원 횟수 \n재진인원: 재진 진찰료 산정 환자 내원 횟수 \n인원계: 초진인원 + 재진인원 \n총진료비: 비급여총액을 포함한 보험급여총액 \n급여총액: 비급여총액 제외한 보험급여총액 \n청구액: 급여 총액 중 공간으로 청구하는 금액(보험급여총액 - 본인부담금) \n진료수납액: 환자에게 받은 영수액(본인부담금+비급여+미수환불) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n방문당진료비: 급여총액/인원계 \n방문당청구액: 청구액/인원계 \n현금수납액: 현금으로 수납한 금액 \n카드수납액: 신용카드로 수납한 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcEachPerMonthManual:
                    FDescription = "▣ 선택한 기간동안의 매출을 월별로 어떻게 변화되었는지 확인 할 수 있는 통계입니다. 그래프를 이용하시면 요양기관의 매출 변화를 한눈에 보실 수 있습니다. 월별 수입통계에서는 진료를 받지 않은 환자의 미수/환불 처리는 집계 되지 않습니다.(접수실 마감과 차이가 있습니다) \n\n초진인원: 초진 진찰료 산정 환자 내원 횟수 \n재진인원: 재진 진찰료 산정 환자 내원 횟수 \n인원계: 초진인원 + 재진인원 \n총진료비: 비급여총액을 포함한 보험급여총액 \n급여총액: 비급여총액 제외한 보험급여총액 \n진료수납액: 환자에게 받은 영수액(본인부담금+비급여+미수환불) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n방문당진료비: 급여총액/인원계";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcUdeptSumManual:
                    FDescription = "▣ 진료과 / 담당의별로 보험구분에 따라 매출 현황을 조회할 수 있는 통계 입니다. \n총진료비: 보험급여 총액(비급여 제외) \n비급여: 비급여 총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcItemManual:
                    // Income is grouped by the item assigned to each order in the base data. The
                    // text says the facility-type surcharge is not included.
                    FDescription = "▣ 요양기관의 수입을 항목별로 구분하여 확인할 수 있는 통계 입니다.기초자료에 등록된 처방의 항목에 따라 구분하여 표시됩니다. 항목별 진료실적 통계에는 종별가산금이 포함되지 않은 금액 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcTwSumManual:
                    // Average stay is the number of treated inpatient days divided by discharged
                    // patients. Daily revenue per head is per-head revenue divided by that
                    // average. For example, 40 days over 4 patients gives 10, and 2,000,000 over 4
                    // patients gives 500,000 per head and 50,000 per day.
                    FDescription = "▣ 선택한 기간동안 퇴원처리 된 환자의 전 입원 기간의 진료수입을 조회하는 통계 입니다. \n<수납시 포함된 미수/환불금액은 포함되지 않습니다.> \n\n평균 재원일수: 진료내역이 입력된 입원일 수/ 퇴원 환자 수 \n1인당 평균 수입: 급여총액 + 비급여 총액/ 퇴원 환자 수 \n1인당 일일 평균 수입:1인당 평균 수입/ 평균 재원일수 \n입원 총수입: 급여총액 + 비급여 총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcIwSumManual:
                    // Uses the same formulas as the discharge text, but for patients admitted in
                    // the range. Such patients appear only after an interim or discharge payment.
                    FDescription = "▣ 선택한 기간동안 입원 등록 된 환자의 진료수입을 조회하는 통계 입니다.중간 수납 또는 퇴원 수납을 한 경우에만 통계에 포함됩니다. \n<수납시 포함된 미수/환불금액은 포함되지 않습니다.> \n\n평균 재원일수: 진료내역이 입력된 입원일 수/ 퇴원 환자 수 \n1인당 평균 수입: 급여총액 + 비급여 총액/ 퇴원 환자 수 \n1인당 일일 평균 수입: 1인당 평균 수입/ 평균 재원일수 \n입원 총수입: 급여총액 + 비급여 총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcCreditCardManual:
                    FDescription = "▣ 수납시 신용카드를 이용한 경우 결제 내역을 확인할 수 있는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcCashReceiptManual:
                    FDescription = "▣ 의사랑 프로그램을 이용하여 현금영수증을 발급한 경우 발급내역을 확인할 수 있는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcDongManual:
                    // The text says the region comes from the postal code in the patient's
                    // address.
                    FDescription = "▣ 선택한 기간동안 내원한 환자들을 지역별로 구분하여 조회하는 통계입니다. 지역별매출 통계는 환자의 주소에 있는 우편번호를 기준으로 조회가 됩니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcMonthTaxManual:
                    // Tax figures use calculated receipts, not actual payments, so unpaid and
                    // refunded amounts are not reflected. Column definitions are listed twice,
                    // once without and once with non-insured amounts.
                    FDescription = "▣ 한달동안의 요양기관 매출에 대한 정보를 확인할 수 있습니다. 월간세무통계는 의사랑프로그램에 입력된 자료를 가지고 계산하기 때문에 실제 요양기관의 매출과 차이가 발생할 수 있습니다. 차등지수 차감액이나 보험청구 삭감등의 금액은 반영되지 않았습니다.월간 세무 통계는 환자의 실수납액이 아닌 계산 영수액을 기준으로 집계하고 있습니다.(미수나 환불이 반영되지 않습니다) \n\n인원: 해당 보험자격 환자의 내원 횟수 \n비급여 제외시) \n청구액: 급여 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n총진료비: 보험급여총액 \n비급여 포함시) \n청구액: 급여 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n총진료비: 보험급여총액 + 비급여총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcYearTaxManual:
                    FDescription = "▣ 일년간의 요양기관 매출에 대한 정보를 확인할 수 있습니다. 년간세무통계는 의사랑프로그램에 입력된 자료를 가지고 계산하기 때문에 실제 요양기관의 매출과 차이가 발생할 수 있습니다. 연간 세무 통계는 환자의 실수납액이 아닌 계산 영수액을 기준으로 집계하고 있습니다.(미수나 환불이 반영되지 않습니다) \n\n인원: 해당 보험자격 환자의 내원 횟수 \n비급여 제외시) \n영수액: 보험급여총액 \n\n비급여 포함시) \n영수액: 보험급여총액 + 비급여 총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcJaboSumManual:
                    // Income is split by car insurance company, with head count, total, claim and
                    // non-insured columns.
                    FDescription = "▣ 자동차보험 회사별 수입을 조회하는 통계입니다. 보험사별로 환자의 금액을 조회할 수 있습니다. \n\n조합명칭: 자동차 보험회사 이름 \n인원수: 해당 보험사로 접수된 환자수 \n총진료비: 보험급여 총액 \n청구액: 보험급여 총액 중 보험사로 청구하는 금액 \n비급여: 비급여총액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgMonthManual:
                    // This case and the next four describe statistics built from submitted
                    // insurance claims rather than from treatment records.
                    FDescription = "▣ 보험청구된 청구서를 조회하는 통계입니다. 보험구분별로 건수및 금액을 조회할 수 있습니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgEachMonthManual:
                    FDescription = "▣ 보험청구된 자료를 기준으로 지정된 기간동안의 청구내역을 월별로 비교할 수 있는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgDisManual:
                    FDescription = "▣ 보험청구된 자료를 기준으로 지정된 청구월의 병명빈도와 환자를 조회할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgJinryoManual:
                    FDescription = "▣ 보험청구된 자료를 기준으로 환자 명세서별 총진료비와 청구액을 볼수 있는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgOrderManual:
                    FDescription = "▣ 보험청구된 자료를 기준으로 처방별 총건수와 가격을 확인할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.MnDayManual:
                    // The four management report texts share the same definitions and differ only
                    // in period. Per-visit cost is sales divided by count, so 1,000,000 over 40
                    // visits gives 25,000.
                    FDescription = "▣ 요양기관의 현황을 한눈에 볼수 있는 일일경영보고서 입니다. \n\n건수: 내원 횟수 \n매출: 보험급여 총액 + 비급여 총액 \n보험: 보험급여 총액 \n비급여: 비급여 총액 \n방문당 진료비 : 매출/ 건수 \n신환기준: 최초 내원일 기준";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.MnWeekManual:
                    FDescription = "▣ 요양기관의 현황을 한눈에 볼수 있는 주간경영보고서 입니다. \n\n건수: 내원 횟수 \n매출: 보험급여 총액 + 비급여 총액 \n보험: 보험급여 총액 \n비급여: 비급여 총액 \n방문당 진료비 : 매출/ 건수 \n신환기준: 최초 내원일 기준";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.MnMonthManual:
                    FDescription = "▣ 요양기관의 현황을 한눈에 볼수 있는 월간경영보고서 입니다. \n\n건수: 내원 횟수 \n매출: 보험급여 총액 + 비급여 총액 \n보험: 보험급여 총액 \n비급여: 비급여 총액 \n방문당 진료비 : 매출/ 건수 \n신환기준: 최초 내원일 기준";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.MnYearManual:
                    FDescription = "▣ 요양기관의 현황을 한눈에 볼수 있는 연간경영보고서 입니다. \n\n건수: 내원 횟수 \n매출: 보험급여 총액 + 비급여 총액 \n보험: 보험급여 총액 \n비급여: 비급여 총액 \n방문당 진료비 : 매출/ 건수 \n신환기준: 최초 내원일 기준";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.MnWardRateManual:
                    // The text compares beds registered in settings with current inpatients. The
                    // rate itself is not computed here.
                    FDescription = "▣ 의사랑에 등록된 병상수 대비 입원환자 수를 계산합니다. \n\n입원중 환자수: 입원 내원일이 생성된 환자 수 \n병상가동률: 환경설정에 등록된 병상 수 / 입원 중 환자 수 * 100";
                    break;
                // This case name has no Manual suffix; use it as it stands. Per-case cost and
                // per-case claim divide the insured total and the claim by the visit count.
                case NorlaDor.YSR.YSRComClass.enSubject.JrMonthGun:
                    FDescription = "▣ 진료내역을 기준으로 지정된 기간동안의 월별 건수를 조회하는 통계입니다. 보험구분별로 건수 및 금액을 조회할 수 있습니다. \n\n급여총액: 비급여총액 제외한 보험급여총액 \n청구액: 급여 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n진료수납액: 환자에게 받은 영수액 \n본인부담금: 급여 총액 중 환자가 부담하는 금액 \n비급여: 비급여 총액 \n건수: 내원횟수 \n건당진료비: 급여총액/건수 \n건당청구액: 청구액/건수";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrHangManual:
                    // The text lists the drug-efficacy class codes counted as antibiotics. It
                    // explains that one whole class is included, so the rate can differ from the
                    // national review agency's figure.
                    FDescription = "▣ 내원일 중 항생제를 처방한 내원일의 비율을 계산하였습니다. \n의사랑 통계에서는 약효능 구분이 (611~615,618,619,621,625,629)인 약품을 항생제로 구분하였습니다. \n심평원에서는 약효능 구분 629중 퀴놀론제제만 항생제로 구분하였으나 의사랑에서는 별도 구분할 수 없어 629전체를 항생제로 검색을 하기 때문에 심평원의 항생제 처방률가 차이가 발생할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrJusaManual:
                    // All orders registered as injections are counted, so the rate can differ from
                    // an official rate that excludes items such as insulin.
                    FDescription = "▣ 내원일 중 주사제 처방이 있는 내원일의 비율을 계산하였습니다. \n의사랑 통계에서는 주사로 등록된 모든 처방을 계산하므로 인슐린등을 제외한 심평원의 주사제 처방률과 차이가 발생할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.UsOrderManual:
                    FDescription = "▣ 사용자 정의 통계는 요양기관에서 필요한 통계를 사용자가 직접 구성을 하는 기능입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcGamAekManual:
                    // Receipt is the patient share plus the non-insured total minus the discount.
                    // For example, 10,000 + 20,000 − 5,000 gives 25,000. Only discounts that were
                    // explicitly applied count.
                    FDescription = "▣ 선택한 기간동안 감액 처리한 환자의 현황을 조회하는 통계 입니다. 감액을 지정하여 할인 한것만 집계가 됩니다. \n\n급여총액: 보험급여 총액 \n청구액: 총액 중 공단으로 청구하는 금액(보험급여총액 - 본인부담금) \n영수액: 본인부담금 + 비급여총액 - 감액 \n본인부담금: 급여 총액 중 환자가 부담하는 금액\n비급여총액: 비급여 총액 \n감액: 할인 처리된 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgEachWeekManual:
                    FDescription = "▣ 주 단위 청구를 하는 요양기관에서 청구내역을 확인하기 위한 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsJsPrescripManual:
                    FDescription = "▣ 요양기관에서 발급한 원외처방에 대한 환자 및  발급 건수에 대한 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.LifeTurningManual:
                    // Lists patients aged 40 or over born in even or odd years for periodic
                    // check-ups, or patients of a given age. A second ▣ paragraph covers the
                    // check-up visit year setting.
                    FDescription = "▣ 정기적인 건강검진 대상 또는 생애전환기 등 만 40세 이상 짝수년 또는 홀수년 출생 환자 리스트나 특정 나이의 환자 리스트를 조회하는 기능입니다.\n\n▣ 검진내원일 조회년도설정을 통해 대상환자의 과거검진내원 정보를 확인할 수 있습니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsAdmGradeManual:
                    // Per the text, the daily count is existing inpatients plus new admissions
                    // minus new admissions discharged the same day. With 20 existing, 3 admitted
                    // and 1 of those discharged that day, the count is 22. Day-ward patients count
                    // as admitted and discharged on the same day.
                    FDescription = "▣ 요양병원 분기별 입원료 차등제 적용을 위한 환자수를 산정하기 위한 통계입니다.\n환자 수 = 기존 재원 환자 수 + (금일 새로 입원한 환자 수 - 퇴원과 중복된 새로 입원한 환자 수)\n(입원과 퇴원이 같은 날에 이루어진 경우에는 재원 일수에서 제외)\n입원만 이루어진 경우 : 기존 재원환자 수 + 금일 새로 입원한 환자 수\n퇴원만 이루어진 경우 : 기존 재원환자 수\n입원환자 = 퇴원환자  : 기존 재원환자 수\n입원환자 > 퇴원환자  : 기존 재원환자 수 + 금일 새로입원한 환자 수 - 퇴원과 중복된 입원환자 수\n입원환자 < 퇴원환자  : 기존 재원환자 수\n\n※요양병원입원료통계는 병원내원일 진료데이터 기준으로 추출한 데이터이므로 정확하지 않을수 있습니다.또한 낮병동입원환자는 당일 입원하여 퇴원한 환자로 산정하였습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PsAdrgManual:
                    FDescription = "▣ 선택한 기간동안 입원한 환자를 ADRG 번호 별로 구분하여 보여주는 통계입니다.\n환자평가표 작성 후 ADRG번호 가져오기를 하셔야만 통계가 조회됩니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgJbManual:
                    // The text restricts the range to periods after a fixed starting month, but
                    // this code enforces nothing.
                    FDescription = "▣ 선택한 기간(단, 2013년 7월 이후) 동안 보험 청구된 자료를 기준으로 자동차 보험회사별 청구 금액 및 환자 리스트를 보여주는 통계 입니다. ";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcVatMonthManual:
                    // Covers only visits flagged for value-added tax in the consultation room.
                    // Here the insured total includes both insured and non-insured amounts.
                    FDescription = "▣ 선택한 기간 동안 부가세 내원일에 대한 수입을 조회할 수 있는 통계입니다.\n진료실에서 부가세 내원일로 처리한 내역이 표시됩니다. \n\n인원: 부가세 대상자의 내원횟수 \n급여총액: 총진료비(보험+비보험) \n진료수납액: 환자에게 받은 영수액 \n현금수납액: 현금으로 수납한 금액 \n카드수납액: 신용카드로 수납한 금액 \n현금영수증수납액: 현금 수납액 중 의사랑 프로그램으로 현금 영수증을 발행한 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgDrgManual:
                    FDescription = "▣ 선택한 기간 동안 DRG로 청구한 환자를 DRG번호 별로 구분하여 보여주는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcNoclaimDate:
                    FDescription = "▣ 선택한 기간의 비청구 내원일에 대한 수입을 조회할 수 있는 통계 입니다. 진료실에서 내원일을 비청구 처리한 내역이 표시됩니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrJindanseoManual:
                    FDescription = "▣ 선택한 기간 동안 발행한 진단서(증명서)를 조회하는 통계 입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrNgyManual:
                    FDescription = "▣ 선택한 기간 중 수납방법이 일반가와 보험가 비급여인 처방을 조회 하는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcCswManual:
                    // Income is split between the two near-poverty classes, with the same column
                    // set as the other insurance-type texts.
                    FDescription = "▣ 차상위 1종, 2종 환자에 대한 수입을 조회 하는 통계 입니다. 차상위 종별로 환자의 금액을 조회 할 수 있습니다. \n\n인원수: 기간동안 내원한 환자수\n총진료비: 비급여를 제외한 보험 총 진료비\n청구액: 총 진료비 중 공단으로 청구하는 금액\n비급여: 비급여 금액\n본인부담금: 총 진료비 중 본인이 부담하는 금액\n진료수납액: 환자가 실제 납부한 금액";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CgDis2Manual:
                    // Head count is distinct patients, not statements. Averages divide sums by
                    // that count, so 30 visit days over 10 patients gives 3 days per patient.
                    FDescription = "▣ 보험청구된 자료를 기준으로 지정된 청구월의 병명 빈도와 환자를 조회 할 수 있습니다. 기간별 병명별 청구 통계(2)는 명세서 별 구분이 아닌 환자 별로 구분하여 계산하였습니다.\n\n인원수: 명세서 건수가 아닌 환자 수 (중복 제거)\n총진료비: 해당 병명을 가지고 있는 명세서의 총진료비의 합\n인당 평균내원일수: 해당 병명을 가지고 있는 명세서의 총 내원일의 합 / 인원수\n인당 평균진료비: 총 진료비 / 인원수\n인당 평균진료기간: 해당 병명을 가지고 있는 명세서의 총 진료일의 합 / 인원수";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrWaitManual:
                    // Total wait runs from reception to payment. It splits into reception to
                    // treatment start and treatment start to payment, so the two parts add up to
                    // the total.
                    FDescription = "▣ 환자의 외래 진료대기시간에 대한 통계입니다. \n\n총진료대기시간: 접수시간 부터 수납 까지의 시간\n진료대기시간: 접수시간 부터 진료시작 시간\n수납대기시간: 진료시작 시간 부터 수납 까지의 시간";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.IcPtGroupManual:
                    FDescription = "▣ 환자그룹별 수입을 조회하는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.evalhyp:
                    // A patient belongs to the persistent group when prescribed days cover 80% or
                    // more of the period, so 300 of 365 days (about 82%) qualifies. The closing
                    // note says results come from claim statements and can differ from the
                    // official evaluation.
                    FDescription = "▣ 조회기간동안 고혈압상병으로 외래에서 혈압강하제를 1회 이상 원외처방 받은자들을 대상으로 한 고혈압적정성평가입니다.\n\n처방일수율 : 평가 대상기간 중 고혈압 진료환자가 혈압강하제를 처방받은 일수의 비율\n처방지속군비율 : 처방일수율 80% 이상인 고혈압 진료환자의 비율\n동일성분군처방지속률 : 혈압강하제가 포함된 원외처방전중 동일성분군 내 혈압강하제를 중복처방한 처방전의 비율\n이뇨제 병용투여율 : 혈압강하제를 3성분군 이상 처방한 원외처방전 중, 이뇨제가 포함된 처방전의 비율\n권장되지 않는 병용요법 처방률 : 혈압강하제 2성분군만 처방한 원외처방전 중, 초기병용으로 그다지 추천되지 않는 병용이 처방된 처방전의 비율\n※ 의사랑 통계의 적정성평가 결과는 의사랑 보험청구 명세서를 기준으로 계산되기 때문에 실제 심평원의 적정성평가와 차이가 발생할 수 있습니다.\n";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.evalhyp_month:
                    FDescription = "▣ 고혈압적정성 평가지표에 반영된 환자수, 상병발생건수, 혈압강하제 발생환자수 등의 정보를 확인할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.evaldia:
                    // Targets patients with at least two visits who received glucose-lowering
                    // drugs. The text lists the billing codes counted for the HbA1c, lipid and
                    // fundus test rates.
                    FDescription = "▣ 조회기간동안 혈당강하제를 처방받은 환자 중 당뇨병으로 의료기관을 이용하고 방문횟수가 2회 이상인 환자들을 대상으로 한 당뇨병적정성평가입니다.\n\n외래방문 : 평가대상자 중 매분기 1회 이상 외래를 방문한 환자비율\n처방지속성 : 평가대상자에 대해 평가년도 중 혈당강하제 처방이 이루어진 일수의 비율\n동일성분군처방지속률 : 혈당강하제 원외처방전 중 동일성분군 중복이 발생한 처방전의 비율\n4성분군 이상 처방률 : 혈당강하제 원외처방전 중 4성분군 이상이 처방된 비율\n당화혈색소검사 시행률 : 평가대상자 중 평가년도 동안 당화혈색소검사를 시행한 환자의 비율 (청구코드: D3061,D3062,D3063,D3064,D3065)\n지질검사 시행률 : 평가대상자 중 평가년도 동안 지질검사를 시행한 환자의 비율 (청구코드: D2611,D2616,D2617,D2613,D2618,D2619,D2263,D2265,D2266,D2614)\n안저검사 시행률 : 평가대상자 중 평가년도 동안 안저검사를 시행한 환자의 비율 (청구코드: E6660,E6670,E6674,E6681,E6682)\n※ 의사랑 통계의 적정성평가 결과는 의사랑 보험청구 명세서를 기준으로 계산되기 때문에 실제 심평원의 적정성평가와 차이가 발생할 수 있습니다.\n";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.evaldia_month:
                    FDescription = "▣ 당뇨병적정성 평가지표에 반영된 환자수, 상병발생건수, 혈당강하제 발생환자수 등의 정보를 확인할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.PSMobileJSManual:
                    // Describes monthly counts of receptions made through a mobile booking app.
                    FDescription = "▣ 똑닥 프로그램을 이용한 모바일 접수에 대한 통계를 월별로 조회할 수 있습니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.JrDefiniteStat:
                    FDescription = "▣ 확진검사환자를 조회하는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.DeliverySCHE:
                    FDescription = "▣ 분만 일정을 조회하는 통계입니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.Checkup:
                    // This text and the next break lines with \r\n rather than the bare \n used
                    // above. A caller that splits or measures the text should accept both. The
                    // check-up amount is the check-up claim plus the patient's check-up share.
                    FDescription = "▣ 의사랑 검진 사용에 대한 검진 현황을 보여주는 통계입니다. \r\n상단은 직역별 검진유형에 대한 통계입니다.\r\n하단은 상단 결과에 대한 환자들의 세부 내역을 보여주는 통계입니다.\r\n검진금액은 의사랑 검진에서 선택된 항목의 검진 금액입니다.\r\n- 검진금액 = 검진 청구액+ 검진 본인부담금\r\n\r\n*검진 금액은 검진 접수된 환자의 선택된 검진 항목 기준입니다.\r\n공단 건강검진에 대한 공단검진 청구액와 공단검진 본인부담금 금액만 보여집니다.";
                    break;
                case NorlaDor.YSR.YSRComClass.enSubject.CheckupPeriod:
                    FDescription = "▣ 의사랑 검진 사용시 검진 기간별 유형별 건수를 나타내는 통계입니다.\r\n\r\n*검진 금액은 검진 접수된 환자의 선택된 검진 항목 기준입니다.\r\n공단 건강검진에 대한 공단검진 청구액와 공단검진 본인부담금 금액만 보여집니다.";
                    break;

                // Any subject without its own case, including ones added to the enum later, lands
                // here and gets a one-line generic text. The method therefore never throws for an
                // unknown value and never returns an empty string.
                default:
                    FDescription = "▣ 의사랑 통계 프로그램입니다.";
                    break;
            }

            // The single exit point, reached after exactly one branch has assigned the text.
            return FDescription;
        }


    }
}
