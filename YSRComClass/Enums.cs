using System.ComponentModel;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 항목: 값 = STATITEM.STATID. 파일마다 다른 이름(조회·출력·설명·그래프·메인 화면)은 같은 값의 별칭이다.</summary>
    public enum enSubject
    {
        [Description("연령대별환자현황")] jsage = 1,
        AgeJsManual = jsage, aage = jsage, ViewTot = jsage, 다빈도상병통계 = jsage,
        [Description("시간대별환자현황")] jstime = 2,
        PsTimeJsManual = jstime, atime = jstime, ViewDate = jstime, 입원진료율 = jstime,
        [Description("내원일별환자현황")] jsday = 3,
        PsJsDateManual = jsday, apatient = jsday, ViewInsBorrower = jsday,
        [Description("요일별환자현황")] dayjs = 4,
        PsDayJsManual = dayjs, aday = dayjs, ViewDay = dayjs,
        [Description("입원환자현황")] admin = 5,
        PsIwDateManual = admin, adminn = admin, ViewInHospital = admin, 병동진료분석 = admin,
        [Description("퇴원환자현황")] retire = 6,
        PsTwDateManual = retire, aoutn = retire, ViewOutHospital = retire,
        [Description("예약환자통계")] schedule = 7,
        PsSchedManual = schedule, aRes = schedule, Reservation4 = schedule,
        [Description("보건소통계")] newphoulist = 8,
        PsNewPuHeCenManual = newphoulist, ahinsa1Yi = newphoulist,
        [Description("기간별처방통계")] jsorder = 9,
        JrOrderManual = jsorder, achupblank = jsorder, ResultBunNap = jsorder, 항목별수입분석 = jsorder,
        [Description("제약사별통계")] doctmeno = 10,
        JrMnameManual = doctmeno, abup = doctmeno, ResultLimit = doctmeno, 항목별사용량분포 = doctmeno,
        [Description("예방접종환자통계")] joza = 11,
        JrVacStatManual = joza, ainoculation = joza,
        [Description("예방접종관리대장")] vaccinate_note = 12,
        JrVacNoteManual = vaccinate_note, ainocul_jun = vaccinate_note,
        [Description("만성질환관리대장")] manson = 13,
        JrMansungManual = manson, ahtension = manson,
        [Description("산정특례환자통계")] load = 14,
        JrSanjungManual = load, ajun = load,
        [Description("신장투석환자통계")] sinjang = 15,
        JrSinjangManual = sinjang, abaesin = sinjang,
        [Description("연령별상병통계")] disage = 16,
        JrDisManual = disage, aGubun = disage, MoneyMonth = disage, 상병코드별통계 = disage,
        [Description("향정약품사용통계")] hyangjung = 17,
        JrHyangJungManual = hyangjung, aspepum = hyangjung, 산재통계 = hyangjung,
        [Description("환자별매출통계")] incomeday = 18,
        IcPaJsDateManual = incomeday, aTotal = incomeday, 사용약품청구내역 = incomeday,
        [Description("일일수입통계")] incomeperday = 19,
        IcPerDayManual = incomeperday, ains = incomeperday, MoneyDept = incomeperday, 당일응급현황 = incomeperday,
        [Description("월간수입통계")] incomepermonth = 20,
        IcPerMonthManual = incomepermonth, aMon = incomepermonth, MoneyDoct = incomepermonth, 당일입원현황 = incomepermonth,
        [Description("일별수입통계")] income = 21,
        IcEachPerDayManual = income, ssaIP = income, MoneyDayNoSugBun = income, 당일입원퇴원현황 = income,
        [Description("월별수입통계")] incomemonth = 22,
        IcEachPerMonthManual = incomemonth, ssaMT3 = incomemonth, MoneyMonthNoSugBun = incomemonth, 당일병동현황 = incomemonth,
        [Description("보험구분별통계")] incomesum = 23,
        IcUdeptSumManual = incomesum, TJm = incomesum, 입원진료과별 = incomesum,
        [Description("항목별진료실적통계")] income_it = 24,
        IcItemManual = income_it, TJmFile1 = income_it, 환자유입분포 = income_it,
        [Description("퇴원환자수입통계")] tw = 25,
        IcTwSumManual = tw, IPjm = tw,
        [Description("재원환자수입통계")] iw = 26,
        IcIwSumManual = iw, IPjmw = iw, 다빈도처방조회 = iw,
        [Description("신용카드수납통계")] incomeci = 27,
        IcCreditCardManual = incomeci, srmCard = incomeci, MoneyCard = incomeci,
        [Description("현금영수증발급통계")] cash = 28,
        IcCashReceiptManual = cash, sIncome_CashRegist = cash, MoneyReceipt = cash,
        [Description("지역별매출통계")] dong = 29,
        IcDongManual = dong, aSales = dong,
        [Description("월별세무통계")] monthsm = 30,
        IcMonthTaxManual = monthsm, acalender_m = monthsm, 입원환자현황 = monthsm,
        [Description("연별세무통계")] yearsm = 31,
        IcYearTaxManual = yearsm, acalender_y = yearsm, 진료형태별수납분석 = yearsm,
        [Description("월별청구서")] chetic = 32,
        CgMonthManual = chetic, claim_myunghoo = chetic, MoneyInsMiss = chetic, 항목별점검 = chetic,
        [Description("월별청구통계")] chetic_month = 33,
        CgEachMonthManual = chetic_month, claim_month = chetic_month, StaticInsMonth = chetic_month,
        [Description("기간별병명별청구통계")] chetic_disease = 34,
        CgDisManual = chetic_disease, claim_byung = chetic_disease, 진료건별분석 = chetic_disease,
        [Description("진료비별청구통계")] chetic_jin = 35,
        CgJinryoManual = chetic_jin, claim_person = chetic_jin, 진도율별환자 = chetic_jin,
        [Description("처방별청구통계")] chetic_order = 36,
        CgOrderManual = chetic_order, claim_type = chetic_order, 처방일수별분석 = chetic_order,
        [Description("일일경영보고서")] day = 37,
        MnDayManual = day, asalesD = day,
        [Description("주간경영보고서")] week = 38,
        MnWeekManual = week, asalesW = week,
        [Description("월간경영보고서")] month = 39,
        MnMonthManual = month, asalesM = month,
        [Description("연간경영보고서")] year = 40,
        MnYearManual = year, asalesY = year,
        [Description("병상가동률")] pa_hang = 41,
        MnWardRateManual = pa_hang, aNumberBed = pa_hang, 병상수 = pa_hang,
        [Description("자보수입통계")] ja_cob = 42,
        IcJaboSumManual = ja_cob, TJmCarIns = ja_cob, MoneySale = ja_cob, 내원주기 = ja_cob,
        [Description("월별건당통계")] jsmongu = 43,
        JrMonthGun = jsmongu, acalenderM = jsmongu,
        [Description("사용자통계")] month_old = 44,
        UsOrderManual = month_old, _CustomStat = month_old,
        [Description("정율정액통계")] chetic_payres = 45,
        CgJungAekManual = chetic_payres,
        [Description("주사제처방률")] jusa = 46,
        JrJusaManual = jusa, WIN0603_2 = jusa,
        [Description("항생제처방률")] hangmok = 47,
        JrHangManual = hangmok, WIN0603_1 = hangmok, 소아그룹별분석 = hangmok,
        [Description("감액환자통계")] incomegam = 48,
        IcGamAekManual = incomegam, aSales_gam = incomegam, 외래진료증명서발급 = incomegam,
        [Description("보건소통계2")] phouproper = 49,
        PsPuHeCenManual = phouproper, ahinsa2 = phouproper,
        [Description("주단위청구통계")] chetic_day = 50,
        CgEachWeekManual = chetic_day, aWeekClaim = chetic_day,
        [Description("원외처방전발행통계")] presprint = 51,
        PsJsPrescripManual = presprint, aWeekClaim_1 = presprint,
        [Description("건강검진대상환자통계")] lifetime = 52,
        LifeTurningManual = lifetime, aJeongGYeoGumJin = lifetime, 수퍼시급진료증명 = lifetime,
        [Description("입원료차등제통계")] admgrade = 53,
        PsAdmGradeManual = admgrade, aNursingHospital = admgrade,
        [Description("진료대기시간")] wait = 54,
        JrWaitManual = wait, aGubun1Bug = wait,
        [Description("DRG통계")] chetic_drg = 55,
        CgDrgManual = chetic_drg, aNo = chetic_drg,
        [Description("ADRG통계")] adrg = 56,
        PsAdrgManual = adrg, aJangGiAmYeok_jung = adrg,
        [Description("부가세통계")] vat = 57,
        IcVatMonthManual = vat, TJmExtraDayW = vat,
        [Description("자보통계")] cjb_tuit = 58,
        CgJbManual = cjb_tuit, TJmCarInsAssocName = cjb_tuit,
        [Description("비청구내원일통계")] bcg = 59,
        IcNoclaimDate = bcg, TJmNoExtraDay = bcg,
        [Description("진단서통계")] NGY = 60,
        JrJindanseoManual = NGY, ateokensol_danchewuhme = NGY,
        [Description("비급여처방통계")] VMT = 61,
        JrNgyManual = VMT, a_GLpTSt = VMT, 전일병원내원객 = VMT,
        [Description("FollowUp대상환자현황")] fu = 62,
        PsFollowUp = fu,
        [Description("차상위환자통계")] csw = 63,
        IcCswManual = csw, aNeung1Won = csw, 입퇴원현황 = csw,
        [Description("기간별병명별청구통계(2)")] dischetic = 64,
        CgDis2Manual = dischetic, aGYeoksa = dischetic, 개인별검진기록 = dischetic,
        [Description("환자그룹별통계")] incomeper = 65,
        IcPtGroupManual = incomeper, Tjm_Group = incomeper, 환자그룹분류 = incomeper,
        [Description("고혈압 적정성평가")] evalhyp = 66,
        InsureClaim = evalhyp, aGHyeoulJeJung = evalhyp, 고혈압적정성 = evalhyp,
        [Description("고혈압 지속성평가")] evalhyp_month = 67,
        AutoClaim = evalhyp_month, aGHyeoulJedo = evalhyp_month, 고혈압지속성 = evalhyp_month,
        [Description("당뇨병 적정성평가")] evaldia = 68,
        IndustClaim = evaldia, aGDaenugJeJung = evaldia, 당뇨적정성 = evaldia,
        [Description("당뇨병 지속성평가")] evaldia_month = 69,
        BillDetailStat = evaldia_month, aGDaenugJedo = evaldia_month, 당뇨지속성 = evaldia_month,
        [Description("모바일접수통계")] mobile = 70,
        PSMobileJSManual = mobile, aTdoctorM = mobile, 연령성별분석 = mobile,
        [Description("확진검사환자통계")] jlmed = 71,
        JrDefiniteStat = jlmed, Gunjunghwan = jlmed,
        [Description("분만일정현황")] gbm = 72,
        DeliverySCHE = gbm, aTSaNgJa = gbm, 분만스케쥴 = gbm,
        [Description("검진현황")] checkup = 73,
        Checkup = checkup, aCheckup_job = checkup, 의사랑검진결과 = checkup,
        [Description("기간별검진현황")] checkup_period = 74,
        CheckupPeriod = checkup_period, aCheckup = checkup_period, 검진결과분포도 = checkup_period,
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
        Day = 일, Daily = 일,
        Weekly = 주,
        Month = 달, enMonth = 달, Monthly = 달,
        // 보건소통계(006 PersonNewPublicHealthCenterMgr, 007 R_PSNewPuHeCen): duWeek = 연 단위 보고서
        Year = 년, duWeek = 년,
        Future = 잔여폭,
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
        ALL = All, ALLON = All, ALLOUTIN = All, BOTH = All, Both = All, Etc = All, FRM_ALL = All, IO = All, NONE = All,
        Total = All, enAll = All, etOutIn = All, 전체 = All,
        O = Out, OUT = Out, OutPatient = Out, Outpatient = Out, OutSide = Out, eK_OutPt = Out, enOut = Out,
        etOuter = Out, ubOut = Out, 외래 = Out,
        Add = In, Start = In, Hospitalization = In, I = In, IN = In, IPD = In, IPTW = In, InPatient = In, Inpatient = In, Ipd = In,
        Ipdae = In, Ipwon = In, eK_InPt = In, enIn = In, etInner = In, ubIn = In, 입원 = In,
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
        ALL = All, Default = All, FRM_ALL = All, NONE = All, None = All, Null = All, Null_ = All, UNKNOWN = All,
        Unknown = All, empTY = All, nothing = All, ucNone = All, 결과전체 = All, 전체 = All,
        // 신장투석(JinryoSinjang): 외래 진료/측정, 입원 진료/측정
        Jinryo = 일반, Cheuk = 직장조합, AdmissionJinryo = 국민공단, AdmissionCheuk = 의료급여,
        // 월별청구서(ChungguMonth): 청구 UDEPT 코드를 배열 첨자로 쓴다
        Out = 일반, OutProt = 직장조합, Ipd = 국민공단, IpdProt = 의료급여,
        Mamager = 공상, Radiology = 자보조합, Pathology = 기타,
        Mental = 의료급여2종,
    }

    /// <summary>진료실 구분 (frmMain의 콤보 순서). 파일마다 다른 이름: 진료과별 = 진료과의 진료실들, 진료실별 = JINRYOSIL, 담당의별 = DOCTORUID</summary>
    public enum enCli
    {
        [Description("전체")] All = 0,
        [Description("진료과별")] 진료과별 = 1,
        [Description("진료실별")] 진료실별 = 2,
        [Description("담당의별")] 담당의별 = 3,
        // All
        ALL = All, Total = All, nothing = All,
        // 진료과별
        ALLClinic = 진료과별, Act = 진료과별, BUNYA = 진료과별, BuCho = 진료과별, CLI1 = 진료과별, DeptDoctor = 진료과별, Group = 진료과별, Hospital = 진료과별, IN_DEPARTMENT = 진료과별, Id = 진료과별, JOGRP = 진료과별, JSRoom = 진료과별, Login = 진료과별, PC = 진료과별, PCGROUP = 진료과별, PERSON = 진료과별, PreventBD = 진료과별, ProCli = 진료과별, Self = 진료과별, Use = 진료과별, UserId = 진료과별, Ward = 진료과별, YOYANG = 진료과별, Yayang = 진료과별, YoYang = 진료과별, Yoyang = 진료과별, YoyangId = 진료과별, YoyangNum = 진료과별, ubPatientID = 진료과별, 진료과 = 진료과별, Query = 진료과별, 의료진 = 진료과별,
        // 진료실별
        CLI2 = 진료실별, CLINIC = 진료실별, Cli = 진료실별, Clinic = 진료실별, ClinicCd = 진료실별, Contents = 진료실별, DEPT = 진료실별, Dept = 진료실별, DontCareJin = 진료실별, GbnCli = 진료실별, JINRYO = 진료실별, JINRYO_SIL = 진료실별, Jin = 진료실별, JinId = 진료실별, JinRyoSil = 진료실별, Jinryo = 진료실별, JinryoSil = 진료실별, Jinryosil = 진료실별, OLDJINRYO = 진료실별, PCDoctor = 진료실별, PCID = 진료실별, PCROOM = 진료실별, Part = 진료실별, Partmen = 진료실별, Pc = 진료실별, Room = 진료실별, Subject = 진료실별, _의사 = 진료실별, byClinicRoom = 진료실별, ubWorkID = 진료실별, 접수실 = 진료실별,
        // 담당의별
        Both = 담당의별, ByDoc = 담당의별, CLI3 = 담당의별, DOCGN = 담당의별, DOCT = 담당의별, DOCTOR = 담당의별, Dector = 담당의별, Doc = 담당의별, Doct = 담당의별, DocterNo = 담당의별, Doctor = 담당의별, DoctorId = 담당의별, DoctorUId = 담당의별, DontCare = 담당의별, Gwa = 담당의별, JinryoDoc = 담당의별, JunCli = 담당의별, Resident = 담당의별, UId = 담당의별, User = 담당의별, Writer = 담당의별, _의사ID = 담당의별, ubDoctorUID = 담당의별, 의사 = 담당의별,
    }

    /// <summary>진료 항목 (두 자리 ITEM 코드 = 값)</summary>
    public enum enItem
    {
        [Description("전체")] 전체 = 0,
        [Description("진찰료")] JinCal = 1,
        [Description("입원료")] Rating = 2,
        [Description("처방료")] duo = 3,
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
        ExamFee = JinCal, IpwonFee = Rating, CheoBangFee = duo, JuSaFee = Inject, MaChuiFee = Anesthesia,
        IhakFee = Physical, JeongSinYoBub = Psycho, ChuChiSuSul = Operation, Experiment = Exam,
        EndoScope = X_Ray, CT = CT_Mri, SaJae = Industrial,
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
