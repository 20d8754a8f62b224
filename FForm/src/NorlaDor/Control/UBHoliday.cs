/*
 * Keeps one day-classification string per month for a single year and reports whether a given day
 * is marked '1'. LoadHoliday fills the twelve strings from the HOLIDAY row for that year through
 * Dapper when a connection exists. With no connection, or when no row matches, it builds them from
 * weekdays alone through AssignHoliday and DayData. The lunar and solar converters walk
 * lunarTable, reading each string's digits as month lengths for successive years, and count days
 * from a fixed base date. IsHoliday needs a prior LoadHoliday call, because the holiday array
 * starts as twelve null strings.
 */
using System;
using Dapper;
using System.Data.Common;
using System.Linq;

namespace NorlaDor.Control
{
    public class UBHoliday
    {
        #region Protected Data

        /// <summary>
        /// One 13-character string per year, with index 0 as 1881 in both converters. The
        /// converters read '1' and '3' as 29-day months and '2' and '4' as 30-day months, treat
        /// digits above 2 as a leap month, and take a final '0' as "no thirteenth month".
        /// </summary>
        protected string[] lunarTable = new string[]
        {
    "1212122322121", // 1881
    "1212121221220",
    "1121121222120",
    "2112132122122",
    "2112112121220",
    "2121211212120", 
    "2212321121212", 
    "2122121121210", 
    "2122121212120", 
    "1232122121212", 
    "1212121221220", 
    "1121123221222", 
    "1121121212220", 
    "1212112121220", 
    "2121231212121", 
    "2221211212120",         
    "1221212121210",
    "2123221212121",
    "2121212212120",
    "1211212232212", 
    "1211212122210", 
    "2121121212220", 
    "1212132112212",
    "2212112112210",
    "2212211212120",         
    "1221412121212",
    "1212122121210",
    "2112212122120",
    "1231212122212",
    "1211212122210",
    "2121123122122", 
    "2121121122120", 
    "2212112112120", 
    "2212231212112",
    "2122121212120",
    "1212122121210", 
    "2132122122121",
    "2112121222120",
    "1211212322122",
    "1211211221220",
    "2121121121220", 
    "2122132112122", 
    "1221212121120", 
    "2121221212110", 
    "2122321221212", 
    "1121212212210", 
    "2112121221220", 
    "1231211221222",
    "1211211212220",        
    "1221123121221", 
    "2221121121210",
    "2221212112120",
    "1221241212112", 
    "1212212212120", 
    "1121212212210", 
    "2114121212221", 
    "2112112122210",
    "2211211412212", 
    "2211211212120", 
    "2212121121210", 
    "2212214112121",
    "2122122121120", 
    "1212122122120", 
    "1121412122122", 
    "1121121222120", 
    "2112112122120", 
    "2231211212122", 
    "2121211212120", 
    "2212121321212", 
    "2122121121210", 
    "2122121212120", 
    "1212142121212", 
    "1211221221220", 
    "1121121221220", 
    "2114112121222",        
    "1212112121220", 
    "2121211232122", 
    "1221211212120", 
    "1221212121210", 
    "2121223212121", 
    "2121212212120", 
    "1211212212210", 
    "2121321212221", 
    "2121121212220", 
    "1212112112210",        
    "2223211211221", 
    "2212211212120",
    "1221212321212",
    "1212122121210",
    "2112212122120",
    "1211232122212",
    "1211212122210",
    "2121121122210",
    "2212312112212",
    "2212112112120",
    "2212121232112",        
    "2122121212110", 
    "2212122121210",
    "2112124122121", 
    "2112121221220", 
    "1211211221220", 
    "2121321122122",        
    "2121121121220", 
    "2122112112322", 
    "1221212112120", 
    "1221221212110", 
    "2122123221212",
    "1121212212210",
    "2112121221220",
    "1211231212222",
    "1211211212220",
    "1221121121220", 
    "1223212112121", 
    "2221212112120", 
    "1221221232112",        
    "1212212122120", 
    "1121212212210", 
    "2112132212221", 
    "2112112122210", 
    "2211211212210",
    "2221321121212", 
    "2212121121210", 
    "2212212112120", 
    "1232212122112",
    "1212122122110", 
    "2121212322122", 
    "1121121222120", 
    "2112112122120", 
    "2211231212122", 
    "2121211212120", 
    "2122121121210", 
    "2124212112121", 
    "2122121212120", 
    "1212121223212",
    "1211212221220", 
    "1121121221220", 
    "2112132121222", 
    "1212112121220", 
    "2121211212120",        
    "2122321121212", 
    "1221212121210", 
    "2121221212120", 
    "1232121221212", 
    "1211212212210", 
    "2121123212221", 
    "2121121212220", 
    "1212112112220", 
    "1221231211221",        
    "2212211211220", 
    "1212212121210",
    "2123212212121", 
    "2112122122120", 
    "1211212322212",
    "1211212122210", 
    "2121121122120", 
    "2212114112122", 
    "2212112112120", 
    "2212121211210", 
    "2212232121211",        
    "2122122121210", 
    "2112122122120", 
    "1231212122212", 
    "1211211221220", 
    "2121121321222",        
    "2121121121220", 
    "2122112112120", 
    "2122141211212", 
    "1221221212110",
    "2121221221210",
    "2114121221221" // ~ 2050
        };

