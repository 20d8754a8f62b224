/*
 * Sends a statistics request to the manager object that matches the condition's StatId, and
 * returns the DataTable that manager loads. Grid statistics have three levels: a main query, a sub
 * query that also takes a sub query string, and a detail query that takes both a sub and a detail
 * query string. A fourth entry point does the same for viewer-based reports, and a last one
 * exports a loaded table through a progress form after asking the user. Every query entry point
 * first stores its arguments in shared static fields, so those fields hold the values of the most
 * recent call. For StatIds listed in three arrays, the condition is also copied to
 * YSRConnect.YSRCondi before the manager is built, and every query method reports failures in
 * message boxes instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports.Viewer;
using C1.Win.C1FlexGrid;
using NorlaDorPack.SINAI.Ctrl.ubPrinter;


namespace NorlaDor.YSR.FStatSearchCls
{
    #region Summary
    ///////////////////////////////////////////////////////////////////////
    ///<summary>
    /// StatQueryCom.cs
    /// - 통계 조회 Class
    ///</summary>
    ///////////////////////////////////////////////////////////////////////
    #endregion
    public class StatQueryCom
    {
        #region Attribute
        //class 공통변수
        private static string m_Appname = "FStat.exe";

        /// <summary>
        /// Printer helper created for each instance with m_Appname as its application name. Unlike
        /// every other field here it is an instance field, so it is not shared between callers.
        /// </summary>
        ubMPrinter mPrinter = new ubMPrinter(m_Appname);

        /// <summary>
        /// Report viewer from the most recent MakeRep call. It is overwritten on each call and
        /// passed to whichever manage manager that call constructs.
        /// </summary>
        static DataDynamics.ActiveReports.Viewer.Viewer m_View;

        /// <summary>
        /// Grid from the most recent MakeQuery, MakeQuerySub1 or MakeQuerySub2 call. It is passed
        /// to every manager constructor in those three methods, and MakeRep does not change it.
        /// </summary>
        static C1.Win.C1FlexGrid.C1FlexGrid m_Grid;

        /// <summary>
        /// Condition from the most recent call of any of the four query methods; MakeOutLayer takes
        /// its own argument and leaves this field alone. Its StatId picks the switch case, and for
        /// StatIds in the arrays below it is also copied to YSRConnect.YSRCondi.
        /// </summary>
        static YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Table that the latest query call returns. Each call first sets it to a new empty
        /// DataTable and then replaces it with the manager's result, or with null when a grid
        /// switch has no case. A caller holds the reference it was given, so a later call reassigns
        /// this field but does not alter a table already returned.
        /// </summary>
        static DataTable m_DataTable;

        /// <summary>
        /// Strings from the latest calls. m_Filter is set by all three grid methods, m_SubQuery by
        /// MakeQuerySub1 and MakeQuerySub2, and m_DetailQuery only by MakeQuerySub2. A method that
        /// does not set one of them leaves the previous call's value in the field.
        /// </summary>
        static string m_SubQuery, m_DetailQuery, m_Filter;

        /// <summary>
        /// StatIds for which MakeQuery copies the condition to YSRConnect.YSRCondi before
        /// dispatching. All five have a case in MakeQuery, and none of them has a case in the sub
        /// or detail switches.
        /// </summary>
        static enSubject[] enOneGridArr = { enSubject.PsIwDateManual, enSubject.PsTwDateManual, enSubject.LifeTurningManual, enSubject.JrVacNoteManual, enSubject.JrMansungManual};
        /// <summary>
        /// StatIds for which MakeQuerySub1 copies the condition to YSRConnect.YSRCondi, sixteen in
        /// all, each with a case in the MakeQuerySub1 switch. A StatId missing from this list still
        /// loads normally at sub level, but YSRConnect.YSRCondi keeps its earlier value.
        /// </summary>
        static enSubject[] enTwoGridArr = { enSubject.MnWardRateManual, enSubject.IcJaboSumManual, enSubject.IcVatMonthManual, enSubject.JrNgyManual, enSubject.IcCswManual, enSubject.AgeJsManual, enSubject.PsTimeJsManual, enSubject.PsJsDateManual, enSubject.PsDayJsManual,
                                              enSubject.PsSchedManual, enSubject.JrDefiniteStat, enSubject.PsJsPrescripManual, enSubject.JrVacStatManual, enSubject.JrSanjungManual, enSubject.JrSinjangManual, enSubject.JrHyangJungManual
                                          };
        /// <summary>
        /// StatIds for which MakeQuerySub2 copies the condition. Both have a detail case. The other
        /// seven detail cases, such as JrOrderManual, are not listed, so MakeQuerySub2 leaves
        /// YSRConnect.YSRCondi unchanged for them.
        /// </summary>
        static enSubject[] enThreeGridArr = { enSubject.UsOrderManual, enSubject.JrDisManual };

        #endregion


        // Class Method       
        #region MakeQuery
        //DataGrid Make Query
        public static DataTable MakeQuery(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            // Main-level query. It stores the arguments in the shared fields. When the condition
            // is not null, it builds the manager for its StatId with the condition, grid and
            // filter, and returns what that manager's ExecuteLoad gives. A null condition returns
            // the empty table created below. A StatId without a case returns null. A thrown
            // exception is shown to the user and also leaves the empty table, because the failing
            // case never reaches its assignment.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_Filter = aFilter;

            // This starting value is what gets returned when the condition is null, when the
            // IcUdeptSumManual case matches neither mode, or when a manager throws before its
            // result is assigned.
            m_DataTable = new DataTable();

            try
            {
                // The wait cursor stays until it is reset in the catch block or in the finally
                // block. The finally block runs on every path out of the try.
                Cursor.Current = Cursors.WaitCursor;

                // Guards both the array scan and the switch, so a null condition returns the empty
                // table without raising an exception. The sub and detail methods have no such
                // guard.
                if (m_Condi != null)
                {
                    //-------------------------Status------------------------------------------
                    for (int index = 0; index < enOneGridArr.Length; index++)
                    {
                        // Linear scan with an early break on the first match. Example: StatId
                        // PsTwDateManual matches at index 1, so YSRConnect.YSRCondi is set before
                        // the PsTwDateManual case builds its manager. StatId AgeJsManual matches
                        // nothing, so this method leaves YSRConnect.YSRCondi as it was.
                        if (m_Condi.StatId == enOneGridArr[index])
                        {
                            // Done before the switch, so the shared connection condition already
                            // equals m_Condi when the matching manager is constructed and loaded.
                            YSRConnect.YSRCondi = m_Condi;
                            break;
                        }
                    }
                    //-------------------------------------------------------------------------

                    switch (m_Condi.StatId)
                    {
                        // Each case follows one pattern: construct the manager with condition,
                        // grid and filter, call ExecuteLoad, and keep the table it returns. The
                        // manager is a local and is dropped when the case ends; only its table
                        // survives.
                        case enSubject.AgeJsManual:   //진료 > 회원 나이별 내역

                            // AgeJsManual is not in enOneGridArr, so this main-level load does not
                            // copy the condition. The same StatId is copied by MakeQuerySub1,
                            // because it is in enTwoGridArr.
                            PersonAgeJsManager personAgeJsManager = new PersonAgeJsManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personAgeJsManager.ExecuteLoad();
                            break;

                        case enSubject.PsTimeJsManual:   //진료 > 회원 시간별 내역

                            PersonTimeJsManager personTimeJsManager = new PersonTimeJsManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personTimeJsManager.ExecuteLoad();
                            break;

                        case enSubject.PsJsDateManual:   //진료 > 회원 일별 내역

                            PersonJsDateManager personJsDateManager = new PersonJsDateManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personJsDateManager.ExecuteLoad();
                            break;

                        case enSubject.PsDayJsManual:   //진료 > 회원 일자별 입원현황

                            PersonDayJsManager personDayJsManager = new PersonDayJsManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personDayJsManager.ExecuteLoad();
                            break;

                        // PsIwDateManual is in enOneGridArr, so YSRConnect.YSRCondi already holds
                        // m_Condi here. The StatId has no sub or detail case, so the other two
                        // grid methods return null for it.
                        case enSubject.PsIwDateManual:   //진료 > 회원 재원환자조회

                            PersonAdmInManager personAdmInManager = new PersonAdmInManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personAdmInManager.ExecuteLoad();
                            break;

                        case enSubject.PsTwDateManual:  //진료 > 회원 퇴원환자조회

                            PersonAdmOutManager personAdmOutManager = new PersonAdmOutManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personAdmOutManager.ExecuteLoad();
                            break;

                        case enSubject.PsSchedManual:    //진료 > 회원 예약내역

                            PersonSchedManager personSchedManager = new PersonSchedManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personSchedManager.ExecuteLoad();
                            break;

                        // PsNewPuHeCenManual and PsPuHeCenManual have cases only in this method.
                        // MakeQuerySub1 and MakeQuerySub2 fall to their defaults and return null
                        // for them.
                        case enSubject.PsNewPuHeCenManual:    //진료 > 회원 보건소별 신환현황

                            PersonNewPublicHealthCenterManager personNewPublicHealthCenterManager = new PersonNewPublicHealthCenterManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personNewPublicHealthCenterManager.ExecuteLoad();
                            break;

                        case enSubject.PsPuHeCenManual:    //진료 > 회원 보건소관리내역

                            PersonPublicHealthCenterManager personPublicHealthCenterManager = new PersonPublicHealthCenterManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personPublicHealthCenterManager.ExecuteLoad();
                            break;

                        // The same manager class serves all three levels here. This three-argument
                        // constructor is used with ExecuteLoad, the four-argument one with
                        // ExecuteLoadSub in MakeQuerySub1, and the five-argument one with
                        // ExecuteLoadDetail in MakeQuerySub2.
                        case enSubject.JrOrderManual:   //진료 > 회원 일별지시내역

                            JinryoJsDateOrderManager jinryoJsDateOrderManager = new JinryoJsDateOrderManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoJsDateOrderManager.ExecuteLoad();
                            break;

                        case enSubject.JrMnameManual:    //진료 > 회원 담당의별 지시내역

                            JinryoMNameManager jinryoMNameManager = new JinryoMNameManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoMNameManager.ExecuteLoad();
                            break;

                        case enSubject.JrVacStatManual:    //진료 > 회원 외래진료 권고현황

                            JinryoVacStatManager jinryoVacStatManager = new JinryoVacStatManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoVacStatManager.ExecuteLoad();
                            break;

                        // JrVacNoteManual and JrMansungManual are both in enOneGridArr and have
                        // cases only at this main level.
                        case enSubject.JrVacNoteManual:    //진료 > 회원 예방접종권고내역

                            JinryoVacNoteManager jinryoVacNoteManager = new JinryoVacNoteManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoVacNoteManager.ExecuteLoad();
                            break;

                        case enSubject.JrMansungManual:    //진료 > 회원 만성질환자 관리내역

                            JinryoMansungManager jinryoMansungManager = new JinryoMansungManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoMansungManager.ExecuteLoad();
                            break;

                        case enSubject.JrSanjungManual:    //진료 > 회원 산정특례환자현황

                            JinryoSanjungManager jinryoSanjungManager = new JinryoSanjungManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoSanjungManager.ExecuteLoad();
                            break;

                        case enSubject.JrSinjangManual:    //진료 > 회원 신장투석환자현황

                            JinryoSinjangManager jinryoSinjangManager = new JinryoSinjangManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoSinjangManager.ExecuteLoad();
                            break;

                        // JrDisManual has a case at all three levels. It appears only in
                        // enThreeGridArr, so only the detail-level call copies the condition to
                        // YSRConnect.YSRCondi.
                        case enSubject.JrDisManual:    //진료 > 회원 상병별 연령별신환현황

                            JinryoDisAgeManager jinryoDisAgeManager = new JinryoDisAgeManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoDisAgeManager.ExecuteLoad();
                            break;

                        case enSubject.JrHyangJungManual:    //진료 > 회원 향정/마약/중추신경 처방자 관리내역

                            JinryoHyangJungManager jinryoHyangJungManager = new JinryoHyangJungManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoHyangJungManager.ExecuteLoad();
                            break;

                        // JrMonthGun has a case only in this method; the other grid methods return
                        // null for it.
                        case enSubject.JrMonthGun:    //진료 > 회원 월별 건수별 의사별 통계

                            JinryoMonthGunManager jinryoMonthGunManager = new JinryoMonthGunManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoMonthGunManager.ExecuteLoad();
                            break;

                        // The income cases from here down to IcJaboSumManual use the same
                        // three-argument pattern. IcPaJsDateManual, IcPerMonthManual and the two
                        // IcEach cases exist only at this main level.
                        case enSubject.IcPaJsDateManual:   //수납 > 수익 일 수입금집계 내역

                            IncomePaJsDateManager incomePaJsDateManager = new IncomePaJsDateManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomePaJsDateManager.ExecuteLoad();
                            break;

                        case enSubject.IcPerDayManual:    //수납 > 수익 환자별 수납일자 집계 내역

                            IncomePerDayManager incomePerDayManager = new IncomePerDayManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomePerDayManager.ExecuteLoad();
                            break;

                        case enSubject.IcPerMonthManual:    //수납 > 수익 환자별 수납월별 집계 내역

                            IncomePerMonthManager incomePerMonthManager = new IncomePerMonthManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomePerMonthManager.ExecuteLoad();
                            break;

                        case enSubject.IcEachPerDayManual:    //수납 > 수익 행위별 수납일별 집계 내역

                            IncomeEachPerDayManager incomeEachPerDayManager = new IncomeEachPerDayManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeEachPerDayManager.ExecuteLoad();
                            break;

                        case enSubject.IcEachPerMonthManual:    //수납 > 수익 행위별 수납월별 집계 내역

                            IncomeEachPerMonthManager incomeEachPerMonthManager = new IncomeEachPerMonthManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeEachPerMonthManager.ExecuteLoad();
                            break;

                        // Unlike the other cases, this one picks its manager from AddVal1 instead
                        // of from the StatId alone.
                        case enSubject.IcUdeptSumManual:  //수납 > 수익 환자별 수납일자별 집계 내역

                            // "1" selects the department manager and "2" the doctor manager. Any
                            // other value, including null, matches neither branch, so no manager
                            // runs. The method then returns the empty table from the start rather
                            // than null.
                            if (m_Condi.AddVal1 == "1")
                            {
                                //부서 선택
                                IncomeUdeptSumManager incomeUdeptSumManager = new IncomeUdeptSumManager(m_Condi, m_Grid, m_Filter);
                                m_DataTable = incomeUdeptSumManager.ExecuteLoad();
                            }
                            else if (m_Condi.AddVal1 == "2")
                            {
                                //의사 선택
                                IncomeDoctorSumManager incomeDoctorSumManager = new IncomeDoctorSumManager(m_Condi, m_Grid, m_Filter);
                                m_DataTable = incomeDoctorSumManager.ExecuteLoad();


                            }
                            // Both mode branches share this single break. A change to one branch's
                            // manager does not affect the other branch.
                            break;

                        case enSubject.IcItemManual:    //수납 > 수익 항목별 수납 집계 내역

                            IncomeItemManager incomeItemManager = new IncomeItemManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeItemManager.ExecuteLoad();
                            break;

                        case enSubject.IcTwSumManual:    //수납 > 수익 창원 진료비 환수금 집계 내역

                            IncomeTwSumManager incomeTwSumManager = new IncomeTwSumManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeTwSumManager.ExecuteLoad();
                            break;

                        case enSubject.IcIwSumManual:    //수납 > 수익 환자처리 내역(환자,상병관련 테이블)

                            IncomeIwSumManager incomeIwSumManager = new IncomeIwSumManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeIwSumManager.ExecuteLoad();
                            break;

                        case enSubject.IcCreditCardManual:    //수납 > 수익 카드사 집계 내역 

                            IncomeCreditCardManager incomeCreditCardManager = new IncomeCreditCardManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeCreditCardManager.ExecuteLoad();
                            break;

                        case enSubject.IcCashReceiptManual:    //수납 > 수익 현금영수증 집계 내역 

                            IncomeCashReceiptManager incomeCashReceiptManager = new IncomeCashReceiptManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeCashReceiptManager.ExecuteLoad();
                            break;

                        case enSubject.IcDongManual:    //수납 > 수익 동별 집계 내역

                            IncomeDongManager incomeDongManager = new IncomeDongManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeDongManager.ExecuteLoad();
                            break;

                        case enSubject.IcMonthTaxManual:    //수납 > 수익 월별 소득세 처리내역 

                            IncomeMonthTaxManager incomeMonthTaxManager = new IncomeMonthTaxManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeMonthTaxManager.ExecuteLoad();
                            break;

                        case enSubject.IcYearTaxManual:    //수납 > 수익 연별 소득세 처리내역 

                            IncomeYearTaxManager incomeYearTaxManager = new IncomeYearTaxManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeYearTaxManager.ExecuteLoad();
                            break;

                        // IcJaboSumManual is not copied to YSRConnect.YSRCondi at this level, but
                        // it is in enTwoGridArr, so MakeQuerySub1 copies it.
                        case enSubject.IcJaboSumManual:    //수납 > 수익 자보관련 집계 내역 

                            IncomeJaboManager incomeJaboManager = new IncomeJaboManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeJaboManager.ExecuteLoad();
                            break;

                        case enSubject.CgMonthManual:  //청구 > 청구 월별 청구내역

                            ChungguMonthManager chungguMonthManager = new ChungguMonthManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguMonthManager.ExecuteLoad();
                            break;

                        case enSubject.CgEachMonthManual:  //청구 > 청구 결제월별 청구내역

                            ChungguEachMonthManager chungguEachMonthManager = new ChungguEachMonthManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguEachMonthManager.ExecuteLoad();
                            break;

                        case enSubject.CgDisManual:    //청구 > 청구 상병별 청구내역

                            ChungguDisManager chungguDisManager = new ChungguDisManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguDisManager.ExecuteLoad();
                            break;

                        case enSubject.CgJinryoManual:  //청구 > 보험 심사현황 내역

                            ChungguJinryobiManager chungguJinryobiManager = new ChungguJinryobiManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguJinryobiManager.ExecuteLoad();
                            break;

                        case enSubject.CgOrderManual:   //청구 > 오더형태별 분석내역 

                            ChungguOrderManager chungguOrderManager = new ChungguOrderManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguOrderManager.ExecuteLoad();
                            break;

                        // This grid-based ward statistic is separate from the MnDayManual,
                        // MnWeekManual, MnMonthManual and MnYearManual viewer reports, which are
                        // handled only by MakeRep.
                        case enSubject.MnWardRateManual:   //관리 > 병동 병상 가동율 통계

                            ManageWardRateManager manageWardRateManager = new ManageWardRateManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = manageWardRateManager.ExecuteLoad();
                            break;

                        // The user-defined statistic has cases at all three levels. The condition
                        // is copied to YSRConnect.YSRCondi only at detail level, because
                        // UsOrderManual is listed only in enThreeGridArr.
                        case enSubject.UsOrderManual:   //사용자 정의 통계

                            UserDefineManager userDefineManager = new UserDefineManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = userDefineManager.ExecuteLoad();
                            break;

                        case enSubject.CgJungAekManual:   //청구 > 청구 보험사별 지급률 내역

                            ChungguJungAekManager chungguJungAekManager = new ChungguJungAekManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguJungAekManager.ExecuteLoad();
                            break;
                        // JrJusaManual and JrHangManual have cases only at this main level.
                        case enSubject.JrJusaManual:    //진료 > 주사 현황

                            JinryoJusaManager jinryoJusaManager = new JinryoJusaManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoJusaManager.ExecuteLoad();
                            break;

                        case enSubject.JrHangManual:    //진료 > 항목별 건수

                            JinryoHangManager jinryoHangManager = new JinryoHangManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoHangManager.ExecuteLoad();
                            break;

                        // IcGamAekManual is a main-level case only, with no sub or detail
                        // counterpart.
                        case enSubject.IcGamAekManual:    //수납 > 수익 수납감면
                            IncomeGamAekManager incomeGamAekManager = new IncomeGamAekManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeGamAekManager.ExecuteLoad();
                            break;

                        // CgEachWeekManual is a main-level case only. CgMonthManual, by contrast,
                        // also has sub and detail cases.
                        case enSubject.CgEachWeekManual:  //청구 > 청구 진료주별 청구내역

                            ChungguEachWeekManager chungguEachWeekManager = new ChungguEachWeekManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguEachWeekManager.ExecuteLoad();
                            break;

                        case enSubject.PsJsPrescripManual:    //진료 > 회원 진료별 처방전 건수 조회

                            PersonJsPrescriptionManager personJsPrescriptionManager = new PersonJsPrescriptionManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personJsPrescriptionManager.ExecuteLoad();
                            break;

                        // LifeTurningManual is in enOneGridArr, so the condition was copied before
                        // this case runs. It has no sub or detail case.
                        case enSubject.LifeTurningManual:    //진료 > 회원 나이별 생애전환기 대상자 내역

                            PersonLifeTurningManager personLifeTurningManager = new PersonLifeTurningManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personLifeTurningManager.ExecuteLoad();
                            break;

                        // PsAdmGradeManual has cases at all three levels but is in none of the
                        // three arrays, so no level copies the condition to YSRConnect.YSRCondi.
                        case enSubject.PsAdmGradeManual:    //진료 > 회원 입원등급별 조회

                            PersonADMGradeManager personADMGradeManager = new PersonADMGradeManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personADMGradeManager.ExecuteLoad();
                            break;

                        case enSubject.JrWaitManual:    //진료 > 회원 진료대기 시간별 조회

                            JinryoWaitTimeManager jinryoWaitTimeManager = new JinryoWaitTimeManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoWaitTimeManager.ExecuteLoad();
                            break;

                        case enSubject.CgDrgManual:    //청구 > 청구 진료기간별 DRG 집계

                            ChungguDRGManager chungguDRGManager = new ChungguDRGManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguDRGManager.ExecuteLoad();
                            break;

                        case enSubject.PsAdrgManual:    //진료 > 회원 환자별 DRG 내역

                            PersonADRGManager personADRGManager = new PersonADRGManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personADRGManager.ExecuteLoad();
                            break;

                        case enSubject.IcVatMonthManual:    //수납 > 수익 VAT 대상 내역

                            IncomeVATManager incomeVATManager = new IncomeVATManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeVATManager.ExecuteLoad();
                            break;

                        case enSubject.CgJbManual:    //청구 > 청구 수납 부담금 내역

                            ChungguJBManager chungguJBManager = new ChungguJBManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguJBManager.ExecuteLoad();
                            break;

                        // The IcNoclaimDate StatId is dispatched to the BCG manager at both main
                        // and sub levels.
                        case enSubject.IcNoclaimDate:    //수납 > 수익 BCG 관련 진료내역

                            IncomeBCGManager incomeBCGManager = new IncomeBCGManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeBCGManager.ExecuteLoad();
                            break;

                        case enSubject.JrJindanseoManual:    //진료 > 회원 진단서 내역

                            JinryoJindanseoManager jinryoJindanseoManager = new JinryoJindanseoManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoJindanseoManager.ExecuteLoad();
                            break;

                        case enSubject.JrNgyManual:    //진료 > 회원 검사/검체 형태별 현황

                            JinryoNGYManager jinryoNGYManager = new JinryoNGYManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoNGYManager.ExecuteLoad();
                            break;

                        case enSubject.IcCswManual:    //수납 > 수익 이동급여 지급결과 분석내역

                            IncomeCSWManager incomeCSWManager = new IncomeCSWManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomeCSWManager.ExecuteLoad();
                            break;

                        case enSubject.CgDis2Manual:    //청구 > 상병/수술별 다빈도 청구내역

                            ChungguDis2Manager chungguDis2Manager = new ChungguDis2Manager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = chungguDis2Manager.ExecuteLoad();
                            break;

                        // PsFollowUp has a case only at this main level.
                        case enSubject.PsFollowUp:

                            PersonFUManager personFUManager = new PersonFUManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personFUManager.ExecuteLoad();
                            break;

                        case enSubject.IcPtGroupManual:    //수납 > 수익 대상자별 수납내역

                            IncomePatientGroupManager incomePatientGroupManager = new IncomePatientGroupManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = incomePatientGroupManager.ExecuteLoad();
                            break;

                        // evalhyp and evaldia have main and sub cases. Their monthly variants
                        // below also have detail cases.
                        case enSubject.evalhyp:    //질평가 > 고혈압 진단환자 관련 내역

                            EvaluationHypManager evaluationHypManager = new EvaluationHypManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = evaluationHypManager.ExecuteLoad();
                            break;

                        case enSubject.evalhyp_month:    //질평가 > 고혈압 환자 월별 집계내역

                            EvaluationHyp2Manager evaluationHyp2Manager = new EvaluationHyp2Manager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = evaluationHyp2Manager.ExecuteLoad();
                            break;

                        case enSubject.evaldia:    //질평가 > 당뇨병 진단환자 관련 내역

                            EvaluationDiaManager evaluationDiaManager = new EvaluationDiaManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = evaluationDiaManager.ExecuteLoad();
                            break;

                        case enSubject.evaldia_month:    //질평가 > 당뇨병 환자 월별 집계내역

                            EvaluationDia2Manager evaluationDia2Manager = new EvaluationDia2Manager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = evaluationDia2Manager.ExecuteLoad();
                            break;

                        case enSubject.PSMobileJSManual:    //진료 > 회원 출산지원금 대상자 조회

                            PersonMobileJsManager personMobileJsManager = new PersonMobileJsManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personMobileJsManager.ExecuteLoad();
                            break;

                        case enSubject.JrDefiniteStat:    //진료 > 회원 확정검사현황

                            JinryoDefiniteManager jinryoDefiniteManager = new JinryoDefiniteManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = jinryoDefiniteManager.ExecuteLoad();
                            break;

                        // DeliverySCHE exists only at this main level.
                        case enSubject.DeliverySCHE:    //진료 > 회원 분만회원 관리대상자 조회

                            PersonDeliverySCHEManager personDeliverySCHEManager = new PersonDeliverySCHEManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = personDeliverySCHEManager.ExecuteLoad();
                            
                            break;
                            
                        // Checkup also has a sub-level case, while CheckupPeriod below has a case
                        // only in this method.
                        case enSubject.Checkup:    //검진접수

                            CheckupManager checkupManager = new CheckupManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = checkupManager.ExecuteLoad();
                            break;

                        case enSubject.CheckupPeriod:    //검진 기간별 조회

                            CheckupPeriodManager checkupPeriodManager = new CheckupPeriodManager(m_Condi, m_Grid, m_Filter);
                            m_DataTable = checkupPeriodManager.ExecuteLoad();
                            break;

                        // A StatId with no case here returns null, not an empty table. Callers
                        // must tell null apart from an empty result.
                        default:
                            m_DataTable = null;
                            break;
                    }
                }


                
            }
            catch (Exception err)
            {
                // Catches anything thrown by a manager's constructor or load. The user sees two
                // boxes for one failure: first the exception message, then the general
                // not-supported message.
                MessageBox.Show(err.Message, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        
                // Resets the cursor between the two boxes. The finally block resets it again.
                Cursor.Current = Cursors.Default;   

                MessageBox.Show(YSRMsgStr.Stat_Not_Support, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success and after the catch alike, so the cursor never stays as a
                // wait cursor once the method returns.
                Cursor.Current = Cursors.Default;
            }

            // Null for a StatId without a case. The empty table for a null condition, an unmatched
            // IcUdeptSumManual mode or a caught failure. Otherwise the table from the manager.
            return m_DataTable;
        }
        #endregion

        //DataGrid Make Query Sub
        public static DataTable MakeQuerySub1(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            // Sub-level query. It follows the same flow as MakeQuery, but each manager also gets
            // the sub query text and is loaded with ExecuteLoadSub. There is no null check on the
            // condition here. A null condition throws on the first StatId read in the array scan,
            // the catch shows both message boxes, and the empty table is returned.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_Filter = aFilter;

            // Stored in the shared field and passed to every sub-level constructor. MakeQuery does
            // not clear it, so the value stays in the field after this call.
            m_SubQuery = aSubQuery;

            m_DataTable = new DataTable();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Same scan as in MakeQuery but over enTwoGridArr. Example: StatId JrSanjungManual
                // is listed, so YSRConnect.YSRCondi is set before its sub manager is built. StatId
                // CgMonthManual is not listed, so its sub load runs with YSRConnect.YSRCondi
                // unchanged.
                for (int index = 0; index < enTwoGridArr.Length; index++)
                {
                    if (m_Condi.StatId == enTwoGridArr[index])
                    {
                        YSRConnect.YSRCondi = m_Condi;
                        break;
                    }
                }

                // Every case in this switch uses the four-argument constructor (condition, grid,
                // sub query, filter) and ExecuteLoadSub. A StatId with a MakeQuery case but none
                // here, such as PsIwDateManual or CheckupPeriod, reaches the default and returns
                // null.
                switch (m_Condi.StatId)
                {
                    case enSubject.AgeJsManual:   //진료 > 회원 나이별 내역

                        PersonAgeJsManager personAgeJsManager = new PersonAgeJsManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personAgeJsManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsTimeJsManual:   //진료 > 회원 시간별 내역

                        PersonTimeJsManager personTimeJsManager = new PersonTimeJsManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personTimeJsManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsJsDateManual:   //진료 > 회원 일별 내역

                        PersonJsDateManager personJsDateManager = new PersonJsDateManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personJsDateManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsDayJsManual:   //진료 > 회원 일자별 입원현황

                        PersonDayJsManager personDayJsManager = new PersonDayJsManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personDayJsManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsSchedManual:    //진료 > 회원 예약내역

                        PersonSchedManager personSchedManager = new PersonSchedManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personSchedManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrOrderManual:   //진료 > 회원 일별지시내역

                        JinryoJsDateOrderManager jinryoJsDateOrderManager = new JinryoJsDateOrderManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoJsDateOrderManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrMnameManual:    //진료 > 회원 담당의별 지시내역

                        JinryoMNameManager jinryoMNameManager = new JinryoMNameManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoMNameManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrVacStatManual:    //진료 > 회원 외래진료 권고현황

                        JinryoVacStatManager jinryoVacStatManager = new JinryoVacStatManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoVacStatManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrSanjungManual:    //진료 > 회원 산정특례환자현황

                        JinryoSanjungManager jinryoSanjungManager = new JinryoSanjungManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoSanjungManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrSinjangManual:    //진료 > 회원 신장투석환자현황

                        JinryoSinjangManager jinryoSinjangManager = new JinryoSinjangManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoSinjangManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrDisManual:    //진료 > 회원 상병별 연령별신환현황

                        JinryoDisAgeManager jinryoDisAgeManager = new JinryoDisAgeManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoDisAgeManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrHyangJungManual:    //진료 > 회원 향정/마약/중추신경 처방자 관리내역

                        JinryoHyangJungManager jinryoHyangJungManager = new JinryoHyangJungManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoHyangJungManager.ExecuteLoadSub();
                        break;

                    // IcPerDayManual has main and sub cases, and neither level copies the
                    // condition, since it is in none of the arrays.
                    case enSubject.IcPerDayManual:    //수납 > 수익 환자별 수납일자 집계 내역

                        IncomePerDayManager incomePerDayManager = new IncomePerDayManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomePerDayManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcCreditCardManual:    //수납 > 수익 카드사 조회 내역 
                        
                        IncomeCreditCardManager incomeCreditCardManager = new IncomeCreditCardManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeCreditCardManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcCashReceiptManual:    //수납 > 수익 현금영수증 집계 내역 
                        
                        IncomeCashReceiptManager incomeCashReceiptManager = new IncomeCashReceiptManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeCashReceiptManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcDongManual:    //수납 > 수익 동별 집계 내역

                        IncomeDongManager incomeDongManager = new IncomeDongManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeDongManager.ExecuteLoadSub();
                        break;

                    // IcJaboSumManual is in enTwoGridArr, so the condition was copied during the
                    // scan before this sub manager is built.
                    case enSubject.IcJaboSumManual:    //수납 > 수익 자보관련 집계 내역 
                        
                        IncomeJaboManager incomeJaboManager = new IncomeJaboManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeJaboManager.ExecuteLoadSub();
                        break;

                    // CgMonthManual has main, sub and detail cases. None of the three levels
                    // copies its condition.
                    case enSubject.CgMonthManual:  //청구 > 청구 월별 청구내역
                       
                        ChungguMonthManager chungguMonthManager = new ChungguMonthManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguMonthManager.ExecuteLoadSub();
                        break;

                    case enSubject.CgDisManual:    //청구 > 청구 상병별 청구내역
                        
                        ChungguDisManager chungguDisManager = new ChungguDisManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguDisManager.ExecuteLoadSub();
                        break;

                    case enSubject.CgOrderManual:   //청구 > 오더형태별 분석내역 
                        
                        ChungguOrderManager chungguOrderManager = new ChungguOrderManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguOrderManager.ExecuteLoadSub();
                        break;

                    // MnWardRateManual is listed in enTwoGridArr, so the sub-level ward rate load
                    // runs with YSRConnect.YSRCondi set to this condition.
                    case enSubject.MnWardRateManual:   //관리 > 병동 병상 가동율 통계
                        
                        ManageWardRateManager manageWardRateManager = new ManageWardRateManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = manageWardRateManager.ExecuteLoadSub();
                        break;

                    case enSubject.UsOrderManual:   //사용자 정의 통계
                        
                        UserDefineManager userDefineManager = new UserDefineManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = userDefineManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsJsPrescripManual:    //진료 > 회원 진료별 처방전 건수 조회

                        PersonJsPrescriptionManager personJsPrescriptionManager = new PersonJsPrescriptionManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personJsPrescriptionManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsAdmGradeManual:    //진료 > 회원 입원등급별 조회
                        
                        PersonADMGradeManager personADMGradeManager = new PersonADMGradeManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personADMGradeManager.ExecuteLoadSub();
                        break;

                    // JrWaitManual has main and sub cases. The deeper indentation of its two
                    // statements does not change how they run.
                    case enSubject.JrWaitManual:    //진료 > 회원 진료대기 시간별 조회
                       
                            JinryoWaitTimeManager jinryoWaitTimeManager = new JinryoWaitTimeManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                            m_DataTable = jinryoWaitTimeManager.ExecuteLoadSub();
                        break;

                    case enSubject.CgDrgManual:    //청구 > 청구 진료기간별 DRG 집계
                        
                        ChungguDRGManager chungguDRGManager = new ChungguDRGManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguDRGManager.ExecuteLoadSub();
                        break;

                    case enSubject.PsAdrgManual:    //진료 > 회원 환자별 DRG 내역

                        PersonADRGManager personADRGManager = new PersonADRGManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personADRGManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcVatMonthManual:    //수납 > 수익 VAT 대상 내역

                        IncomeVATManager incomeVATManager = new IncomeVATManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeVATManager.ExecuteLoadSub();
                        break;

                    case enSubject.CgJbManual:    //청구 > 청구 수납 부담금 내역

                        ChungguJBManager chungguJBManager = new ChungguJBManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguJBManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcNoclaimDate:    //수납 > 수익 BCG 관련 진료내역

                        IncomeBCGManager incomeBCGManager = new IncomeBCGManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeBCGManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrJindanseoManual:    //진료 > 회원 진단서 내역
                        
                        JinryoJindanseoManager jinryoJindanseoManager = new JinryoJindanseoManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoJindanseoManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrNgyManual:    //진료 > 회원 검사/검체 형태별 현황

                        JinryoNGYManager jinryoNGYManager = new JinryoNGYManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoNGYManager.ExecuteLoadSub();
                        break;

                    case enSubject.IcCswManual:    //수납 > 수익 이동급여 지급결과 분석내역

                        IncomeCSWManager incomeCSWManager = new IncomeCSWManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomeCSWManager.ExecuteLoadSub();
                        break;

                    case enSubject.CgDis2Manual:    //청구 > 상병/수술별 다빈도 청구내역

                        ChungguDis2Manager chungguDis2Manager = new ChungguDis2Manager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = chungguDis2Manager.ExecuteLoadSub();
                        break;

                    case enSubject.IcPtGroupManual:    //수납 > 수익 대상자별 수납내역

                        IncomePatientGroupManager incomePatientGroupManager = new IncomePatientGroupManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = incomePatientGroupManager.ExecuteLoadSub();
                        break;

                    case enSubject.evalhyp:    //질평가 > 고혈압 진단환자 관련 내역

                        EvaluationHypManager evaluationHypManager = new EvaluationHypManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = evaluationHypManager.ExecuteLoadSub();
                        break;

                    case enSubject.evalhyp_month:    //질평가 > 고혈압 환자 월별 집계내역

                        EvaluationHyp2Manager evaluationHyp2Manager = new EvaluationHyp2Manager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = evaluationHyp2Manager.ExecuteLoadSub();
                        break;

                    case enSubject.evaldia:    //질평가 > 당뇨병 진단환자 관련 내역
                        
                        EvaluationDiaManager evaluationDiaManager = new EvaluationDiaManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = evaluationDiaManager.ExecuteLoadSub();
                        break;

                    case enSubject.evaldia_month:    //질평가 > 당뇨병 환자 월별 집계내역

                        EvaluationDia2Manager evaluationDia2Manager = new EvaluationDia2Manager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = evaluationDia2Manager.ExecuteLoadSub();
                        break;

                    case enSubject.PSMobileJSManual:    //진료 > 회원 출산지원금 대상자 조회

                        PersonMobileJsManager personMobileJsManager = new PersonMobileJsManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = personMobileJsManager.ExecuteLoadSub();
                        break;

                    case enSubject.JrDefiniteStat:    //진료 > 회원 확정검사현황

                        JinryoDefiniteManager jinryoDefiniteManager = new JinryoDefiniteManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = jinryoDefiniteManager.ExecuteLoadSub();
                        break;

                    // Sub-level case for Checkup. CheckupPeriod and DeliverySCHE have no case here
                    // and return null.
                    case enSubject.Checkup:    //검진접수

                        CheckupManager checkupManager = new CheckupManager(m_Condi, m_Grid, m_SubQuery, m_Filter);
                        m_DataTable = checkupManager.ExecuteLoadSub();
                        break;

                    // As in MakeQuery, a StatId without a case returns null rather than the empty
                    // table.
                    default:
                        m_DataTable = null;
                        break;
                }
            }
            catch (Exception err)
            {
                // Same two-box report as in MakeQuery: the exception text first, then the
                // not-supported message.
                MessageBox.Show(err.Message, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                Cursor.Current = Cursors.Default;

                MessageBox.Show(YSRMsgStr.Stat_Not_Support, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Null for a StatId without a case. The empty table when anything threw, including a
            // null condition. Otherwise the sub manager's table.
            return m_DataTable;
        }


        //DataGrid Make Query Detail
        public static DataTable MakeQuerySub2(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aDetailQuery, string aFilter)
        {
            // Detail-level query. It stores both the sub and detail query strings, then dispatches
            // to the five-argument constructor and ExecuteLoadDetail. Like MakeQuerySub1, it reads
            // StatId without a null check, so a null condition goes straight to the catch.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            // Only this method writes m_DetailQuery. The value stays in the shared field after the
            // call returns.
            m_DetailQuery = aDetailQuery;

            m_DataTable = new DataTable();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Scan over enThreeGridArr. Example: UsOrderManual matches at index 0 and copies
                // the condition. JrOrderManual matches nothing and leaves YSRConnect.YSRCondi
                // unchanged.
                for (int index = 0; index < enThreeGridArr.Length; index++)
                {
                    if (m_Condi.StatId == enThreeGridArr[index])
                    {
                        YSRConnect.YSRCondi = m_Condi;
                        break;
                    }
                }
                
                switch (m_Condi.StatId)
                {
                    // Detail level of the daily-order statistic, which also has main and sub cases
                    // above. Nine StatIds in all have a detail case in this switch.
                    case enSubject.JrOrderManual:
                        
                        JinryoJsDateOrderManager jinryoJsDateOrderManager = new JinryoJsDateOrderManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = jinryoJsDateOrderManager.ExecuteLoadDetail();
                        break;

                    case enSubject.JrDisManual:    //진료 > 회원 상병별 연령별신환현황
                        
                        JinryoDisAgeManager jinryoDisAgeManager = new JinryoDisAgeManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = jinryoDisAgeManager.ExecuteLoadDetail();
                        break;

                    case enSubject.CgMonthManual:    //청구 > 청구 월별 청구내역
                        
                        ChungguMonthManager chungguMonthManager = new ChungguMonthManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = chungguMonthManager.ExecuteLoadDetail();
                        break;

                    case enSubject.UsOrderManual:   //사용자 정의 통계
                        
                        UserDefineManager userDefineManager = new UserDefineManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = userDefineManager.ExecuteLoadDetail();
                        break;

                    // PsAdmGradeManual is at all three levels, but none of the arrays lists it.
                    case enSubject.PsAdmGradeManual:   //입원등급별 조회
                        
                        PersonADMGradeManager personADMGradeManager = new PersonADMGradeManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = personADMGradeManager.ExecuteLoadDetail();
                        break;

                    case enSubject.JrNgyManual:    //진료 > 회원 검사/검체 형태별 현황

                        JinryoNGYManager jinryoNGYManager = new JinryoNGYManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = jinryoNGYManager.ExecuteLoadDetail();
                        break;

                    // The monthly hypertension and diabetes statistics reach detail level, while
                    // evalhyp and evaldia stop at sub level.
                    case enSubject.evalhyp_month:   //질평가 > 고혈압 환자 월별 집계내역
                        
                        EvaluationHyp2Manager evaluationHyp2Manager = new EvaluationHyp2Manager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = evaluationHyp2Manager.ExecuteLoadDetail();
                        break;

                    case enSubject.evaldia_month:   //질평가 > 당뇨병 환자 월별 집계내역
                        
                        EvaluationDia2Manager evaluationDia2Manager = new EvaluationDia2Manager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = evaluationDia2Manager.ExecuteLoadDetail();
                        break;

                    case enSubject.PSMobileJSManual:   //진료 > 회원 출산지원금 대상자 조회
                        
                        PersonMobileJsManager personMobileJsManager = new PersonMobileJsManager(m_Condi, m_Grid, m_SubQuery, m_DetailQuery, m_Filter);
                        m_DataTable = personMobileJsManager.ExecuteLoadDetail();
                        break;
                    // StatIds without a detail case return null, as in the other two grid methods.
                    default:
                        m_DataTable = null;
                        break;
                }
            }
            catch
            {
                // This catch has no exception variable. Unlike the other two grid methods, only
                // the not-supported message is shown, and the exception's own text is not
                // displayed.
                Cursor.Current = Cursors.Default;

                MessageBox.Show(YSRMsgStr.Stat_Not_Support, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Null for a StatId without a detail case, the empty table after a failure, otherwise
            // the detail manager's table.
            return m_DataTable;
        }
       



        /// <summary>
        /// Report-level query for the viewer. It stores the condition and viewer, then, for the
        /// four manage StatIds (day, week, month and year), builds the manager with the condition
        /// and viewer and returns its ExecuteLoad table. It never copies the condition to
        /// YSRConnect.YSRCondi. Its switch has no default, so any other StatId returns the empty
        /// table rather than null, the same as a null condition.
        /// </summary>
        public static DataTable MakeRep(YSRStatSearchCondi aCondi, DataDynamics.ActiveReports.Viewer.Viewer aView)
        {
            m_Condi = aCondi;
            m_View = aView;

            // Remains the result for a null condition, for any StatId outside the four cases, and
            // after a caught failure.
            m_DataTable = new DataTable();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Same null guard as MakeQuery, so a null condition returns the empty table
                // without an exception.
                if (m_Condi != null)
                {
                    switch (m_Condi.StatId)
                    {
                        // Each case here passes the viewer where the grid methods pass a grid. The
                        // four cases differ only in the manager class, which sets the period of
                        // the report.
                        case enSubject.MnDayManual:
                            //병동 병상 가동율 통계

                            ManageDayManager manageDayManager = new ManageDayManager(m_Condi, m_View);
                            m_DataTable = manageDayManager.ExecuteLoad();
                            break;

                        case enSubject.MnWeekManual:
                            //병동 병상 가동율 통계

                            ManageWeekManager manageWeekManager = new ManageWeekManager(m_Condi, m_View);
                            m_DataTable = manageWeekManager.ExecuteLoad();
                            break;

                        case enSubject.MnMonthManual:
                            //병동 병상 가동율 통계

                            ManageMonthManager manageMonthManager = new ManageMonthManager(m_Condi, m_View);
                            m_DataTable = manageMonthManager.ExecuteLoad();
                            break;

                        case enSubject.MnYearManual:
                            //병동 병상 가동율 통계

                            ManageYearManager manageYearManager = new ManageYearManager(m_Condi, m_View);
                            m_DataTable = manageYearManager.ExecuteLoad();
                            break;
                    }
                }
            }
            catch
            {
                // Only the not-supported message is shown; the exception text is not displayed.
                Cursor.Current = Cursors.Default;

                MessageBox.Show(YSRMsgStr.Stat_Not_Support, YSRMsgStr.Stat,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Never null: either the manager's table or the empty table created at entry.
            return m_DataTable;
        }

        /// <summary>
        /// Exports an already loaded table through frmProgress. The form is built first and asked
        /// CheckOutLayer; on false the user only gets the OutLayerFalse message. On true the user
        /// must confirm. If CheckFiles then reports existing output, the user must confirm a second
        /// time before anything is written. Answering No at either prompt ends the method without
        /// any further message.
        /// </summary>
        public static void MakeOutLayer(DataTable aDataTable, YSRStatSearchCondi aCondi)
        {
            try
            {
                //실행
                frmProgress progressForm = new frmProgress(aDataTable, aCondi);
                
                // Decides from the given table and condition whether an export can run at all. The
                // form is constructed even when it cannot, but it is only shown on an export path.
                if (progressForm.CheckOutLayer())
                {
                    // First prompt. Only Yes continues; No skips the rest of the export without a
                    // message.
                    if (MessageBox.Show(YSRMsgStr.Question_Out_Layer, YSRMsgStr.OutLayer,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // True leads to the overwrite question below. False goes straight to the
                        // export with no second prompt.
                        if (progressForm.CheckFiles())
                        {
                            if (MessageBox.Show(YSRMsgStr.Already_OutLayerFile_Exist, YSRMsgStr.OutLayer,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {

                                // The form is shown while InsertStatOutLayer runs, then closed
                                // before the success box appears. Keep this order so the box does
                                // not open over the progress form.
                                progressForm.Show();
                                progressForm.InsertStatOutLayer();
                                progressForm.Close();

                                MessageBox.Show(YSRMsgStr.OutLayerTrue, YSRMsgStr.OutLayer, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // Same three steps as the confirmed-overwrite branch, reached when
                            // CheckFiles finds no existing output.
                            progressForm.Show();
                            progressForm.InsertStatOutLayer();
                            progressForm.Close();

                            MessageBox.Show(YSRMsgStr.OutLayerTrue, YSRMsgStr.OutLayer, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    // Reached only when CheckOutLayer is false. No question is asked and nothing
                    // is written.
                    MessageBox.Show(YSRMsgStr.OutLayerFalse, YSRMsgStr.OutLayer, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                // Any exception from the form or its checks lands here. The user sees the
                // After_Search message, not the exception text. This method never sets the wait
                // cursor itself, so this reset replaces whatever cursor was active when the
                // failure occurred.
                Cursor.Current = Cursors.Default;

                MessageBox.Show(YSRMsgStr.After_Search, YSRMsgStr.OutLayer,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit from the try block, so the default cursor is always restored
                // when MakeOutLayer returns.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
