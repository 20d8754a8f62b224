/*
 * Checks, under NUnit, three string helpers kept as local copies in the fixture: an MD5 hex digest
 * of an ASCII code string and two page-label builders. Each test sets strExpected, fills strActual
 * from a local helper and compares the two with Assert.AreEqual. SetUp empties both fields before
 * every test, so no value carries over from one test to the next.
 */
namespace NorlaDor.YSR.YSRPrint
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// R_JRMNameSubBarcode에 대한 요약 설명입니다.
    /// </summary>
    
    [NUnit.Framework.TestFixture ]
    public class R_JRMNameSubBarcodeTest
    {   
        string strExpected = "";
        string strActual   = "";
        
        [NUnit.Framework.SetUp]
        protected void SetUp()
        {
            strExpected = "";
            strActual   = "";
        }

        [NUnit.Framework.Test]
        public void TestMakeHash()
        {
            #region 정상적인 HASH VALUE 생성
            // Eight ASCII characters hash to 16 MD5 bytes, so the expected digest is 32 lowercase
            // hex characters.
            string testVal = "41313500";
            strExpected = "f17432ad73b68732639fd47fc30b58cd";

            strActual = MakeHash(testVal);
            NUnit.Framework.Assert.AreEqual(strExpected, strActual, "Fault");
            #endregion
        }

        #region 해시값 일관성 유지를 위해 실제 해당함수를 그대로 가져옴

        /// <summary>
        /// Encodes the input as ASCII, hashes those bytes with MD5 and writes each of the 16 result
        /// bytes as two hex digits, so a returned digest is 32 characters long. Encoding.ASCII
        /// replaces characters outside ASCII with '?' before hashing. The test checks only this
        /// local copy, so its expected value holds only while this body stays as it is.
        /// </summary>
        public string MakeHash(string yoyangNum)
        {
            MD5CryptoServiceProvider md5CryptoService = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] encodedBytes = System.Text.Encoding.ASCII.GetBytes(yoyangNum);

            encodedBytes = md5CryptoService.ComputeHash(encodedBytes);

            string hashValue = "";
            // The "x2" format pads each byte to two digits, so 0x0f becomes "0f" and the digest
            // keeps a fixed width.
            for(int i = 0; i < encodedBytes.Length; i++)
            {
                hashValue += encodedBytes[i].ToString("x2").ToLower();
            }

            return hashValue;
        }

        #endregion

        #region TotalPage TEST
        [NUnit.Framework.Test]
        public void TestTotalPage()
        {
            #region 전체페이지가 10일 때
            long arg_Page  = 10;
            strExpected = "총 10쪽중 ";
            strActual   = TotalPage(arg_Page);

            NUnit.Framework.Assert.AreEqual(strExpected, strActual, "Fault : Status(lArg) = " + arg_Page.ToString());
            #endregion
        }
        #endregion

        #region PageNum TEST
        [NUnit.Framework.Test]
        public void TestPageNum()
        {
            #region 현재페이지가 10일 때
            int arg_Page  = 10;
            strExpected = "10쪽";
            strActual   = PageNum(arg_Page);

            NUnit.Framework.Assert.AreEqual(strExpected, strActual, "Fault : Status(intArg) = " + arg_Page.ToString());
            #endregion
        }
        #endregion

        #region 전체 페이지 반환 (글로벌로 지정된 해당 함수를 그대로 옮김) 일관성 유지위해 옮김.
        /// <summary>
        /// Places the number between "총 " and "쪽중 ", so 10 gives "총 10쪽중 " with a trailing space.
        /// The test's expected string must match that space exactly.
        /// </summary>
        private string TotalPage(long _pcnt)
        {
            return "총 " + System.Convert.ToString(_pcnt) + "쪽중 ";
        }
        #endregion

        #region 현재 페이지 반환 (글로벌로 지정된 해당 함수를 그대로 옮김) 일관성 유지위해 옮김.
        /// <summary>
        /// Appends "쪽" to the page number with no space between them, so 10 becomes "10쪽".
        /// </summary>
        private string PageNum(int _page)
        {
            return System.Convert.ToString(_page) +"쪽"; 
        }
        #endregion
    }
}