        /// <summary>
        /// Indexed by month minus 1; each string has one character per day of that month, with the
        /// first character for day 1.
        /// </summary>
        protected string[] holiday = new string[12];

        protected struct holidayInfo
        {
            public int month;
            public int day;
            public int option;
            public int days;
        }

        protected holidayInfo[] specificHoliday = new holidayInfo[]
        {
            new holidayInfo()
            {
                month = 1,
                day = 1,
                option = 1,
                days = 1
                
            },

            new holidayInfo()
            {
                month = 3,
                day = 1,
                option = 2,
                days = 1
            },

            new holidayInfo()
            {
                month = 5,
                day = 5,
                option = 2,
                days = 1
            },

            new holidayInfo()
            {
                month = 6,
                day = 6,
                option = 1,
                days = 1
            },

            new holidayInfo()
            {
                month = 8,
                day = 15,
                option = 2,
                days = 1
            },

            new holidayInfo()
            {
                month = 10,
                day = 3,
                option = 2,
                days = 1
            },

            new holidayInfo()
            {
                month = 10,
                day = 9,
                option = 2,
                days = 1
            },

            new holidayInfo()
            {
                month = 12,
                day = 25,
                option = 1,
                days = 1
            },

            new holidayInfo()
            {
                month = 1,
                day = 1,
                option = -3,
                days = 3
            },

            new holidayInfo()
            {
                month = 8,
                day = 15,
                option = -3,
                days = 3
            },

            new holidayInfo()
            {
                month = 4,
                day = 8,
                option = -2,
                days = 1
            }
        };

        #endregion

        #region Contructor

        public UBHoliday()
        {

        }

        #endregion

        #region Protected Method

        protected void ConvertLunarToSolar(int lYear, int lMonth, int lDay, ref int sYear, ref int sMonth, ref int sDay)
        {
            // Years outside the table are returned unchanged as the solar result.
            if (lYear < 1881 || lYear > 2050)
            {
                sYear = lYear;
                sMonth = lMonth;
                sDay = lDay;
                return;
            }
            // Total =>양력 1881년 1월 30일이 음력 1년 1월 1일
            int Total = 0;

            // 음력 년도 조회를 위해 (지난 해까지)
            int nYear = lYear - 1882;

            if (nYear >= 0)
            {
                // Sums whole years before the target: indices 0 through lYear - 1882, which covers
                // 1881 through lYear - 1. For lYear 1881, nYear is -1 and the loop is skipped.
                for (int i = 0; i <= nYear; ++i)
                {
                    string strMonth = lunarTable[i];
                    // 해당 년도 음력 일 수 조회를 위해
                    for (int j = 0; j < 13; ++j)
                    {
                        Total += (strMonth[j] - 48);  // char '0' => int 48
                    }

                    if (strMonth[12] == '0')
                    {
                        // Each month counts as 28 plus its digit, so 336 is 12 × 28 on top of the
                        // digit sum. The 362 in the other branch is 13 × 28 - 2, which matches the
                        // month walk below, where a leap digit counts as 26 plus the digit.
                        Total += 336;  // 윤달이 없는 해
                    }
                    else
                    {
                        Total += 362;  // 윤달이 있는 해
                    }
                }
            }

            // 년도 선택
            nYear++;

            int nTarget = lMonth - 1;
            int nPos = -1;
            string strMonth2 = lunarTable[nYear];

            // 해당 년도 음력 월 수 조회를 위해
            while (true)
            {
                nPos++;
                if (nPos > 12)
                    break;

                int nMonth = strMonth2[nPos] - 48;

                // 윤달
                if (nMonth > 2)
                {
                    Total += 26 + nMonth;
                    // A leap month is added in full and pushes the target index back by one, so
                    // leap months do not count in lunar month numbering. For lMonth 3 with a leap
                    // digit at position 1, positions 0, 1 and 2 are added and the walk stops at
                    // position 3.
                    nTarget++;
                }
                else
                {
                    if (nPos == nTarget)
                        break;

                    Total += 28 + nMonth;
                }
            }

            // 음력 1월 1일이 양력 1881년 1월 30일이니까
            // 일 수에 29를 더한다.
            Total += lDay + 29;

            DateTime ret = new DateTime(1881, 1, 1, 0, 0, 0);

            // Total에 위에서 새어준 1일을 1을 빼서 Total에 더해준다.
            ret = ret.AddDays(Total - 1);

            sYear = ret.Year;
            sMonth = ret.Month;
            sDay = ret.Day;
        }

