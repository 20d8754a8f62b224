using System.ComponentModel;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 항목: 값 = STATITEM.STATID</summary>
    public enum enSubject
    {
        [Description("연령대별환자현황")] AgeJsManual = 1,
        [Description("시간대별환자현황")] PsTimeJsManual = 2,
        [Description("내원일별환자현황")] PsJsDateManual = 3,
        [Description("요일별환자현황")] PsDayJsManual = 4,
        [Description("입원환자현황")] PsIwDateManual = 5,
        [Description("퇴원환자현황")] PsTwDateManual = 6,
        [Description("예약환자통계")] PsSchedManual = 7,
        [Description("보건소통계")] PsNewPuHeCenManual = 8,
        [Description("기간별처방통계")] JrOrderManual = 9,
        [Description("제약사별통계")] JrMnameManual = 10,
        [Description("예방접종환자통계")] JrVacStatManual = 11,
        [Description("예방접종관리대장")] JrVacNoteManual = 12,
        [Description("만성질환관리대장")] JrMansungManual = 13,
        [Description("산정특례환자통계")] JrSanjungManual = 14,
        [Description("신장투석환자통계")] JrSinjangManual = 15,
        [Description("연령별상병통계")] JrDisManual = 16,
        [Description("향정약품사용통계")] JrHyangJungManual = 17,
        [Description("환자별매출통계")] IcPaJsDateManual = 18,
        [Description("일일수입통계")] IcPerDayManual = 19,
        [Description("월간수입통계")] IcPerMonthManual = 20,
        [Description("일별수입통계")] IcEachPerDayManual = 21,
        [Description("월별수입통계")] IcEachPerMonthManual = 22,
        [Description("보험구분별통계")] IcUdeptSumManual = 23,
        [Description("항목별진료실적통계")] IcItemManual = 24,
        [Description("퇴원환자수입통계")] IcTwSumManual = 25,
        [Description("재원환자수입통계")] IcIwSumManual = 26,
        [Description("신용카드수납통계")] IcCreditCardManual = 27,
        [Description("현금영수증발급통계")] IcCashReceiptManual = 28,
        [Description("지역별매출통계")] IcDongManual = 29,
        [Description("월별세무통계")] IcMonthTaxManual = 30,
        [Description("연별세무통계")] IcYearTaxManual = 31,
        [Description("월별청구서")] CgMonthManual = 32,
        [Description("월별청구통계")] CgEachMonthManual = 33,
        [Description("기간별병명별청구통계")] CgDisManual = 34,
        [Description("진료비별청구통계")] CgJinryoManual = 35,
        [Description("처방별청구통계")] CgOrderManual = 36,
        [Description("일일경영보고서")] MnDayManual = 37,
        [Description("주간경영보고서")] MnWeekManual = 38,
        [Description("월간경영보고서")] MnMonthManual = 39,
        [Description("연간경영보고서")] MnYearManual = 40,
        [Description("병상가동률")] MnWardRateManual = 41,
        [Description("자보수입통계")] IcJaboSumManual = 42,
        [Description("월별건당통계")] JrMonthGun = 43,
        [Description("사용자통계")] UsOrderManual = 44,
        [Description("정율정액통계")] CgJungAekManual = 45,
        [Description("주사제처방률")] JrJusaManual = 46,
        [Description("항생제처방률")] JrHangManual = 47,
        [Description("감액환자통계")] IcGamAekManual = 48,
        [Description("보건소통계2")] PsPuHeCenManual = 49,
        [Description("주단위청구통계")] CgEachWeekManual = 50,
        [Description("원외처방전발행통계")] PsJsPrescripManual = 51,
        [Description("건강검진대상환자통계")] LifeTurningManual = 52,
        [Description("입원료차등제통계")] PsAdmGradeManual = 53,
        [Description("진료대기시간")] JrWaitManual = 54,
        [Description("DRG통계")] CgDrgManual = 55,
        [Description("ADRG통계")] PsAdrgManual = 56,
        [Description("부가세통계")] IcVatMonthManual = 57,
        [Description("자보통계")] CgJbManual = 58,
        [Description("비청구내원일통계")] IcNoclaimDate = 59,
        [Description("진단서통계")] JrJindanseoManual = 60,
        [Description("비급여처방통계")] JrNgyManual = 61,
        [Description("FollowUp대상환자현황")] PsFollowUp = 62,
        [Description("차상위환자통계")] IcCswManual = 63,
        [Description("기간별병명별청구통계(2)")] CgDis2Manual = 64,
        [Description("환자그룹별통계")] IcPtGroupManual = 65,
        [Description("고혈압 적정성평가")] evalhyp = 66,
        [Description("고혈압 지속성평가")] evalhyp_month = 67,
        [Description("당뇨병 적정성평가")] evaldia = 68,
        [Description("당뇨병 지속성평가")] evaldia_month = 69,
        [Description("모바일접수통계")] PSMobileJSManual = 70,
        [Description("확진검사환자통계")] JrDefiniteStat = 71,
        [Description("분만일정현황")] DeliverySCHE = 72,
        [Description("검진현황")] Checkup = 73,
        [Description("기간별검진현황")] CheckupPeriod = 74,
        // 카탈로그(STATITEM)에 없는 통계: 메인 화면·출력·그래프의 다른 제품 이름
        재진율 = 101,
        다빈도상병분기동향분석 = 102,
        항목별종합점검 = 103,
        상병별내원일수 = 104,
        보훈통계 = 105,
        응급실진료통계 = 106,
        장애현황 = 107,
        입원통원비율 = 108,
        창업수 = 109,
        전일비율 = 110,
        슈퍼급여진료증명 = 111,
        c11503g02 = 112,
        MedicName = 113,
        PopMultiSum = 114,
        Reservation1 = 115,
        Reservation2 = 116,
        Reservation3 = 117,
        ResultDise = 118,
        ResultInArea = 119,
        ResultInspect = 120,
        ResultJumsu = 121,
        ResultOperat = 122,
        ResultOutArea = 123,
        ResultTreat = 124,
        ResultTreatRE = 125,
        SelectLabel = 126,
        StaticMonth = 127,
        ViewTime = 128,
        WorkDietits = 129,
        WorkFamily = 130,
        WorkInjust = 131,
        WorkNoti = 132,
        WorkNurse = 133,
        WorkOthers = 134,
        WorkOutcust = 135,
        WorkPhys = 136,
        WorkPysch = 137,
        WorkSick = 138,
    }

    /// <summary>조회 화면 구분 (+1 = STATCOLS.GRIDORDER), 그래프 데이터 선택</summary>
    public enum enViewLarge
    {
        Main = 0, Sub = 1, Detail = 2,
        sel_Table = 3, sel_Radio = 4,
    }

    /// <summary>
    /// 검색기간 단위. frmMain 은 기간 콤보의 순번을 그대로 값으로 쓴다: 전체 목록(값 순서)과 달·년만 있는 목록
    /// (적정성평가, 진료건별분석 …) 모두 맞도록 달 = 0, 년 = 1 이 앞에 온다.
    /// </summary>
    public enum enDuration
    {
        [Description("달")] 달 = 0,
        [Description("년")] 년 = 1,
        [Description("일")] 일 = 2,
        [Description("주")] 주 = 3,
        [Description("분기")] 분기 = 4,
        [Description("잔여폭")] 잔여폭 = 5,
    }

    /// <summary>검색조건 화면의 기간 표시 방식: 범위 = 시작·끝 날짜, 그 밖에는 끝 날짜(pnlDate)를 숨긴다</summary>
    public enum enPeriod
    {
        [Description("범위")] 범위 = 0,
        [Description("일")] 일 = 1,
        [Description("잔여폭")] 잔여폭 = 2,
        [Description("년")] 년 = 3,
        [Description("기간")] 기간 = 4,
    }

    /// <summary>외래/입원 구분: 0 전체, 1 외래(JSO, TSUNABO), 2 입원(JSI, TSUNABI, ADM; 청구 표의 ADMOPD 0)</summary>
    public enum enOutIn
    {
        [Description("전체")] All = 0,
        [Description("외래")] Out = 1,
        [Description("입원")] In = 2,
    }

    /// <summary>보험구분: 값 - 1 = JS.UDEPT 코드 (GetUDeptToHan: 0 일반, 1 직장조합, 2 국민공단, 3·4 의료급여 1·2종, 5 자보, 6 산재, 7 재해, 8 공상), 0 = 전체</summary>
    public enum enUDept
    {
        [Description("전체")] All = 0,
        [Description("일반")] 일반 = 1,
        [Description("직장조합")] 직장조합 = 2,
        [Description("국민공단")] 국민공단 = 3,
        [Description("의료급여1종")] 의료급여 = 4,
        [Description("의료급여2종")] 의료급여2종 = 5,
        [Description("자보")] 자보 = 6,
        [Description("산재")] 산재 = 7,
        [Description("재해")] 재해 = 8,
        [Description("공상")] 공상 = 9,
        [Description("자보조합")] 자보조합 = 10,
        [Description("기타")] 기타 = 11,
        // 신장투석(JinryoSinjang): 외래 진료/측정, 입원 진료/측정
        Jinryo = 일반, Cheuk = 직장조합, AdmissionJinryo = 국민공단, AdmissionCheuk = 의료급여,
        // 월별청구서(ChungguMonth): 청구 UDEPT 코드를 배열 첨자로 쓴다
        Out = 일반, OutProt = 직장조합, Ipd = 국민공단, IpdProt = 의료급여,
        Mamager = 공상, Radiology = 자보조합, Pathology = 기타,
        Mental = 의료급여2종,
    }

    /// <summary>진료실 구분 (frmMain의 콤보 순서): 진료과별 = 진료과의 진료실들, 진료실별 = JINRYOSIL, 담당의별 = DOCTORUID</summary>
    public enum enCli
    {
        [Description("전체")] All = 0,
        [Description("진료과별")] 진료과별 = 1,
        [Description("진료실별")] 진료실별 = 2,
        [Description("담당의별")] 담당의별 = 3,
    }

    /// <summary>진료 항목 (두 자리 ITEM 코드 = 값)</summary>
    public enum enItem
    {
        [Description("전체")] 전체 = 0,
        [Description("진찰료")] JinCal = 1,
        [Description("입원료")] IpwonFee = 2,
        [Description("처방료")] CheoBangFee = 3,
        [Description("주사료")] Inject = 4,
        [Description("마취료")] Anesthesia = 5,
        [Description("이학요법")] Physical = 6,
        [Description("정신요법")] Psycho = 7,
        [Description("처치수술")] Operation = 8,
        [Description("검사")] Exam = 9,
        [Description("방사선")] X_Ray = 10,
        [Description("CT, MRI")] CT_Mri = 11,
        [Description("초음파")] Usound = 12,
        [Description("산재")] Industrial = 13,
    }

    /// <summary>보험/보호 청구 구분 (YSRBohumTable의 kind)</summary>
    public enum enBohum { INSUR = 0, BOHUM = 1 }

    /// <summary>통계 대분류: 설명 = STATITEM.MAINNAME = 툴바 글자</summary>
    public enum enMainKind
    {
        [Description("인원통계")] 환자 = 0,
        [Description("진료통계")] 차트 = 1,
        [Description("수입통계")] 수입 = 2,
        [Description("청구통계")] 보험 = 3,
        [Description("경영통계")] 경영 = 4,
        [Description("적정성평가")] 평가 = 5,
        [Description("사용자")] 사용자 = 6,
        [Description("검진통계")] 검진 = 7,
    }

    /// <summary>즐겨찾기 단추 글자</summary>
    public enum enFavorite
    {
        [Description("즐겨찾기 등록")] NewFavorite = 0,
        [Description("사용자통계 등록")] NewUser = 1,
        [Description("이름 바꾸기")] ReName = 2,
    }

    /// <summary>연령대 (연령대별 통계 추가조건)</summary>
    public enum enAgeDetail
    {
        [Description("전체")] 전체 = 0,
        [Description("0~10세")] 세0_10 = 1,
        [Description("11~20세")] 세11_20 = 2,
        [Description("21~30세")] 세21_30 = 3,
        [Description("31~40세")] 세31_40 = 4,
        [Description("41~50세")] 세41_50 = 5,
        [Description("51~60세")] 세51_60 = 6,
        [Description("61~70세")] 세61_70 = 7,
        [Description("71세이상")] 세71이상 = 8,
    }

    /// <summary>원내/원외 구분</summary>
    public enum enBunup
    {
        [Description("전체")] 전체 = 0,
        [Description("원내")] 원내 = 1,
        [Description("원외")] 원외 = 2,
    }

    /// <summary>묶음 처방 구분</summary>
    public enum enMukk
    {
        [Description("전체")] 전체 = 0,
        [Description("묶음")] 묶음 = 1,
        [Description("단일")] 단일 = 2,
    }

    /// <summary>출력 줄 수</summary>
    public enum ROWLENGTH { LABELMAX = 20 }
}
