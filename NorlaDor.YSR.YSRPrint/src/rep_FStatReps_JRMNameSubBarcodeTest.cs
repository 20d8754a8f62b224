/*
 * Tests, under NUnit, a local copy of fctCheckFinal, which decides whether a given row number is
 * the final one for a row count split into pages of a fixed size. The single test runs four cases
 * of current row, row count and page size in turn. Each case is checked with Assert.AreEqual
 * against a hand-worked expected flag. SetUp sets both flags to true before the test, and each
 * case then overwrites them.
 */
namespace NorlaDor.YSR.YSRPrint
{
    using System.Windows.Forms;
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    
    /// <summary>
    /// rep_FStatReps_JRMNameSubBarcode에 대한 요약 설명입니다.
    /// </summary>
    
    [NUnit.Framework.TestFixture]
    public class rep_FStatReps_JRMNameSubBarcodeTest
    {
        bool bExpected;
        bool bActual;

        [NUnit.Framework.SetUp]
        protected void SetUp()
        {
            bExpected = true;
            bActual = true;
        }

        [NUnit.Framework.Test]
        public void TestfctCheckFinal()
        {
            /* Set Status */
            int intCurRow = 1;
            // 45 rows with a page size of 22 hits the special case, since 44 % 22 == 0, so row 1
            // is not final.
            int intRowCnt = 45;
            int intPageBase = 22;

            bExpected = false;
            bActual = fctCheckFinal(intCurRow, intRowCnt, intPageBase);
            NUnit.Framework.Assert.AreEqual(bExpected, bActual, 
                                            "Fault : Status(intCurRow,intRowCnt,intPageBase) = " + 
                                            intCurRow.ToString() + ", " +
                                            intRowCnt.ToString() + ", " +
                                            intPageBase.ToString()
                                           );

            // Row 46 is final here: with 45 rows, and 44 a multiple of 22, the final row is 46,
            // one past the count.
            intCurRow = 46;
            intRowCnt = 45;
            intPageBase = 22;

            bExpected = true;
            bActual = fctCheckFinal(intCurRow, intRowCnt, intPageBase);
            NUnit.Framework.Assert.AreEqual(bExpected, bActual, 
                                            "Fault : Status(intCurRow,intRowCnt,intPageBase) = " + 
                                            intCurRow.ToString() + ", " +
                                            intRowCnt.ToString() + ", " +
                                            intPageBase.ToString()
                                           );

            // Row 43 is below both the count and the shifted final row, so it is not final.
            intCurRow = 43;
            intRowCnt = 45;
            intPageBase = 22;

            bExpected = false;
            bActual = fctCheckFinal(intCurRow, intRowCnt, intPageBase);
            NUnit.Framework.Assert.AreEqual(bExpected, bActual, 
                                            "Fault : Status(intCurRow,intRowCnt,intPageBase) = " + 
                                            intCurRow.ToString() + ", " +
                                            intRowCnt.ToString() + ", " +
                                            intPageBase.ToString()
                                           );

            // Row 45 equals the count but is still not final, because the special case moves the
            // final row to 46.
            intCurRow = 45;
            intRowCnt = 45;
            intPageBase = 22;

            bExpected = false;
            bActual = fctCheckFinal(intCurRow, intRowCnt, intPageBase);
            NUnit.Framework.Assert.AreEqual(bExpected, bActual, 
                                            "Fault : Status(intCurRow,intRowCnt,intPageBase) = " + 
                                            intCurRow.ToString() + ", " +
                                            intRowCnt.ToString() + ", " +
                                            intPageBase.ToString()
                                           );
        }

        /// <summary>
        /// Returns true when intCurRow is the final row. Normally that is the row equal to
        /// intRowCnt, but when intRowCnt - 1 is an exact multiple of intPageBase the final row is
        /// intRowCnt + 1. Example: 45 rows with a page size of 22 gives 44 % 22 == 0, so only row
        /// 46 is final. With 40 rows, 39 % 22 is 17, so row 40 is final. An intPageBase of zero
        /// throws DivideByZeroException. An intRowCnt of 1 always takes the special case, since 0 %
        /// n is 0.
        /// </summary>
        private bool fctCheckFinal(int intCurRow, int intRowCnt, int intPageBase)
        {
            if( (intRowCnt - 1) % intPageBase == 0 )
            {
                return intCurRow == (intRowCnt + 1) ? true : false;
            }

            return intCurRow == intRowCnt ? true : false;
        }
    }
}