        protected void ConverSolarToLunar(int sYear, int sMonth, int sDay, ref int lYear, ref int lMonth, ref int lDay)
        {
            // Years outside the table are returned unchanged as the lunar result.
            if (sYear < 1881 || sYear > 2050)
            {
                lYear = sYear;
                lMonth = sMonth;
                lDay = sDay;
                return;
            }
            // 크기를 구하기 위해
            int nSize = lunarTable.Length;

            // DaySum holds each table year's total length. Digits other than 1 to 4, such as a
            // final '0', add nothing.
            int[] DaySum = new int[nSize];
            for (int i = 0; i < nSize; ++i)
            {
                DaySum[i] = 0;
                string strMonth = lunarTable[i];
                for (int j = 0; j < 12; ++j)
                {
                    switch (strMonth[j])
                    {
                        case '1':
                        case '3':
                            DaySum[i] += 29;
                            break;

                        case '2':
                        case '4':
                            DaySum[i] += 30;
                            break;
                    }
                }

                switch (strMonth[12])
                {
                    case '1':
                    case '3':
                        DaySum[i] += 29;
                        break;

                    case '2':
                    case '4':
                        DaySum[i] += 30;
                        break;
                }
            }

            DateTime dt1 = new DateTime(1881, 1, 30, 0, 0, 0);
            DateTime dt2 = new DateTime(sYear, sMonth, sDay, 0, 0, 0);
            TimeSpan span = dt2 - dt1;

            // The base date counts as day 1, so nDay is a 1-based day number within the whole
            // table span.
            int nDay = span.Days + 1;

            int nPos = 0;

            // Subtracts whole years until nDay fits inside one, leaving nDay as the day within
            // that lunar year.
            for (int i = 0; i < nSize; ++i)
            {
                if (nDay <= DaySum[i])
                {
                    lYear = 1881 + i;
                    nPos = i;
                    break;
                }
                else
                {
                    nDay -= DaySum[i];
                }
            }

            string strMonth2 = lunarTable[nPos];
            int nLastPos;
            // A final '0' means the year has only 12 months to walk.
            if ((strMonth2[12] - 48) == 0)
                nLastPos = 12;
            else
                nLastPos = 13;

            int nYoonMonth = 0;
            int nYoonPos = 0;
            for (int i = 0; i < nLastPos; ++i)
            {
                // Each month's length is found first, and the loop stops once nDay fits in that
                // month; otherwise the month is subtracted and the walk moves on.
                switch (strMonth2[i] - 48)
                {
                    case 0:
                    case 1:
                    case 2:
                        ++nYoonMonth;
                        // Regular months advance the month number and last 28 plus the digit days;
                        // leap months last 26 plus the digit days and keep the previous number, so
                        // a day inside a leap month reports the preceding month. For example, nDay
                        // 45 with a first digit of 1 leaves 16 after 29 days, then 16 fits a month
                        // with digit 2, giving month 2 and day 16.
                        nYoonPos = (strMonth2[i] - 48) + 28;
                        break;

                    default:
                        nYoonPos = (strMonth2[i] - 48) + 26;
                        break;
                }

                if (nDay <= nYoonPos)
                {
                    break;
                }
                else
                {
                    nDay -= nYoonPos;
                }
            }

            lMonth = nYoonMonth;
            lDay = nDay;
        }

