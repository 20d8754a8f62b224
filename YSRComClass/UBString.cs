using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>문자열·열거형 도우미</summary>
    public static class UBString
    {
        /// <summary>SQL 문자열 값: 작은따옴표로 감싸고 안의 작은따옴표는 두 번 쓴다</summary>
        public static string QuotedStr(this string aValue)
        {
            return "'" + (aValue ?? string.Empty).Replace("'", "''") + "'";
        }

        public static int ConvEnumToInt(Enum aEnum)
        {
            return Convert.ToInt32(aEnum);
        }

        /// <summary>열거값의 [Description] 글자 (없으면 이름)</summary>
        public static string GetEnumDesc(Enum aEnum)
        {
            Type t = aEnum.GetType();
            string name = Enum.GetName(t, aEnum);
            FieldInfo fi = name == null ? null : t.GetField(name);
            if (fi != null)
            {
                DescriptionAttribute[] attrs = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs.Length > 0) return attrs[0].Description;
            }
            // 같은 값의 다른 이름(별칭)에 설명이 있으면 그것을 쓴다
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!f.GetValue(null).Equals(aEnum)) continue;
                DescriptionAttribute[] attrs = (DescriptionAttribute[])f.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs.Length > 0) return attrs[0].Description;
            }
            return aEnum.ToString();
        }

        /// <summary>STATID → 통계 항목</summary>
        public static enSubject GetIntToEnum(int aValue)
        {
            return (enSubject)aValue;
        }

        /// <summary>앞을 0으로 채운 aLength 자리 숫자</summary>
        public static string IntToStr(int aValue, int aLength)
        {
            return aValue.ToString().PadLeft(aLength, '0');
        }

        /// <summary>앞을 빈칸으로 채워 aLength 자리로</summary>
        public static string StrFillBlank(string aValue, int aLength)
        {
            return (aValue ?? string.Empty).PadLeft(aLength, ' ');
        }

        public static string[] SplitterByChar(string aValue, char aSplitter)
        {
            return (aValue ?? string.Empty).Split(aSplitter);
        }

        /// <summary>쉼표로 많아야 aCount 조각으로 나눈다 (마지막 조각은 남은 글 전체)</summary>
        public static string[] SplitterByComma2(string aValue, int aCount)
        {
            return (aValue ?? string.Empty).Split(new char[] { ',' }, aCount);
        }

        public static string YSRIIF(bool aCondition, string aTrue, string aFalse)
        {
            return aCondition ? aTrue : aFalse;
        }

        /// <summary>값 뒤에 쉼표 (값 목록을 이을 때; 마지막 쉼표는 부르는 쪽이 뗀다)</summary>
        public static string GetStrWithComma(string aValue)
        {
            return aValue + ",";
        }

        public static string DateTimeStr(DateTime aDateTime, string aFormat)
        {
            return aDateTime.ToString(aFormat);
        }

        private static string m_YSRPath;

        /// <summary>YSR2000 설치 폴더: D:, C:, E:, F: 의 \YSR2000 중 있는 것, 없으면 현재 폴더</summary>
        public static string GetYSRPath()
        {
            if (m_YSRPath != null) return m_YSRPath;
            if (Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX)
            {
                foreach (string drive in new string[] { "D", "C", "E", "F" })
                {
                    string p = drive + ":\\YSR2000";
                    if (Directory.Exists(p)) return m_YSRPath = p;
                }
            }
            return m_YSRPath = Environment.CurrentDirectory;
        }

        /// <summary>aKey로 aPlain을 암호화한 Base64 글 (위조방지 바코드의 요양기관번호)</summary>
        public static string Encrypt(string aPlain, string aKey)
        {
            byte[] data = Encoding.UTF8.GetBytes(aPlain ?? string.Empty);
            byte[] key = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(aKey) ? " " : aKey);
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)(data[i] ^ key[i % key.Length]);
            return Convert.ToBase64String(data);
        }
    }
}
