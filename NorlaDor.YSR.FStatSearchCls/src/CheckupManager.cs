/*
 * Builds the checkup statistics queries for a two-level grid, runs them and binds the results to a
 * C1FlexGrid. A manager built without a subquery serves the top grid. ExecuteLoad calls LoadData,
 * which runs the per-year union from MakeQuery, copies each year-and-category row with labels in
 * place of codes, and appends a grand-total row. A manager built with a "year|label" subquery
 * serves the drill-down. ExecuteLoadSub calls LoadDataSub, which runs MakeSubQuery for one year or
 * MakeSubTotalQuery for the total row and copies visit-level rows. Both paths then hide columns
 * that lack permission, format the numbers, and size columns from defaults and then from the INI
 * file. The conditions are read once in the constructor, so a changed search needs a new manager.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using YSRComClass;
    using global::YSRComClass.Constants;

    /// <summary>
    /// 
    /// 검진실적 조회 클래스
    /// 
    /// </summary>
    internal class CheckupManager
    {
        #region Private Fields

        /// <summary>
        /// The grid that this manager binds, captions, hides, formats and sizes. Its columns are
        /// addressed by index, in the table's column order, and also by column name, so the grid
        /// must match the bound table's layout.
        /// </summary>
        private C1FlexGrid _mGrid;

        /// <summary>
        /// Search conditions from the view. They supply the date range, the doctor, category and
        /// status filters, the StatId that forms the INI width key, and the input for the
        /// column-permission lookup.
        /// </summary>
        private YSRStatSearchCondi _mCondi;

        /// <summary>
        /// Empty for the top grid. For a drill-down it holds the selected year and category label
        /// joined by '|', and InitDataValue splits it apart.
        /// </summary>
        private string _mSubQuery = string.Empty;

        private string _mFilter = string.Empty;

        /// <summary>
        /// Full path of FStat_C.ini. It is built in InitDataValue and read by both CheckupInfoList
        /// and LoadColWidth.
        /// </summary>
        private string _mIniFile = string.Empty;

        /// <summary>
        /// Name of the DataSet that the grid binds to as its DataSource.
        /// </summary>
        private const string MDataSetName = "CheckupInfoSet";

        /// <summary>
        /// Calendar year of the start date. The query builders loop from this year to _aEndYear
        /// inclusive and emit one SELECT per year.
        /// </summary>
        private int _aStartYear;

        /// <summary>
        /// Calendar year of the end date. Every yearly loop stops after this year, and each SELECT
        /// is followed by UNION ALL only while its year is below this one.
        /// </summary>
        private int _aEndYear;

        /// <summary>
        /// Date clause covering the user's whole range. It is used whenever the start and end dates
        /// fall in the same year.
        /// </summary>
        private string _aDurationMain;

        private YSRComClass.enDuration _aDurationOption;

        /// <summary>
        /// Year text taken from the subquery, or "총합" for the grand-total row. It is placed into
        /// SQL unchanged and also forms the JSO table name.
        /// </summary>
        private string _mCheckupYear = string.Empty;

        /// <summary>
        /// Category label taken from the subquery, such as "직장". DecryptCheckupWorkPlaceAreaType
        /// turns it back into a code, and when it is empty SetDataSubToInfoList numbers the rows
        /// itself.
        /// </summary>
        private string _mWorkPlaceAreaType = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// 
        /// 생성자
        /// 
        /// </summary>
        /// <param name="aCondi">뷰에서 넘어온 쿼리 조건</param>
        /// <param name="aGrid">Grid</param>
        public CheckupManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // Each manager keeps its own condition, grid, filter and subquery.
            _mCondi = aCondi;
            _mGrid = aGrid;
            _mFilter = aFilter;
            // The subquery is reset to empty so that a top-grid load never reuses a previous
            // drill-down's year and category.
            _mSubQuery = string.Empty;
            // InitDataValue must run last because it reads _mCondi and _mSubQuery. An empty
            // subquery here means no drill-down year or label is parsed.
            InitDataValue();
        }

        /// <summary>
        /// 
        /// 생성자
        /// 
        /// </summary>
        /// <param name="aCondi">뷰에서 넘어온 쿼리 조건</param>
        /// <param name="aGrid">Grid</param>
        /// <param name="aSubQuery">서브쿼리</param>
        public CheckupManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            // The argument order differs from the other constructor: the subquery comes before the
            // filter. Both are strings, so swapping them still compiles, and the filter text would
            // then be parsed as the drill-down key.
            _mCondi = aCondi;
            _mGrid = aGrid;
            _mFilter = aFilter;
            // The subquery must be in "year|label" form, for example "2023|직장". It is split once
            // in InitDataValue, and the parts stay fixed for the life of this manager.
            _mSubQuery = aSubQuery;
            InitDataValue();
        }

        #endregion

        #region Properties

        /// <summary>
        /// 
        /// 리스트 SET
        /// 
        /// </summary>
        private CheckupInfoList CheckupInfoList { get; set; }

        /// <summary>
        /// 
        /// 데이타 셋
        /// 
        /// </summary>
        private DataSet DataSet { get; set; }
        #endregion

        /// <summary>
        /// 
        /// 데이타 설정
        /// 
        /// </summary>
        private void InitDataValue()
        {
            // INI 파일 서브폴더명으로 조회
            int nPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length, System.StringComparison.Ordinal);
            // For example, a startup path of D:\Prog\Bin puts nPos at the last backslash. The
            // Remove call keeps D:\Prog\, and appending the file name gives
            // D:\Prog\windows\FStat_C.ini. Only the last folder is dropped.
            _mIniFile = Application.StartupPath.Remove(nPos + 1, Application.StartupPath.Length - nPos - 1);
            _mIniFile += "windows\\FStat_C.ini";
            // A fresh set is created for each manager and handed to CheckupInfoList with the
            // conditions and INI path. The grid later binds to this set with the list table's name
            // as its member, so the list's table has to belong to this set.
            DataSet = new DataSet(MDataSetName);
            CheckupInfoList = new CheckupInfoList(DataSet, _mCondi, _mIniFile);
            
            // The start and end years bound the yearly loops, so both dates must parse as dates.
            // Equal years select the single-range clause.
            _aStartYear = Convert.ToDateTime(_mCondi.StartDate).Year;
            _aEndYear = Convert.ToDateTime(_mCondi.EndDate).Year;
            _aDurationOption = _mCondi.Duration;
            // This is the date clause used when start and end fall in the same year. It takes the
            // user's bounds unchanged. The leading space lets it follow "WHERE" directly.
            _aDurationMain = " C.CHECKUPDATE >= " + _mCondi.StartDate.QuotedStr() + " ";
            _aDurationMain += "AND C.CHECKUPDATE <= " + _mCondi.EndDate.QuotedStr() + " ";

            // A non-empty subquery marks a drill-down. It must contain '|': splitting "2023|직장"
            // gives "2023" and "직장", but a string with no '|' yields a single element, and reading
            // index 1 then throws IndexOutOfRangeException.
            if (_mSubQuery != string.Empty)
            {
                var parserArray = _mSubQuery.Split('|');

                // The year stays a string. LoadDataSub first compares it with "총합", and only
                // MakeSubQuery parses it as a number.
                _mCheckupYear = parserArray[0];
                _mWorkPlaceAreaType = parserArray[1];
            }
        }

        /// <summary>
        /// 
        /// 컬럼 Width 불러오기
        /// 
        /// </summary>
        private void LoadColWidth(DataTable aDataTable)
        {
            // 512 is passed as the read size to match the builder's capacity, so a width list
            // longer than that is not read in full.
            var stb = new StringBuilder(512);
            
            // Widths are read from section "TwoGrid", key "<StatId>_WIDTH", as one space-separated
            // list of integers. "NoData" is the fallback marker meaning no key was found.
            CiniMgr.GetPrivateProfileString("TwoGrid", _mCondi.StatId + "_WIDTH", "NoData", stb, 512, _mIniFile);
            string widths = stb.ToString();
            // An empty or whitespace-only value is treated like a missing key. The default widths
            // set before this call then stay in place.
            if (widths == "NoData" || widths.Trim() == "")
                return;

            // One width is consumed per table column. When the list runs out, the last remaining
            // number is reused for every later column. For example, "80 120" over four columns
            // gives 80, 120, 120, 120. A non-numeric entry throws.
            for (int nI = 0; nI < aDataTable.Columns.Count; nI++)
            {
                int nPos = widths.IndexOf(" ", 0, widths.Length, System.StringComparison.Ordinal);
                int width;
                if (nPos != -1)
                {
                    width = Convert.ToInt32(widths.Substring(0, nPos));
                    // The consumed number is removed and the remainder is trimmed, so repeated
                    // spaces between entries do no harm.
                    widths = widths.Remove(0, nPos).Trim();
                }
                else
                {
                    // When no space is left, the whole remainder is parsed but not removed. That
                    // is why the last number repeats for every remaining column.
                    width = Convert.ToInt32(widths);
                }

                // Widths map to grid columns by position, in the table's column order, so the INI
                // list has to be written in that order.
                _mGrid.Cols[nI].Width = width;
            }
        }
                
        /// <summary>
        /// 
        /// 컬럼 Width 기본값 설정하기--상위 그리드
        /// 
        /// </summary>
        private void LoadDefaultColWidth(DataTable aDataTable)
        {
            // The top grid gets a fixed 100 for the first 16 columns, whatever the table's column
            // count.
            for (int nI = 0; nI < 16; nI++)
            {
                _mGrid.Cols[nI].Width = 100;
            }
        }
      
        /// <summary>
        /// 
        /// 컬럼 Width 기본값 설정하기--하위 그리드
        /// 
        /// </summary>
        private void LoadSubDefaultColWidth(DataTable aDataTable)
        {
            // Detail columns start at index 16. Indexes 16, 18 and 27–35 get the narrow width of
            // 40, and all others get 100.
            for (int nI = 16; nI < aDataTable.Columns.Count; nI++)
            {
                // For example, a table with 40 columns gets 40 at indexes 16 and 18, 100 at 17 and
                // at 19 to 26, 40 at 27 to 35, and 100 at 36 to 39. Columns below 16 are not
                // touched here.
                if (nI == 16 || nI == 18)
                {
                    _mGrid.Cols[nI].Width = 40;
                }             
                else if (nI >= 27 && nI < 36)
                {
                    _mGrid.Cols[nI].Width = 40;
                }             
                else
                {
                    _mGrid.Cols[nI].Width = 100;
                }
            }
        }

        /// <summary>
        /// 
        /// 검진고지타입 리턴
        /// 
        /// </summary>
        /// <param name="codeId"></param>
        /// <returns></returns>
        private static string CheckCheckupNoticeType(object codeId)
        {
            // A null code returns an empty string, and so does any unlisted code. The grid then
            // shows a blank cell instead of the raw ID.
            if (codeId == null)
            {
                return "";
            }

            // The code is compared as text, so an integer 125 and the string "125" both match. A
            // DBNull cell turns into an empty string and falls through to the default.
            switch (codeId.ToString())
            {
                case "124":
                    return "없음";

                case "125":
                    return "사업장";

                case "126":
                    return "주소지";

                case "127":
                    return "내원";

                case "194":
                    return "이메일";

                default:
                    return "";
            }
        }

        /// <summary>
        /// 
        /// 지역,직장,공교,의료,없음 리턴
        /// 
        /// </summary>
        /// <param name="codeId"></param>
        /// <returns></returns>
        private static string CheckCheckupWorkPlaceAreaType(object codeId)
        {
            // Null and unknown codes are handled the same way as for the notice type: both produce
            // an empty label.
            if (codeId == null)
            {
                return "";
            }

            // The labels written here are what the top grid shows and what a drill-down passes
            // back. Changing one of them needs the same change in DecryptCheckupWorkPlaceAreaType.
            switch (codeId.ToString())
            {
                case "73":
                    return "없음";

                case "74":
                    return "직장";

                case "75":
                    return "지역";

                case "76":
                    return "공교";

                case "77":
                    return "의료급여";

                default:
                    return "";
            }
        }

        /// <summary>
        /// This is the reverse of CheckCheckupWorkPlaceAreaType. Each label here must match the
        /// label there exactly for the drill-down to find the code again.
        /// </summary>
        private static string DecryptCheckupWorkPlaceAreaType(object codeValue)
        {
            if (codeValue == null)
            {
                return "";
            }

            // Matching is an exact comparison on the label text. An unlisted label, including an
            // empty one, returns an empty code, so callers have to pass one of the five labels
            // below.
            switch (codeValue.ToString())
            {
                case "없음":
                    return "73";

                case "직장":
                    return "74";

                case "지역":
                    return "75";

                case "공교":
                    return "76";

                case "의료급여":
                    return "77";

                default:
                    return "";
            }
        }
        
        /// <summary>
        /// 
        /// 진행상태 리턴
        /// 
        /// </summary>
        /// <param name="codeId"></param>
        /// <returns></returns>
        private static string CheckCheckupStatusCodeId(object codeId)
        {
            // The seven labels cover the six codes chosen by the all-status filter plus code 44.
            // Any other code shows as blank.
            if (codeId == null)
            {
                return "";
            }

            switch (codeId.ToString())
            {
                case "44":
                    return "없음";

                case "45":
                    return "접수";

                case "46":
                    return "입력중";

                case "47":
                    return "미출력";

                case "48":
                    return "출력완료";

                case "49":
                    return "생성완료";

                case "202":
                    return "전송완료";

                default:
                    return "";
            }
        }

        #region 그리드--상위,하위

        /// <summary>
        /// 
        /// 상위그리드 -- 쿼리문
        /// 
        /// </summary>
        /// <returns></returns>
        private string MakeQuery()
        {
            // Starting from null is harmless here because C# string concatenation treats null as
            // empty. The first += yields just the appended text.
            string sQuery = null;

            // For example, a start of 2022-03-01 and an end of 2024-02-15 run i through 2022, 2023
            // and 2024, giving three SELECTs joined by two UNION ALLs. If the end year comes
            // before the start year, the loop does not run and only "ORDER BY 1 " is returned.
            for (var i = _aStartYear; i < _aEndYear + 1; i++)
            {
                #region   상위 그리드 쿼리     

                // The checkup total is the sum of the nine per-screening counts below. The same
                // CASE expressions must be kept in step with the individual columns, or the total
                // and the parts will disagree. For example, a category code of 137 counts once in
                // the first general column and once in the second.
                sQuery += @"
                SELECT CheckupYear AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupDate + @", 
                C.CheckupWorkplaceAreaTypeCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.WorkPlaceAreaType + @", 
                COUNT(C.ID) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.NumberOfCheckup + @", 
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END) +
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) +
                SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + 
                SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + 
                SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + 
                SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) +
                SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) +
                SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + 
                SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END)
                AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupTotal + @", 
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.GeneralFirst + @", 
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.GeneralSecond + @",
                SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.StomachCancer + @", 
                SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.OccultBlood + @",
                SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.Colonoscopy + @",
                SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.LiverCancerFirst + @",
                SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.LiverCancerSecond + @",
                SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.BreastCancer + @", 
                SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.CervicalCancer + @",
                SUM(C.TotJinryobi) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupTotalPrice + @",
                SUM(C.TotJinryobi - C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.TotJinryoBi + @",
                SUM(C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid1.BoninBudam + @"
                FROM CHECKUP C ";
                
                // Reception rows are kept in one table per year, named JSO plus the four-digit
                // year. For example, 2023 joins JSO2023. Each year of the range therefore needs
                // its own select.
                sQuery += "INNER JOIN JSO" + i + " J ";
                // Checkups are matched to reception rows by patient number and exact date. A
                // checkup is therefore counted only when that patient has a reception row on that
                // day in the year's table.
                sQuery += "ON C.PATIENTNUMBER = J.CNO AND C.CHECKUPDATE = J.JSDATE ";
                // Only reception rows flagged '1' are counted. The clause ends with "WHERE" so the
                // date condition can be appended next.
                sQuery += "AND J.KTFLAG = " + "1".QuotedStr() + " WHERE";

                // 시작년도와 끝년도가 다른 경우 연도별 기간 설정
                if (_aStartYear != _aEndYear)
                {
                    // In the 2022-03-01 to 2024-02-15 example, 2022 gets 2022-03-01 to 2022-12-31,
                    // 2023 gets the full year, and 2024 gets 2024-01-01 to 2024-02-15. Together
                    // the yearly slices span the user's range.
                    if (Convert.ToInt32(i) == _aStartYear)
                    {
                        sQuery += " C.CHECKUPDATE >= " + _mCondi.StartDate.QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + (i + "-12-31").QuotedStr() + " ";
                    }
                    else if (Convert.ToInt32(i) == _aEndYear)
                    {
                        sQuery += " C.CHECKUPDATE >= " + (i + "-01-01").QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + _mCondi.EndDate.QuotedStr() + " ";
                    }
                    else
                    {
                        sQuery += " C.CHECKUPDATE >= " + (i + "-01-01").QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + (i + "-12-31").QuotedStr() + " ";
                    }
                }
                else
                {
                    // This branch is reached only when the loop runs once, since equal years give
                    // a single iteration.
                    sQuery += _aDurationMain;
                }

                // 의사
                if (_mCondi.CheckupSearchOption.DoctorId != "-1")
                {
                    // The sentinel "-1" means any doctor. Any other value restricts the reception
                    // rows to that doctor's user id.
                    sQuery += "AND J.DOCTORUID = " + _mCondi.CheckupSearchOption.DoctorId.QuotedStr() + " ";
                }

                // 지역,직장,공교,의료,없음 (전체조회:73,74,75,76,77)
                if (_mCondi.CheckupSearchOption.WorkplaceAreaCodeId.ToString() == "0")
                {
                    // A category option of 0 means all five codes. These are exactly the codes
                    // CheckCheckupWorkPlaceAreaType can label, so with this filter every row gets
                    // a label.
                    sQuery += "AND C.CheckupWorkplaceAreaTypeCodeID IN (73, 74, 75, 76, 77) ";
                }
                else
                {
                    // Any other option is appended as given, as a single category code.
                    sQuery += "AND C.CheckupWorkplaceAreaTypeCodeID = " + _mCondi.CheckupSearchOption.WorkplaceAreaCodeId + " ";
                }

                //접수 미출력 출력완료 생성완료 전송완료(전체조회:45,46,47,48,49,202)또는 지점별 진행상태 조회
                if (_mCondi.CheckupSearchOption.StatusCodeId.ToString() == "0")
                {
                    // A status option of 0 means the six codes in this list. Code 44 is not
                    // included, so checkups in that state are not counted under the all-status
                    // search.
                    sQuery += "AND C.CheckupStatusCodeID IN (45, 46, 47, 48, 49, 202) ";
                }
                else
                {
                    sQuery += "AND C.CheckupStatusCodeID = " + _mCondi.CheckupSearchOption.StatusCodeId + " ";
                }

                // Grouping by year and category gives one top-grid row per pair in each yearly
                // SELECT. These two values are the ones a drill-down subquery carries.
                sQuery += "GROUP BY CheckupYear, CheckupWorkplaceAreaTypeCodeID ";
                // UNION ALL goes only between selects, never after the last one. The single ORDER
                // BY that follows then applies to the whole union.
                if (i < _aEndYear) sQuery += " UNION ALL ";
                #endregion
            }
            // "ORDER BY 1" sorts by the first column, the checkup year. It works on the union's
            // result without needing any alias.
            sQuery += "ORDER BY 1 ";

            return sQuery;
        }

        /// <summary>
        /// 
        /// 하위 그리드 -- 특정 연도를 선택하면 MakeSubQuery에서 쿼리생성
        /// 하위 그리드 -- 총합을 선택하면 MakeSubTotalQuery에서 쿼리생성
        /// 
        /// </summary>
        /// <returns></returns>
        private string MakeSubQuery()
        {
            string sQuery = null;

            #region 하위 그리드-- 쿼리
            // The inner select sums the screening counts for each visit. The outer select adds
            // patient, phone and doctor details and a ROW_NUMBER in date order. The outer select
            // reads inner columns as CHKUP.CHECKUPDATE2, CHKUP.CNO and so on, while the inner
            // select names them through the Grid2 constants, so those constants must resolve to
            // these exact names.
            sQuery += @"
            SELECT                 
            ROW_NUMBER() OVER ( ORDER BY CHKUP.CHECKUPDATE2 ASC ) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.RowNumber + @",
            CHKUP.CHECKUPDATE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate + @",
            CHKUP.CNO AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber + @", 
            P.PATIENT AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientName + @", ";
            // The resident registration number is passed through the masking function when masking
            // is enabled. Otherwise the raw column is selected. Either way the result takes the
            // same alias.
            sQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") " : "P.PREGI ";
            // Both masking branches end without an alias, so this shared AS clause applies to
            // either one.
            sQuery += @"AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.RegistrationNumber + @", ";
            sQuery += @" P1.TEL2  AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.MobilePhoneNumber + @",
            U.UNAME AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.DoctorName + @",
            CHKUP.WORKPLACEAREATYPE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType + @", 
            CHKUP.CHECKUPSTATUS AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus + @",
            CHKUP.NOTICEDATE AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate + @", 
            CHKUP.NOTICETYPE AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType + @",
            CHKUP.GENERALFIRST2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst + @", 
            CHKUP.GENERALSECOND2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond + @",
            CHKUP.STOMACHCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer + @", 
            CHKUP.OCCULTBLOOD2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood + @",
            CHKUP.COLONOSCOPY2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy + @",
            CHKUP.LIVERCANCERFIRST2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst + @",
            CHKUP.LIVERCANCERSECOND2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond + @",
            CHKUP.BREASTCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer + @", 
            CHKUP.CERVICALCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer + @",
            CHKUP.CHECKUPTOTALPRICE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice + @",
            CHKUP.TOTJINRYOBI2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi + @",
            CHKUP.BONINBUDAM2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam + @" 
            FROM (
            SELECT  
            cast (C.CheckupDate as date) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate + @", 
            C.PatientNumber AS  " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber + @", 
            C.CheckupWorkplaceAreaTypeCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType + @", 
            C.CheckupStatusCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus + @",
            cast (C.ResultNotificationDate as date) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate + @", 
            C.ResultNotificationTypeCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType + @",
            SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst + @", 
            SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond + @",
            SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer + @", 
            SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood + @",
            SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy + @",
            SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst + @",
            SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond + @",
            SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer + @", 
            SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer + @",
            SUM(C.TotJinryobi) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice + @",
            SUM(C.TotJinryobi - C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi + @",
            SUM(C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam + @"
            FROM CHECKUP C WHERE ";

            // 기간 설정
            if (_aStartYear != _aEndYear)
            {
                // The selected year is parsed as an int, so it must be numeric on this path. The
                // "총합" case is routed to MakeSubTotalQuery before it gets here.
                if (Convert.ToInt32(_mCheckupYear) == _aStartYear)
                {
                    // This uses the same yearly slicing as MakeQuery, but only for the selected
                    // year. For 2023 within a 2022 to 2024 range, the clause runs from 2023-01-01
                    // to 2023-12-31.
                    sQuery += " C.CHECKUPDATE >= " + _mCondi.StartDate.QuotedStr() + " ";
                    sQuery += "AND C.CHECKUPDATE <= " + (_mCheckupYear + "-12-31").QuotedStr() + " ";
                }
                else if (Convert.ToInt32(_mCheckupYear) == _aEndYear)
                {
                    sQuery += " C.CHECKUPDATE >= " + (_mCheckupYear + "-01-01").QuotedStr() + " ";
                    sQuery += "AND C.CHECKUPDATE <= " + _mCondi.EndDate.QuotedStr() + " ";
                }
                else
                {
                    sQuery += " C.CHECKUPDATE >= " + (_mCheckupYear + "-01-01").QuotedStr() + " ";
                    sQuery += "AND C.CHECKUPDATE <= " + (_mCheckupYear + "-12-31").QuotedStr() + " ";
                }
            }
            else
            {
                // With equal years the user's own range is used. The selected year can only be
                // that same year here.
                sQuery += _aDurationMain;
            }

            // 검진
            sQuery += "AND C.CheckupYear = " + _mCheckupYear.QuotedStr() + " ";

            // 지역,직장,공교,의료,없음
            sQuery += "AND C.CheckupWorkplaceAreaTypeCodeID = " + DecryptCheckupWorkPlaceAreaType(_mWorkPlaceAreaType) + " ";

            // 전체, 등록, 미출력, 출력완료
            if (_mCondi.CheckupSearchOption.StatusCodeId.ToString() == "0")
            {
                // The status rule repeats the one in the top query, so the detail rows follow the
                // same status choice as the counts they expand. The doctor filter is applied
                // later, on the reception join.
                sQuery += "AND C.CheckupStatusCodeID IN (45, 46, 47, 48, 49, 202) ";
            }
            else
            {
                sQuery += "AND C.CheckupStatusCodeID = " + _mCondi.CheckupSearchOption.StatusCodeId + " ";
            }

            // The inner select groups per checkup date, patient, category, status and notice so
            // that each patient visit becomes one row. The screening counts are summed within that
            // visit.
            sQuery += " GROUP BY CHECKUPDATE, C.PatientNumber, C.CheckupWorkplaceAreaTypeCodeID, C.CheckupStatusCodeID, C.ResultNotificationDate, C.ResultNotificationTypeCodeID";
            // This closes the inner select. The alias CHKUP is what every outer column reference
            // uses.
            sQuery += ") CHKUP ";
            // These inner joins drop any visit whose patient number has no PATIENT row or no
            // PATIENT1 row.
            sQuery += "INNER JOIN PATIENT P ON CHKUP.CNO = P.CNO ";
            sQuery += "INNER JOIN PATIENT1 P1 ON CHKUP.CNO = P1.CNO ";
            // The reception table for the chosen year is joined on patient and date, and only rows
            // flagged '1' are kept.
            sQuery += "INNER JOIN JSO" + _mCheckupYear + " J ";
            sQuery += "ON CHKUP.CNO = J.CNO AND CHKUP.CHECKUPDATE2 = J.JSDATE ";
            sQuery += "AND J.KTFLAG =  " + "1".QuotedStr();
            // This is a left join so that visits with no matching user still appear, with an empty
            // doctor name.
            sQuery += "LEFT OUTER JOIN USERINFO U ON J.DOCTORUID = U.USERID ";

            //의사 조회
            if (_mCondi.CheckupSearchOption.DoctorId != "-1")
            {
                // The outer query has no other WHERE, so the doctor filter opens one here. Because
                // it tests J, it keeps only visits whose reception row carries that doctor.
                sQuery += "WHERE J.DOCTORUID = " + _mCondi.CheckupSearchOption.DoctorId.QuotedStr() + " ";
            }

            // This sorts by the same date that orders ROW_NUMBER, so the numbers run down the grid
            // in display order.
            sQuery += "ORDER BY CHKUP.CHECKUPDATE2 ";
            #endregion

            return sQuery;
        }
        
        /// <summary>
        /// 
        /// 하위 그리드 -- 총합을 선택하면 MakeSubTotalQuery에서 쿼리생성
        /// 
        /// </summary>
        /// <returns></returns>
        private string MakeSubTotalQuery()
        {
            string sQuery = null;

            #region 하위 그리드-- 쿼리
            // The total drill-down repeats the per-year detail select for every year in the range
            // and joins each to its own JSO table. The selects are then combined with UNION ALL
            // and ordered by the first column, the checkup date.
            for (var i = _aStartYear; i < _aEndYear + 1; i++)  
            {
                // Unlike MakeSubQuery, these SELECTs have no ROW_NUMBER column.
                // SetDataSubToInfoList supplies the row numbers itself when the category part is
                // empty.
                sQuery += @"SELECT                 
                CHKUP.CHECKUPDATE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate + @",
                CHKUP.CNO AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber + @", 
                P.PATIENT AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientName + @", ";
                // Masking is decided again for each yearly SELECT, so every branch of the union
                // selects the same kind of registration column.
                sQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") " : "P.PREGI ";
                sQuery += @"AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.RegistrationNumber + @", ";
                sQuery += @"P1.TEL2  AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.MobilePhoneNumber + @",
                U.UNAME AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.DoctorName + @",
                CHKUP.WORKPLACEAREATYPE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType + @", 
                CHKUP.CHECKUPSTATUS AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus + @",
                CHKUP.NOTICEDATE AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate + @", 
                CHKUP.NOTICETYPE AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType + @",
                CHKUP.GENERALFIRST2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst + @", 
                CHKUP.GENERALSECOND2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond + @",
                CHKUP.STOMACHCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer + @", 
                CHKUP.OCCULTBLOOD2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood + @",
                CHKUP.COLONOSCOPY2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy + @",
                CHKUP.LIVERCANCERFIRST2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst + @",
                CHKUP.LIVERCANCERSECOND2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond + @",
                CHKUP.BREASTCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer + @", 
                CHKUP.CERVICALCANCER2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer + @",
                CHKUP.CHECKUPTOTALPRICE2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice + @",
                CHKUP.TOTJINRYOBI2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi + @",
                CHKUP.BONINBUDAM2 AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam + @" 
                FROM (
                SELECT  
                cast (C.CheckupDate as date) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate + @", 
                C.PatientNumber AS  " + CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber + @", 
                C.CheckupWorkplaceAreaTypeCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType + @", 
                C.CheckupStatusCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus + @",
                cast (C.ResultNotificationDate as date) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate + @", 
                C.ResultNotificationTypeCodeID AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType + @",
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst + @", 
                SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond + @",
                SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer + @", 
                SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood + @",
                SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy + @",
                SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst + @",
                SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond + @",
                SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer + @", 
                SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer + @",
                SUM(C.TotJinryobi) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice + @",
                SUM(C.TotJinryobi - C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi + @",
                SUM(C.BoninBudam) AS " + CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam + @"
                FROM CHECKUP C WHERE ";

                // 기간 설정
                if (_aStartYear < _aEndYear) 
                {
                    // For example, a 2023-06-01 to 2024-03-31 range makes two SELECTs: JSO2023 for
                    // 2023-06-01 to 2023-12-31, and JSO2024 for 2024-01-01 to 2024-03-31.
                    if (i == _aStartYear)
                    {
                        sQuery += " C.CHECKUPDATE >= " + _mCondi.StartDate.QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + (i + "-12-31").QuotedStr() + " ";
                    }
                    else if (i == _aEndYear)
                    {
                        sQuery += " C.CHECKUPDATE >= " + (i + "-01-01").QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + _mCondi.EndDate.QuotedStr() + " ";
                    }
                    else
                    {
                        sQuery += " C.CHECKUPDATE >= " + (i + "-01-01").QuotedStr() + " ";
                        sQuery += "AND C.CHECKUPDATE <= " + (i + "-12-31").QuotedStr() + " ";
                    }
                }
                else
                {
                    sQuery += _aDurationMain;
                }

                // The year filter uses the loop year, not the selected row, because this path
                // covers all years.
                sQuery += "AND C.CheckupYear = " + (i.ToString()).QuotedStr() + " ";

                // 지역,직장,공교,의료,없음 (전체조회:73,74,75,76,77)
                if (_mCondi.CheckupSearchOption.WorkplaceAreaCodeId.ToString() == "0")
                {
                    // The total row has no single category, so this path applies the user's
                    // category option from the search conditions instead of a decoded label.
                    sQuery += "AND C.CheckupWorkplaceAreaTypeCodeID IN (73, 74, 75, 76, 77) ";
                }
                else
                {
                    sQuery += "AND C.CheckupWorkplaceAreaTypeCodeID = " + _mCondi.CheckupSearchOption.WorkplaceAreaCodeId + " ";
                }
                
                //접수 미출력 출력완료 생성완료 전송완료(전체조회:45,46,47,48,49,202)또는 지점별 진행상태 조회
                if (_mCondi.CheckupSearchOption.StatusCodeId.ToString() == "0")
                {
                    sQuery += "AND C.CheckupStatusCodeID IN (45, 46, 47, 48, 49, 202) ";
                }
                else
                {
                    sQuery += "AND C.CheckupStatusCodeID = " + _mCondi.CheckupSearchOption.StatusCodeId + " ";
                }

                // Grouping is the same as in MakeSubQuery, so each yearly branch yields one row
                // per visit with the same column layout. That shared layout is what lets UNION ALL
                // combine them.
                sQuery += " GROUP BY CHECKUPDATE, C.PatientNumber, C.CheckupWorkplaceAreaTypeCodeID, C.CheckupStatusCodeID, C.ResultNotificationDate, C.ResultNotificationTypeCodeID";
                sQuery += ") CHKUP ";
                sQuery += "INNER JOIN PATIENT P ON CHKUP.CNO = P.CNO ";
                sQuery += "INNER JOIN PATIENT1 P1 ON CHKUP.CNO = P1.CNO ";
                sQuery += "INNER JOIN JSO" + i + " J ";
                sQuery += "ON CHKUP.CNO = J.CNO AND CHKUP.CHECKUPDATE2 = J.JSDATE ";
                sQuery += "AND J.KTFLAG =  " + "1".QuotedStr();
                sQuery += "LEFT OUTER JOIN USERINFO U ON J.DOCTORUID = U.USERID ";

                //의사 조회
                if (_mCondi.CheckupSearchOption.DoctorId != "-1")
                {
                    // Each yearly SELECT carries its own WHERE, placed before the UNION ALL that
                    // follows it.
                    sQuery += "WHERE J.DOCTORUID = " + _mCondi.CheckupSearchOption.DoctorId.QuotedStr() + " ";
                }

                if (i < _aEndYear) sQuery += " UNION ALL ";
            }
            sQuery += "ORDER BY 1 ";
            #endregion

            return sQuery;
        }

        /// <summary>
        /// 
        /// 내역읽기
        /// 
        /// </summary>
        /// <param name="aDataTable"></param>
        private void SetDataToInfoList(DataTable aDataTable)
        {
            // dr is reused: once for each data row in the loop, and once more for the grand-total
            // row after it.
            DataRow dr;
            // Amounts are summed as decimal and counts as int. The totals start at zero so that an
            // empty result still produces a valid total row.
            decimal totalAmountOfCheckupTo = 0;  //금액합계
            decimal totalAmountOfInsurance = 0;  //진료비
            decimal totalContributionOfPatient = 0; // 본인부담금 합계

            int totalNumberOfCheckup = 0;      //검진합계건수
            int checkupTotal = 0;                     //검진합계
            int totalGeneralFirst = 0;              //일반1
            int totalGeneralSecond = 0;            //일반2
            int totalStomachCancer = 0;            //위암
            int totalOccultBlood = 0;                  //대변
            int totalColonoscopy = 0;              //내시경 
            int totalLiverCancerFirst = 0;         //간암1
            int totalLiverCancerSecond = 0;       //간암2
            int totalBreastCancer = 0;               //유방암
            int totalCervicalcancer = 0;           //자궁암 

            // Rows are copied in query order, which is by year. Each source value is read by the
            // list's own column name, so the query's aliases have to match those names.
            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                var dataRow = aDataTable.Rows[i];

                dr = CheckupInfoList.DataTable.NewRow();

                dr[CheckupInfoList.CheckupDate.ColumnName] = dataRow[CheckupInfoList.CheckupDate.ColumnName];
                // The category code is replaced by its label here. That label is what a drill-down
                // later turns back into a code.
                dr[CheckupInfoList.WorkPlaceAreaType.ColumnName] = CheckCheckupWorkPlaceAreaType(dataRow[CheckupInfoList.WorkPlaceAreaType.ColumnName]);
                dr[CheckupInfoList.NumberOfCheckup.ColumnName] = dataRow[CheckupInfoList.NumberOfCheckup.ColumnName];
                // An empty or null checkup total becomes "0" so that the later Convert.ToInt32 has
                // a value to read. Other values are stored as decimal.
                dr[CheckupInfoList.CheckupTotal.ColumnName] = string.IsNullOrEmpty(dataRow[CheckupInfoList.CheckupTotal.ColumnName].ToString()) ? "0" : (object)Convert.ToDecimal(dataRow[CheckupInfoList.CheckupTotal.ColumnName]);
                dr[CheckupInfoList.GeneralFirst.ColumnName] = dataRow[CheckupInfoList.GeneralFirst.ColumnName];
                dr[CheckupInfoList.GeneralSecond.ColumnName] = dataRow[CheckupInfoList.GeneralSecond.ColumnName];
                dr[CheckupInfoList.StomachCancer.ColumnName] = dataRow[CheckupInfoList.StomachCancer.ColumnName];
                dr[CheckupInfoList.BreastCancer.ColumnName] = dataRow[CheckupInfoList.BreastCancer.ColumnName];
                dr[CheckupInfoList.OccultBlood.ColumnName] = dataRow[CheckupInfoList.OccultBlood.ColumnName];
                dr[CheckupInfoList.Colonoscopy.ColumnName] = dataRow[CheckupInfoList.Colonoscopy.ColumnName];
                dr[CheckupInfoList.LiverCancerFirst.ColumnName] = dataRow[CheckupInfoList.LiverCancerFirst.ColumnName];
                dr[CheckupInfoList.LiverCancerSecond.ColumnName] = dataRow[CheckupInfoList.LiverCancerSecond.ColumnName];
                dr[CheckupInfoList.CervicalCancer.ColumnName] = dataRow[CheckupInfoList.CervicalCancer.ColumnName];
                // Amounts are copied unchanged. The query makes TotJinryoBi equal to TotJinryobi
                // minus BoninBudam, so when no value is null, CheckupTotalPrice equals TotJinryoBi
                // plus BoninBudam on each row.
                dr[CheckupInfoList.CheckupTotalPrice.ColumnName] = dataRow[CheckupInfoList.CheckupTotalPrice.ColumnName];
                dr[CheckupInfoList.TotJinryoBi.ColumnName] = dataRow[CheckupInfoList.TotJinryoBi.ColumnName];
                dr[CheckupInfoList.BoninBudam.ColumnName] = dataRow[CheckupInfoList.BoninBudam.ColumnName];
                // The totals are accumulated from the row just written, not from the source row.
                // This means they read the same values the grid shows.
                totalNumberOfCheckup += Convert.ToInt32(dr[CheckupInfoList.NumberOfCheckup.ColumnName]);
                // Convert.ToInt32 throws on a DBNull cell, so each count column must come back
                // non-null. The CheckupTotal cell was already set to "0" for that case before this
                // sum.
                checkupTotal += Convert.ToInt32(dr[CheckupInfoList.CheckupTotal.ColumnName]);
                totalGeneralFirst += Convert.ToInt32(dr[CheckupInfoList.GeneralFirst.ColumnName]);
                totalGeneralSecond += Convert.ToInt32(dr[CheckupInfoList.GeneralSecond.ColumnName]);
                totalStomachCancer += Convert.ToInt32(dr[CheckupInfoList.StomachCancer.ColumnName]);
                totalOccultBlood += Convert.ToInt32(dr[CheckupInfoList.OccultBlood.ColumnName]);
                totalColonoscopy += Convert.ToInt32(dr[CheckupInfoList.Colonoscopy.ColumnName]);
                totalLiverCancerFirst += Convert.ToInt32(dr[CheckupInfoList.LiverCancerFirst.ColumnName]);
                totalLiverCancerSecond += Convert.ToInt32(dr[CheckupInfoList.LiverCancerSecond.ColumnName]);
                totalBreastCancer += Convert.ToInt32(dr[CheckupInfoList.BreastCancer.ColumnName]);
                totalCervicalcancer += Convert.ToInt32(dr[CheckupInfoList.CervicalCancer.ColumnName]);
                // For example, two rows with prices of 30000 and 45000 add up to 75000 in the
                // total row.
                totalAmountOfCheckupTo += Convert.ToDecimal(dr[CheckupInfoList.CheckupTotalPrice.ColumnName]);
                totalAmountOfInsurance += Convert.ToDecimal(dr[CheckupInfoList.TotJinryoBi.ColumnName]);
                totalContributionOfPatient += Convert.ToDecimal(dr[CheckupInfoList.BoninBudam.ColumnName]);

                CheckupInfoList.DataTable.Rows.Add(dr);
            }

            // A final grand-total row is always appended, even when the query returned nothing; in
            // that case every count is 0. Its date cell holds "총합", which the drill-down uses to
            // pick the all-years query. Its category cell stays empty.
            dr = CheckupInfoList.DataTable.NewRow();

            dr[CheckupInfoList.CheckupDate.ColumnName] = "총합";
            dr[CheckupInfoList.NumberOfCheckup.ColumnName] = totalNumberOfCheckup;
            dr[CheckupInfoList.CheckupTotal.ColumnName] = checkupTotal;
            dr[CheckupInfoList.GeneralFirst.ColumnName] = totalGeneralFirst;
            dr[CheckupInfoList.GeneralSecond.ColumnName] = totalGeneralSecond;
            dr[CheckupInfoList.StomachCancer.ColumnName] = totalStomachCancer;
            dr[CheckupInfoList.OccultBlood.ColumnName] = totalOccultBlood;
            dr[CheckupInfoList.Colonoscopy.ColumnName] = totalColonoscopy;
            dr[CheckupInfoList.LiverCancerFirst.ColumnName] = totalLiverCancerFirst;
            dr[CheckupInfoList.LiverCancerSecond.ColumnName] = totalLiverCancerSecond;
            dr[CheckupInfoList.BreastCancer.ColumnName] = totalBreastCancer;
            dr[CheckupInfoList.CervicalCancer.ColumnName] = totalCervicalcancer;
            dr[CheckupInfoList.CheckupTotalPrice.ColumnName] = totalAmountOfCheckupTo;
            dr[CheckupInfoList.TotJinryoBi.ColumnName] = totalAmountOfInsurance;
            dr[CheckupInfoList.BoninBudam.ColumnName] = totalContributionOfPatient;

            // The total row is added last, so it sits at the bottom of the table below every year
            // row.
            CheckupInfoList.DataTable.Rows.Add(dr);
        }

        /// <summary>
        /// The detail rows are copied with their codes translated to labels. The row-number source
        /// depends on which query produced the table.
        /// </summary>
        private void SetDataSubToInfoList(DataTable aDataTable)
        {
            // Only the detail fields are filled. Any other column of the list table is left at its
            // default in these rows.
            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                var dataRow = aDataTable.Rows[i];
                var dr = CheckupInfoList.DataTable.NewRow();

                // 가격 합산형 쿼리는 ROW_NUMBER OVER 가 나올 수 없어 임의로 넣어준다.
                if (_mWorkPlaceAreaType == "")
                {
                    // For example, the third row of a total drill-down gets 3, following the date
                    // order of the union.
                    dr[CheckupInfoList.RowNumber.ColumnName] = i + 1;
                }
                else
                {
                    // Otherwise the ROW_NUMBER value from MakeSubQuery is copied as it came.
                    dr[CheckupInfoList.RowNumber.ColumnName] = dataRow[CheckupInfoList.RowNumber.ColumnName];
                }
                
                dr[CheckupInfoList.CheckupDateSub.ColumnName] = dataRow[CheckupInfoList.CheckupDateSub.ColumnName];
                dr[CheckupInfoList.PatientNumberSub.ColumnName] = dataRow[CheckupInfoList.PatientNumberSub.ColumnName];
                dr[CheckupInfoList.PatientNameSub.ColumnName] = dataRow[CheckupInfoList.PatientNameSub.ColumnName];
                dr[CheckupInfoList.RegistrationNumberSub.ColumnName] = dataRow[CheckupInfoList.RegistrationNumberSub.ColumnName];
                dr[CheckupInfoList.MobilePhoneNumberSub.ColumnName] = dataRow[CheckupInfoList.MobilePhoneNumberSub.ColumnName];
                dr[CheckupInfoList.DoctorNameSub.ColumnName] = dataRow[CheckupInfoList.DoctorNameSub.ColumnName];
                // Category, status and notice type arrive as codes and are turned into labels
                // here. Unknown codes show as blank cells.
                dr[CheckupInfoList.WorkPlaceAreaTypeSub.ColumnName] = CheckCheckupWorkPlaceAreaType(dataRow[CheckupInfoList.WorkPlaceAreaTypeSub.ColumnName]);
                dr[CheckupInfoList.CheckupStatusSub.ColumnName] = CheckCheckupStatusCodeId(dataRow[CheckupInfoList.CheckupStatusSub.ColumnName]);
                dr[CheckupInfoList.NoticeDateSub.ColumnName] = dataRow[CheckupInfoList.NoticeDateSub.ColumnName];
                dr[CheckupInfoList.NoticeTypeSub.ColumnName] = CheckCheckupNoticeType(dataRow[CheckupInfoList.NoticeTypeSub.ColumnName]);
                dr[CheckupInfoList.GeneralFirstSub.ColumnName] = dataRow[CheckupInfoList.GeneralFirstSub.ColumnName];
                dr[CheckupInfoList.GeneralSecondSub.ColumnName] = dataRow[CheckupInfoList.GeneralSecondSub.ColumnName];
                dr[CheckupInfoList.StomachCancerSub.ColumnName] = dataRow[CheckupInfoList.StomachCancerSub.ColumnName];
                dr[CheckupInfoList.BreastCancerSub.ColumnName] = dataRow[CheckupInfoList.BreastCancerSub.ColumnName];
                dr[CheckupInfoList.OccultBloodSub.ColumnName] = dataRow[CheckupInfoList.OccultBloodSub.ColumnName];
                dr[CheckupInfoList.ColonoscopySub.ColumnName] = dataRow[CheckupInfoList.ColonoscopySub.ColumnName];
                dr[CheckupInfoList.LiverCancerFirstSub.ColumnName] = dataRow[CheckupInfoList.LiverCancerFirstSub.ColumnName];
                dr[CheckupInfoList.LiverCancerSecondSub.ColumnName] = dataRow[CheckupInfoList.LiverCancerSecondSub.ColumnName];
                dr[CheckupInfoList.CervicalCancerSub.ColumnName] = dataRow[CheckupInfoList.CervicalCancerSub.ColumnName];
                dr[CheckupInfoList.CheckupTotalPriceSub.ColumnName] = dataRow[CheckupInfoList.CheckupTotalPriceSub.ColumnName];
                dr[CheckupInfoList.TotJinryoBiSub.ColumnName] = dataRow[CheckupInfoList.TotJinryoBiSub.ColumnName];
                dr[CheckupInfoList.BoninBudamSub.ColumnName] = dataRow[CheckupInfoList.BoninBudamSub.ColumnName];

                CheckupInfoList.DataTable.Rows.Add(dr);
            }                   
        } 

        /// <summary>
        /// 
        /// 데이타 셋에 값 설정
        /// 
        /// </summary>
        private bool LoadData()
        {
            if (DataSet == null)
            {
                return false;
            }

            // Both the set and the list table are cleared before refilling, so repeated searches
            // do not stack rows.
            DataSet.Clear();
            CheckupInfoList.DataTable.Clear();
            // The query runs and its rows are copied in one step. A query that returns no rows
            // still leaves the grand-total row in the table.
            SetDataToInfoList(YSRConnect.YSRExecuteFill(MakeQuery(), CheckupConstants.CheckupInfo.MapTable));

            if (CheckupInfoList.Count < 0) 
                return false;

            // ExecuteLoad reads the column captions after this call and copies them onto the grid
            // columns.
            CheckupInfoList.SetColsCaption();

            return true;
        }

        /// <summary>
        /// 
        /// 상세조건 클릭시 데이타 셋에 값 설정
        /// 
        /// </summary>
        private bool LoadDataSub()
        {
            // A null subquery stops the drill-down before anything is cleared.
            if (DataSet == null || _mSubQuery == null)
                return false;

            // Unlike LoadData, no total row is added, so an empty result leaves the detail grid
            // with no rows.
            DataSet.Clear();
            CheckupInfoList.DataTable.Clear();
            // The grand-total row's date cell holds "총합" (written in SetDataToInfoList). Selecting
            // that row arrives here with "총합" as the year, which switches to the query that runs
            // over every year in the range.
            if (_mCheckupYear == "총합")
            {
                SetDataSubToInfoList(YSRConnect.YSRExecuteFill(MakeSubTotalQuery(), CheckupConstants.CheckupInfo.MapTableSub));
            }
            else
            {
                // Any other year text goes to MakeSubQuery. That method parses the year as a
                // number and also uses it in the JSO table name.
                SetDataSubToInfoList(YSRConnect.YSRExecuteFill(MakeSubQuery(), CheckupConstants.CheckupInfo.MapTableSub));
            }

            if (CheckupInfoList.Count < 0)
                return false;

            CheckupInfoList.SetColsCaption();

            return true;
        }

        /// <summary>
        /// 
        /// 그리드에 합계 설정 READ
        /// 
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // This empty table is returned when loading fails, so callers get an empty table
            // rather than null.
            var dataTable = new DataTable();
            if (LoadData())
            {
                // Binding to the set, with the table name as the member, shows the list table. It
                // happens before the column loop, which depends on grid columns following the
                // table's order.
                _mGrid.DataSource = DataSet;
                _mGrid.DataMember = CheckupInfoList.DataTable.TableName;
                dataTable = CheckupInfoList.DataTable;
                
                // Column visibility comes from the permission table. A column is shown only when a
                // row has AUTH "1" and COL equal to its name. Every column starts hidden.
                DataTable authTable = YSRQueryCom.GetColumnAuth(_mCondi);
                // The permission table is fetched once per load. It is then scanned again for each
                // listed column.
                if (dataTable.Columns.Count > 0)
                {
                    for (var i = 0; i < dataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = dataTable.Columns[i];
                        // Grid columns are addressed by the same index as the data table columns.
                        // This assumes the grid columns follow the bound table's column order.
                        _mGrid.Cols[i].AllowEditing = false;
                        _mGrid.Cols[i].Caption = aDataColumn.Caption;
                        _mGrid.Cols[i].Visible = false;

                        // Counts are centered and shown with thousands separators, so 1234 appears
                        // as 1,234.
                        if (aDataColumn.ColumnName == CheckupInfoList.WorkPlaceAreaType.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupDate.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.WorkPlaceAreaType.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.NumberOfCheckup.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupTotal.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralFirst.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralSecond.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.StomachCancer.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.BreastCancer.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.OccultBlood.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.Colonoscopy.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerFirst.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerSecond.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CervicalCancer.ColumnName)
                        {
                            _mGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                            _mGrid.Cols[i].Format = "#,##0";
                        }

                        // Amounts are right-aligned with the same format, so 1250000 appears as
                        // 1,250,000 and any fraction is rounded away in the display.
                        if (aDataColumn.ColumnName == CheckupInfoList.CheckupTotalPrice.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.TotJinryoBi.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BoninBudam.ColumnName)
                        {
                            _mGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            _mGrid.Cols[i].Format = "#,##0";
                        }

                        #region 컬럼권한
                        // Only these sixteen names can become visible. Any other column in the
                        // table stays hidden whatever the permission rows say.
                        if (aDataColumn.ColumnName == CheckupInfoList.CheckupDate.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.WorkPlaceAreaType.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.NumberOfCheckup.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupTotal.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralFirst.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralSecond.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.StomachCancer.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BreastCancer.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.OccultBlood.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.Colonoscopy.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerFirst.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerSecond.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CervicalCancer.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupTotalPrice.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.TotJinryoBi.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BoninBudam.ColumnName)
                        {
                            for (var j = 0; j < authTable.Rows.Count; j++)
                            {
                                DataRow authRow = authTable.Rows[j];
                                string auth = authRow["AUTH"].ToString();
                                string col = authRow["COL"].ToString();
                                // Both values are compared as exact, case-sensitive strings, and
                                // AUTH must be the text "1". The first matching row ends the
                                // search.
                                if (auth == "1" && col == aDataColumn.ColumnName)
                                {
                                    _mGrid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            // 컬럼 width는 ini에서 읽어온 값으로 설정 해야 하기때문에 기본 값 설정 후 width 설정
            LoadDefaultColWidth(dataTable);
            // These steps run even when loading failed. With the empty table, LoadColWidth loops
            // over no columns, while the defaults still set sixteen widths and the colors below
            // still look up columns by name.
            LoadColWidth(dataTable);

            // The year and category columns are highlighted as row keys. These are looked up by
            // column name, so those names must exist in the grid.
            _mGrid.Cols[CheckupInfoList.WorkPlaceAreaType.ColumnName].Style.BackColor = Color.LemonChiffon;
            _mGrid.Cols[CheckupInfoList.WorkPlaceAreaType.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
            _mGrid.Cols[CheckupInfoList.CheckupDate.ColumnName].Style.BackColor = Color.LemonChiffon;
            _mGrid.Cols[CheckupInfoList.CheckupDate.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return dataTable;
        }

        /// <summary>
        /// 
        /// 그리드에 합계 설정
        /// 
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            // As in ExecuteLoad, this empty table is what callers get back when the drill-down
            // does not load.
            var dataTable = new DataTable();
            if (LoadDataSub())
            {
                _mGrid.DataSource = DataSet;
                _mGrid.DataMember = CheckupInfoList.DataTable.TableName;
                dataTable = CheckupInfoList.DataTable;

                // This uses the same permission source as the top grid. The detail column names
                // listed below decide which of its rows matter.
                DataTable authTable = YSRQueryCom.GetColumnAuth(_mCondi);
                if (dataTable.Columns.Count > 0)
                {
                    for (var i = 0; i < dataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = dataTable.Columns[i];
                        _mGrid.Cols[i].AllowEditing = false;
                        _mGrid.Cols[i].Caption = aDataColumn.Caption;
                        _mGrid.Cols[i].Visible = false;
                        
                        // All twenty non-amount detail columns are centered and given the numeric
                        // format. The three amounts are handled separately below.
                        if (aDataColumn.ColumnName == CheckupInfoList.RowNumber.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupDateSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.PatientNumberSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.PatientNameSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.RegistrationNumberSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.MobilePhoneNumberSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.DoctorNameSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.WorkPlaceAreaTypeSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupStatusSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.NoticeDateSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.NoticeTypeSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralFirstSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralSecondSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.StomachCancerSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.BreastCancerSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.OccultBloodSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.ColonoscopySub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerFirstSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerSecondSub.ColumnName 
                            || aDataColumn.ColumnName == CheckupInfoList.CervicalCancerSub.ColumnName)
                        {
                            _mGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                            _mGrid.Cols[i].Format = "#,##0";
                        }

                        if (aDataColumn.ColumnName == CheckupInfoList.CheckupTotalPriceSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.TotJinryoBiSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BoninBudamSub.ColumnName)
                        {
                            _mGrid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            _mGrid.Cols[i].Format = "#,##0";
                        }

                        #region 컬럼권한
                        // Only these twenty-three detail names can be shown, so any top-grid
                        // columns that may be in the same table stay hidden.
                        if (aDataColumn.ColumnName == CheckupInfoList.RowNumber.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupDateSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.PatientNumberSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.PatientNameSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.RegistrationNumberSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.MobilePhoneNumberSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.DoctorNameSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.WorkPlaceAreaTypeSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupStatusSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.NoticeDateSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.NoticeTypeSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralFirstSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.GeneralSecondSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.StomachCancerSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BreastCancerSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.OccultBloodSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.ColonoscopySub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerFirstSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.LiverCancerSecondSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CervicalCancerSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.CheckupTotalPriceSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.TotJinryoBiSub.ColumnName
                            || aDataColumn.ColumnName == CheckupInfoList.BoninBudamSub.ColumnName)
                        {
                            for (var j = 0; j < authTable.Rows.Count; j++)
                            {
                                DataRow authRow = authTable.Rows[j];
                                string auth = authRow["AUTH"].ToString();
                                string col = authRow["COL"].ToString();
                                if (auth == "1" && col == aDataColumn.ColumnName)
                                {
                                    _mGrid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            // 컬럼 width는 ini에서 읽어온 값으로 설정 해야 하기때문에 기본 값 설정 후 width 설정
            LoadSubDefaultColWidth(dataTable);
            // The detail defaults start at column 16, but the INI list is applied from column 0. A
            // stored width list therefore sets the leading columns too.
            LoadColWidth(dataTable);
            // The row number and date columns are highlighted by name, and these names must exist
            // in the bound grid.
            _mGrid.Cols[CheckupInfoList.RowNumber.ColumnName].Style.BackColor = Color.LemonChiffon;
            _mGrid.Cols[CheckupInfoList.CheckupDateSub.ColumnName].Style.BackColor = Color.LemonChiffon;

            return dataTable;
        }

        #endregion
    }
}