        protected string DayData(int year, int month)
        {
            // Months 0 and 13 roll into the neighbouring year, which lets callers ask for the
            // month before January or after December; only one step of wrap is handled.
            if (month < 1)
            {
                month = 12;
                year--;
            }
            if (month > 12)
            {
                month = 1;
                year++;
            }

            string str1 = "";

            DateTime dt1 = new DateTime(year, month, 1, 0, 0, 0);

            int year2 = year;
            int month2 = month + 1;
            if (month2 > 12)
            {
                month2 = 1;
                year2++;
            }

            DateTime dt2 = new DateTime(year2, month2, 1, 0, 0, 0);
            TimeSpan span;
            span = dt2 - dt1;

            // The month length is the gap between the firsts of consecutive months, so February
            // comes out as 28 or 29 according to the year.
            int dDays = span.Days;

            for (int i = 0; i < dDays; ++i)
            {
                DateTime dt = new DateTime(year, month, i + 1, 0, 0, 0);

                // A 31-day month starting on Sunday yields "100000T100000T100000T100000T100".
                switch (dt.DayOfWeek)
                {
                    // 일요일, '1'일 때 red
                    case DayOfWeek.Sunday:
                        str1 += "1";
                        break;

                    // 토요일, 'T'일 때 blue
                    case DayOfWeek.Saturday:
                        str1 += "T";
                        break;

                    default:
                        str1 += "0";
                        break;
                }
            }

            return str1;
        }

        protected string AssignHoliday(int year, int month, bool applyFor5workDay)
        {
            // The result is exactly DayData's weekday string, so in this fallback IsHoliday finds
            // only Sundays.
            return DayData(year, month);
        }

        #endregion

        #region Public Method

        public void LoadHoliday(int year)
        {
            // The connection comes from a shared static data source; when it is null, the
            // weekday-only fallback runs and no query is made.
            DbConnection connection = NorlaDor.Ysr.UBYsrDataConnection.DB.Connection;

            // Database가 없는 상황일 경우 SDK에 있는 데이터를 가져옴.
            if (connection == null)
            {
                for (int i = 0; i < 12; ++i)
                {
                    holiday[i] = AssignHoliday(year, i + 1, false);
                }
                return;
            }

            HolidayInData data = new HolidayInData();
            string query = string.Format("SELECT * FROM HOLIDAY WHERE YEAR = '{0}'", year);
            // Dapper maps result columns to HolidayInData fields by name, so the table needs
            // columns named month1 to month12.
            var ret = connection.Query<HolidayInData>(query);

            if (ret.Count() > 0)
            {
                // Only the first matching row is used; any further rows for the same year are
                // ignored.
                data = ret.AsList()[0];

                holiday[0] = data.month1;
                holiday[1] = data.month2;
                holiday[2] = data.month3;
                holiday[3] = data.month4;
                holiday[4] = data.month5;
                holiday[5] = data.month6;
                holiday[6] = data.month7;
                holiday[7] = data.month8;
                holiday[8] = data.month9;
                holiday[9] = data.month10;
                holiday[10] = data.month11;
                holiday[11] = data.month12;
            }
            else
            {
                for (int i = 0; i < 12; ++i)
                {
                    holiday[i] = AssignHoliday(year, i + 1, false);
                }
            }
        }

        public bool IsHoliday(int month, int day)
        {
            // month must be 1 to 12 and day must fall within that month's string, or the index or
            // Substring call throws. Only '1' counts, so a Saturday's 'T' returns false.
            if (0 == String.Compare(holiday[month - 1].Substring(day - 1, 1), "1"))
                return true;
            return false;
        }

        #endregion

        /// <summary>
        /// Receives one HOLIDAY row. A column missing from the row leaves its field null, and that
        /// month's string is then null in the holiday array.
        /// </summary>
        protected class HolidayInData
        {
            public string month1;
            public string month2;
            public string month3;
            public string month4;
            public string month5;
            public string month6;
            public string month7;
            public string month8;
            public string month9;
            public string month10;
            public string month11;
            public string month12;
        }
    }
}
