/*
 * For every report key, builds a holder of the given type over shared sample rows and drives
 * `ubCRpt` twice. First it opens the preview, which is printed to file, and then it exports to
 * Excel. A handler answers each window by type or title: the preview, the print and print-to-file
 * dialogs, the privacy reason box and the save dialog. Any other window is recorded and fails the
 * test. Page count, preview text, page image files and sheet text are all checked against the same
 * rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;

namespace YSRPrint.Tests
{
    /// <summary>Every report key of 006's StatPrintExcelCom, previewed, printed (to a file) and exported to Excel through ubCRpt as 006 calls it.</summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class ReportKeyTests
    {
        /// <summary>
        /// Each case pairs a report key with the holder type, subject and view level passed to
        /// `ubCRpt`. A subject often appears at several levels: 예약환자통계 uses `clsPSSchedMain` at
        /// `Main` and `clsPSSchedSub` at `Sub`. Some subjects map several `Main` keys to different
        /// holders, as `IcMonthTaxManual` does with four. `JrMnameManual` at `Sub` appears twice,
        /// with `clsJRMNameSub` and `clsJRMNameSubNoBarcode`, so the key alone selects the layout
        /// there.
        /// </summary>
        [TestCase("통계-연령대별환자현황", typeof(clsAgeJsMain), enSubject.AgeJsManual, enViewLarge.Main)]
        [TestCase("통계-연령대별환자현황-내원일별", typeof(clsAgeJsSub), enSubject.AgeJsManual, enViewLarge.Sub)]
        [TestCase("통계-시간대별환자현황", typeof(clsPSTimeJsMain), enSubject.PsTimeJsManual, enViewLarge.Main)]
        [TestCase("통계-시간대별환자현황-내원일별", typeof(clsPSTimeJsSub), enSubject.PsTimeJsManual, enViewLarge.Sub)]
        [TestCase("통계-내원일별환자현황", typeof(clsPSJsDateMain), enSubject.PsJsDateManual, enViewLarge.Main)]
        [TestCase("통계-내원일별환자현황-내원일별", typeof(clsPSJsDateSub), enSubject.PsJsDateManual, enViewLarge.Sub)]
        [TestCase("통계-요일별환자현황", typeof(clsPSDayJsMain), enSubject.PsDayJsManual, enViewLarge.Main)]
        [TestCase("통계-요일별환자현황-내원일별", typeof(clsPSDayJsSub), enSubject.PsDayJsManual, enViewLarge.Sub)]
        [TestCase("통계-입원환자현황", typeof(clsPSIwDate), enSubject.PsIwDateManual, enViewLarge.Main)]
        [TestCase("통계-퇴원환자현황", typeof(clsPSTwDate), enSubject.PsTwDateManual, enViewLarge.Main)]
        [TestCase("통계-예약환자통계", typeof(clsPSSchedMain), enSubject.PsSchedManual, enViewLarge.Main)]
        [TestCase("통계-예약환자통계-환자별", typeof(clsPSSchedSub), enSubject.PsSchedManual, enViewLarge.Sub)]
        [TestCase("통계-보건소통계", typeof(clsPSNewPuHeCen), enSubject.PsNewPuHeCenManual, enViewLarge.Main)]
        [TestCase("통계-보건소통계2", typeof(clsPSPuHeCen), enSubject.PsPuHeCenManual, enViewLarge.Main)]
        [TestCase("통계-기간별처방통계", typeof(clsJROrderMain), enSubject.JrOrderManual, enViewLarge.Main)]
        [TestCase("통계-기간별처방통계-내원일별", typeof(clsJROrderSub), enSubject.JrOrderManual, enViewLarge.Sub)]
        [TestCase("통계-기간별처방통계-내원일별-내원환자", typeof(clsJROrderDetail), enSubject.JrOrderManual, enViewLarge.Detail)]
        [TestCase("통계-제약사별통계", typeof(clsJRMNameMain), enSubject.JrMnameManual, enViewLarge.Main)]
        [TestCase("통계-제약사별통계-제약사별", typeof(clsJRMNameSub), enSubject.JrMnameManual, enViewLarge.Sub)]
        [TestCase("통계-예방접종환자통계", typeof(clsJRVacStatMain), enSubject.JrVacStatManual, enViewLarge.Main)]
        [TestCase("통계-예방접종환자통계-환자목록", typeof(clsJRVacStatSub), enSubject.JrVacStatManual, enViewLarge.Sub)]
        [TestCase("통계-예방접종관리대장", typeof(clsJRVacNoteMain), enSubject.JrVacNoteManual, enViewLarge.Main)]
        [TestCase("통계-만성질환관리대장", typeof(clsJRMansungMain), enSubject.JrMansungManual, enViewLarge.Main)]
        [TestCase("통계-산정특례환자통계", typeof(clsJRSanjungMain), enSubject.JrSanjungManual, enViewLarge.Main)]
        [TestCase("통계-산정특례환자통계-내원일별", typeof(clsJRSanjungSub), enSubject.JrSanjungManual, enViewLarge.Sub)]
        [TestCase("통계-신장투석환자통계", typeof(clsJRSinjangMain), enSubject.JrSinjangManual, enViewLarge.Main)]
        [TestCase("통계-신장투석환자통계-내원일별", typeof(clsJRSinjangSub), enSubject.JrSinjangManual, enViewLarge.Sub)]
        [TestCase("통계-연령별상병통계", typeof(clsJRDisMain), enSubject.JrDisManual, enViewLarge.Main)]
        [TestCase("통계-연령별상병통계-연령별", typeof(clsJRDisSub), enSubject.JrDisManual, enViewLarge.Sub)]
        [TestCase("통계-연령별상병통계-연령별-내원환자", typeof(clsJRDisDetail), enSubject.JrDisManual, enViewLarge.Detail)]
        [TestCase("통계-향정약품사용통계", typeof(clsJRHyangJungMain), enSubject.JrHyangJungManual, enViewLarge.Main)]
        [TestCase("통계-향정약품사용통계-내원일별", typeof(clsJRHyangJungSub), enSubject.JrHyangJungManual, enViewLarge.Sub)]
        [TestCase("통계-월별건당통계", typeof(clsJRMonthGunMain), enSubject.JrMonthGun, enViewLarge.Main)]
        [TestCase("통계-환자별매출통계", typeof(clsICPaJsDateMain), enSubject.IcPaJsDateManual, enViewLarge.Main)]
        [TestCase("통계-일일수입통계", typeof(clsICPerDayMain), enSubject.IcPerDayManual, enViewLarge.Main)]
        [TestCase("통계-일일수입통계-환자별", typeof(clsICPerDaySub), enSubject.IcPerDayManual, enViewLarge.Sub)]
        [TestCase("통계-월간수입통계-과세포함", typeof(clsICPerMonthIncludeTaxMain), enSubject.IcPerMonthManual, enViewLarge.Main)]
        [TestCase("통계-월간수입통계", typeof(clsICPerMonthMain), enSubject.IcPerMonthManual, enViewLarge.Main)]
        [TestCase("통계-일별수입통계-과세포함", typeof(clsICEachPerDayIncludeTaxMain), enSubject.IcEachPerDayManual, enViewLarge.Main)]
        [TestCase("통계-일별수입통계", typeof(clsICEachPerDayMain), enSubject.IcEachPerDayManual, enViewLarge.Main)]
        [TestCase("통계-월별수입통계-과세포함", typeof(clsICEachPerMonthIncludeTaxhMain), enSubject.IcEachPerMonthManual, enViewLarge.Main)]
        [TestCase("통계-월별수입통계", typeof(clsICEachPerMonthMain), enSubject.IcEachPerMonthManual, enViewLarge.Main)]
        [TestCase("통계-보험구분별통계", typeof(clsICUdeptSumMain), enSubject.IcUdeptSumManual, enViewLarge.Main)]
        [TestCase("통계-항목별진료실적통계", typeof(clsICItemMain), enSubject.IcItemManual, enViewLarge.Main)]
        [TestCase("통계-퇴원환자수입통계", typeof(clsICTwSumMain), enSubject.IcTwSumManual, enViewLarge.Main)]
        [TestCase("통계-재원환자수입통계", typeof(clsICIwSumMain), enSubject.IcIwSumManual, enViewLarge.Main)]
        [TestCase("통계-신용카드수납통계", typeof(clsICCreditCardMain), enSubject.IcCreditCardManual, enViewLarge.Main)]
        [TestCase("통계-신용카드수납통계-환자별", typeof(clsICCreditCardSub), enSubject.IcCreditCardManual, enViewLarge.Sub)]
        [TestCase("통계-현금영수증발급통계", typeof(clsICCashReceiptMain), enSubject.IcCashReceiptManual, enViewLarge.Main)]
        [TestCase("통계-현금영수증발급통계-환자별", typeof(clsICCashReceiptSub), enSubject.IcCashReceiptManual, enViewLarge.Sub)]
        [TestCase("통계-지역별매출통계", typeof(clsICDongMain), enSubject.IcDongManual, enViewLarge.Main)]
        [TestCase("통계-지역별매출통계-환자별", typeof(clsICDongSub), enSubject.IcDongManual, enViewLarge.Sub)]
        [TestCase("통계-월별세무통계-자보산재비급여포함", typeof(clsICMonthTaxJsBMain), enSubject.IcMonthTaxManual, enViewLarge.Main)]
        [TestCase("통계-월별세무통계-자보산재포함", typeof(clsICMonthTaxJsMain), enSubject.IcMonthTaxManual, enViewLarge.Main)]
        [TestCase("통계-월별세무통계-비급여포함", typeof(clsICMonthTaxBMain), enSubject.IcMonthTaxManual, enViewLarge.Main)]
        [TestCase("통계-월별세무통계", typeof(clsICMonthTaxMain), enSubject.IcMonthTaxManual, enViewLarge.Main)]
        [TestCase("통계-연별세무통계-자보산재비급여포함", typeof(clsICYearTaxJsBMain), enSubject.IcYearTaxManual, enViewLarge.Main)]
        [TestCase("통계-연별세무통계-자보산재포함", typeof(clsICYearTaxJsMain), enSubject.IcYearTaxManual, enViewLarge.Main)]
        [TestCase("통계-연별세무통계-비급여포함", typeof(clsICYearTaxBMain), enSubject.IcYearTaxManual, enViewLarge.Main)]
        [TestCase("통계-연별세무통계", typeof(clsICYearTaxMain), enSubject.IcYearTaxManual, enViewLarge.Main)]
        [TestCase("통계-자보수입통계", typeof(clsICJaboMain), enSubject.IcJaboSumManual, enViewLarge.Main)]
        [TestCase("통계-자보수입통계-보험사별", typeof(clsICJaboSub), enSubject.IcJaboSumManual, enViewLarge.Sub)]
        [TestCase("통계-월별청구서", typeof(clsCGMonthMain), enSubject.CgMonthManual, enViewLarge.Main)]
        [TestCase("통계-월별청구서-보험구분별", typeof(clsCGMonthSub), enSubject.CgMonthManual, enViewLarge.Sub)]
        [TestCase("통계-월별청구서-환자별", typeof(clsCGMonthDetail), enSubject.CgMonthManual, enViewLarge.Detail)]
        [TestCase("통계-월별청구통계", typeof(clsCGEachMonthMain), enSubject.CgEachMonthManual, enViewLarge.Main)]
        [TestCase("통계-기간별병명별청구통계", typeof(clsCGDisMain), enSubject.CgDisManual, enViewLarge.Main)]
        [TestCase("통계-기간별병명별청구통계-환자별", typeof(clsCGDisSub), enSubject.CgDisManual, enViewLarge.Sub)]
        [TestCase("통계-진료비별청구통계", typeof(clsCGJinryoMain), enSubject.CgJinryoManual, enViewLarge.Main)]
        [TestCase("통계-처방별청구통계", typeof(clsCGOrderMain), enSubject.CgOrderManual, enViewLarge.Main)]
        [TestCase("통계-처방별청구통계-처방별", typeof(clsCGOrderSub), enSubject.CgOrderManual, enViewLarge.Sub)]
        [TestCase("통계-일일경영보고서", typeof(clsMNDayMain), enSubject.MnDayManual, enViewLarge.Main)]
        [TestCase("통계-주간경영보고서", typeof(clsMNWeekMain), enSubject.MnWeekManual, enViewLarge.Main)]
        [TestCase("통계-월간경영보고서", typeof(clsMNMonthMain), enSubject.MnMonthManual, enViewLarge.Main)]
        [TestCase("통계-연간경영보고서", typeof(clsMNYearMain), enSubject.MnYearManual, enViewLarge.Main)]
        [TestCase("통계-병상가동률", typeof(clsMNWardRateMain), enSubject.MnWardRateManual, enViewLarge.Main)]
        [TestCase("통계-병상가동률-내원일별", typeof(clsMNWardRateSub), enSubject.MnWardRateManual, enViewLarge.Sub)]
        [TestCase("통계-사용자통계", typeof(clsUSOrderMain), enSubject.UsOrderManual, enViewLarge.Main)]
        [TestCase("통계-사용자통계-내원일별", typeof(clsUSOrderSub), enSubject.UsOrderManual, enViewLarge.Sub)]
        [TestCase("통계-사용자통계-내원일별-내원환자", typeof(clsUSOrderDetail), enSubject.UsOrderManual, enViewLarge.Detail)]
        [TestCase("통계-정율정액통계", typeof(clsCGJungAekMain), enSubject.CgJungAekManual, enViewLarge.Main)]
        [TestCase("통계-주사제처방률", typeof(clsJRJusaMain), enSubject.JrJusaManual, enViewLarge.Main)]
        [TestCase("통계-항생제처방률", typeof(clsJRHangMain), enSubject.JrHangManual, enViewLarge.Main)]
        [TestCase("통계-감액환자통계", typeof(clsICGamAekMain), enSubject.IcGamAekManual, enViewLarge.Main)]
        [TestCase("통계-원외처방전발행통계", typeof(clsPSJsPrescripMain), enSubject.PsJsPrescripManual, enViewLarge.Main)]
        [TestCase("통계-원외처방전발행통계-환자별", typeof(clsPSJsPrescripSub), enSubject.PsJsPrescripManual, enViewLarge.Sub)]
        [TestCase("통계-주단위청구통계", typeof(clsCGEachWeekMain), enSubject.CgEachWeekManual, enViewLarge.Main)]
        [TestCase("통계-건강검진대상환자통계", typeof(clsLifeTurning), enSubject.LifeTurningManual, enViewLarge.Main)]
        [TestCase("통계-입원료차등제통계-기간별", typeof(clsPSADMGradeMain), enSubject.PsAdmGradeManual, enViewLarge.Main)]
        [TestCase("통계-입원료차등제통계-날짜별", typeof(clsPSADMGradeSub), enSubject.PsAdmGradeManual, enViewLarge.Sub)]
        [TestCase("통계-입원료차등제통계-환자목록", typeof(clsPSADMGradeDetail), enSubject.PsAdmGradeManual, enViewLarge.Detail)]
        [TestCase("통계-진료대기시간-기간별", typeof(clsJRWaitMain), enSubject.JrWaitManual, enViewLarge.Main)]
        [TestCase("통계-진료대기시간-날짜별", typeof(clsJRWaitSub), enSubject.JrWaitManual, enViewLarge.Sub)]
        [TestCase("통계-DRG통계-기간별", typeof(clsCGDRGMain), enSubject.CgDrgManual, enViewLarge.Main)]
        [TestCase("통계-DRG통계-DRG별", typeof(clsCGDRGSub), enSubject.CgDrgManual, enViewLarge.Sub)]
        [TestCase("통계-ADRG통계-기간별", typeof(clsPSAdrgMain), enSubject.PsAdrgManual, enViewLarge.Main)]
        [TestCase("통계-ADRG통계-ADRG별", typeof(clsPSAdrgSub), enSubject.PsAdrgManual, enViewLarge.Sub)]
        [TestCase("통계-자보통계-기간별", typeof(clsCGJBMain), enSubject.CgJbManual, enViewLarge.Main)]
        [TestCase("통계-자보통계-보험사별", typeof(clsCGJBSub), enSubject.CgJbManual, enViewLarge.Sub)]
        [TestCase("통계-부가세통계-기간별", typeof(clsICVATMain), enSubject.IcVatMonthManual, enViewLarge.Main)]
        [TestCase("통계-부가세통계-월별", typeof(clsICVATSub), enSubject.IcVatMonthManual, enViewLarge.Sub)]
        [TestCase("통계-비청구내원일통계-기간별", typeof(clsICBCGMain), enSubject.IcNoclaimDate, enViewLarge.Main)]
        [TestCase("통계-비청구내원일통계-환자별", typeof(clsICBCGSub), enSubject.IcNoclaimDate, enViewLarge.Sub)]
        [TestCase("통계-진단서통계-기간별", typeof(clsJRJindanseoMain), enSubject.JrJindanseoManual, enViewLarge.Main)]
        [TestCase("통계-진단서통계-환자별", typeof(clsJRJindanseoSub), enSubject.JrJindanseoManual, enViewLarge.Sub)]
        [TestCase("통계-비급여처방통계-기간별", typeof(clsJRNGYMain), enSubject.JrNgyManual, enViewLarge.Main)]
        [TestCase("통계-비급여처방통계-내원일별", typeof(clsJRNGYSub), enSubject.JrNgyManual, enViewLarge.Sub)]
        [TestCase("통계-비급여처방통계-내원일별-내원환자", typeof(clsJRNGYDetail), enSubject.JrNgyManual, enViewLarge.Detail)]
        [TestCase("통계-차상위환자통계", typeof(clsICCSWMain), enSubject.IcCswManual, enViewLarge.Main)]
        [TestCase("통계-차상위환자통계-환자목록", typeof(clsICCSWSub), enSubject.IcCswManual, enViewLarge.Sub)]
        [TestCase("통계-기간별병명별청구통계(2)", typeof(clsCGDis2Main), enSubject.CgDis2Manual, enViewLarge.Main)]
        [TestCase("통계-기간별병명별청구통계(2)-환자별", typeof(clsCGDis2Sub), enSubject.CgDis2Manual, enViewLarge.Sub)]
        [TestCase("통계-FollowUp대상환자현황", typeof(clsPSFU), enSubject.PsFollowUp, enViewLarge.Main)]
        [TestCase("통계-환자그룹별통계", typeof(clsICPatientGroupMain), enSubject.IcPtGroupManual, enViewLarge.Main)]
        [TestCase("통계-환자그룹별통계-환자목록", typeof(clsICPatientGroupSub), enSubject.IcPtGroupManual, enViewLarge.Sub)]
        [TestCase("통계-모바일접수통계", typeof(clsPSMobileJSMain), enSubject.PSMobileJSManual, enViewLarge.Main)]
        [TestCase("통계-모바일접수통계-일자목록", typeof(clsPSMobileJSSub), enSubject.PSMobileJSManual, enViewLarge.Sub)]
        [TestCase("통계-모바일접수통계-수진자목록", typeof(clsPSMobileJSDetail), enSubject.PSMobileJSManual, enViewLarge.Detail)]
        [TestCase("통계-확진검사환자통계", typeof(clsJRDefiniteMain), enSubject.JrDefiniteStat, enViewLarge.Main)]
        [TestCase("통계-확진검사환자통계-내원일별", typeof(clsJRDefiniteSub), enSubject.JrDefiniteStat, enViewLarge.Sub)]
        [TestCase("통계-분만일정현황", typeof(clsDeliverySCHE), enSubject.DeliverySCHE, enViewLarge.Main)]
        [TestCase("통계-검진현황", typeof(clsCheckupMain), enSubject.Checkup, enViewLarge.Main)]
        [TestCase("통계-검진현황-환자별", typeof(clsCheckupSub), enSubject.Checkup, enViewLarge.Sub)]
        [TestCase("통계-기간별검진현황", typeof(clsCheckupPeriodMain), enSubject.CheckupPeriod, enViewLarge.Main)]
        [TestCase("통계-제약사별통계-제약사별(약품별)", typeof(clsJRMNameSubNoBarcode), enSubject.JrMnameManual, enViewLarge.Sub)]
        public void PreviewPrintAndExcelHoldTheRows(string key, Type holder, enSubject stat, enViewLarge view)
        {
            // This one table backs both runs, so preview and sheet are checked against the same
            // data.
            DataTable rows = Harness.Rows(3);
            // `other` stays null unless an unexpected window appears, and `text` stays null unless
            // a preview opens, which makes the later `Contains` check fail.
            string text = null, other = null;
            // This is the target given to the print-to-file dialog. The page images counted later
            // match the pattern "ysrprint-key_*.png" in the same temp folder.
            string printed = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ysrprint-key.ps");
            // Images left by earlier cases are removed first. Otherwise the page-image count would
            // include them and disagree with this report's page count.
            foreach (string old in System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "ysrprint-key_*.png")) System.IO.File.Delete(old);
            // This stays 0 if no preview opens, which makes the at-least-one-page assertion fail.
            int pages = 0;
            // The first delegate starts the preview through `Excute`. The second is handed each
            // window that opens while it runs and must dismiss it, or the run cannot finish.
            Harness.Run(
                () => new ubCRpt(Harness.Holder(holder, rows, stat), key, string.Empty, true, stat, view, Harness.User, "127.0.0.1", "FStat.exe").Excute(),
                form =>
                {
                    // Page count and text are read from the viewer's document before the preview's
                    // print and close buttons are pressed.
                    if (form is fPrinter preview)
                    {
                        // `Harness.Viewer` returns the viewer hosted by the preview, whose
                        // `Document` holds the rendered pages.
                        var doc = Harness.Viewer(preview).Document;
                        // Kept for comparison with the number of page images the print-to-file run
                        // leaves behind.
                        pages = doc.Pages.Count;
                        text = string.Join("|", Harness.Texts(doc));
                        ((Button)preview.Controls.Find("bt_print", true)[0]).PerformClick();
                        // Pressing print raises the "Print" dialog, which the handler sends to
                        // file. The following "Print to file" dialog is then given the temp path
                        // above. The preview is closed last.
                        preview.bt_Close.PerformClick();
                    }
                    else if (form.Text == "Print") Harness.PrintToFile(form);
                    else if (form.Text == "Print to file") Harness.SaveAs(form, printed);
                    else { other = form.Text + ": " + string.Join(" ", Harness.Find<Control>(form).Select(c => c.Text)); form.Close(); }
                });
            // The message carries the unexpected window's title plus the text of every control
            // found on it, so the failure shows what the window asked.
            Assert.IsNull(other, "a window other than the preview opened");
            // At least one page must be rendered, even for reports that show only a single record.
            Assert.That(pages, Is.GreaterThanOrEqualTo(1));
            // Reports bound to the rows show each row; the one-record reports show the first.
            Assert.That(text, Does.Contain("R0C"));
            // Printing to file must leave exactly one image per preview page. For example, a
            // two-page preview must leave two matching files, no more and no fewer.
            Assert.AreEqual(pages, System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "ysrprint-key_*.png").Length, "printed pages");

            // The sheet path is fixed and deleted first, so `SheetText` reads this export rather
            // than one left by a previous case.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ysrprint-key.xls");
            System.IO.File.Delete(file);
            // A second holder and `ubCRpt`, built from the same arguments, drive the export. The
            // sheet is therefore produced by a fresh instance rather than the one that just
            // previewed.
            Harness.Run(
                () => new ubCRpt(Harness.Holder(holder, rows, stat), key, string.Empty, true, stat, view, Harness.User, "127.0.0.1", "FStat.exe").ExecuteExcel(),
                form =>
                {
                    // The export asks for a reason before the save dialog. The reason box is
                    // filled and confirmed, and "Save As" then receives the temp path. Each branch
                    // matches by window, so the handler does not depend on the order the windows
                    // appear in.
                    if (form is frmPrivacyMemo memo)
                    {
                        memo.Controls.Find("tBPrivacyMemo", true)[0].Text = "통계 점검";
                        ((Button)memo.Controls.Find("btnOK", true)[0]).PerformClick();
                    }
                    else if (form.Text == "Save As") Harness.SaveAs(form, file);
                    else { other = form.Text; form.Close(); }
                });
            // Only the reason box and the save dialog are expected here. Any other title ends up
            // in `other` and fails with this message.
            Assert.IsNull(other, "a window other than the reason and the save dialog opened");
            // The exported sheet must contain the same fragment as the preview text, so rows that
            // reach the preview but are dropped from the export fail here.
            Assert.That(Harness.SheetText(file), Does.Contain("R0C"));
        }
    }
}
