/*
 * Builds a per-period table of checkup counts and charges from the database and shows it in a
 * C1FlexGrid. The constructor stores the search condition and grid, then InitDataValue works out
 * the ini path, creates the DataSet and CheckupPeriodInfoList, and reads the year range and
 * duration. ExecuteLoad calls LoadData, which clears old rows and runs the SQL built by MakeQuery
 * through YSRConnect.YSRExecuteFill. SetDataToInfoList then copies the result rows and adds a
 * grand-total row. ExecuteLoad binds the grid to the DataSet, shows only the columns the auth
 * table permits, and applies widths from the ini file and number formats.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using YSRComClass.Constants;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class CheckupPeriodManager
    {
        /// <summary>
        /// Each manager keeps its own grid, condition and years; MakeQuery reads them.
        /// </summary>
        private C1FlexGrid _mGrid;
        /// <summary>
        /// Supplies the column names for both the query result and the target table, and owns the
        /// DataTable that SetDataToInfoList fills and ExecuteLoad binds to the grid by TableName.
        /// </summary>
        private CheckupPeriodInfoList CheckupPeriodInfoList { get; set; }

        //ADO.NET-DataSet 관리추가
        private const string MDataSetName = "CheckupPeriodInfoSet";
        /// <summary>
        /// Set as the grid's DataSource in ExecuteLoad and cleared at the start of every LoadData
        /// call.
        /// </summary>
        private DataSet DataSet { get; set; }

        //기간별 시작일, 종료일
        private int _aStartYear;
        /// <summary>
        /// Both years are inclusive: MakeQuery emits one SELECT block per year from _aStartYear to
        /// _aEndYear, so 2021..2023 gives three blocks.
        /// </summary>
        private int _aEndYear;
        //시작/종료월 or 기간(월/주별/일별)
        private enDuration _aDurationOption;
        /// <summary>
        /// Built in InitDataValue; passed to CheckupPeriodInfoList and read again in ExecuteLoad
        /// for the saved column widths.
        /// </summary>
        private string _mIniFile = string.Empty;
        private YSRStatSearchCondi _mCondi;
        private string _mFilter = string.Empty;
        /// <summary>
        /// The fields must be assigned before InitDataValue runs, because it reads _mCondi for the
        /// years and duration.
        /// </summary>
        public CheckupPeriodManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            _mCondi = aCondi;
            _mGrid = aGrid;

            //query 에 사용될 필터
            _mFilter = aFilter;
            InitDataValue();
        }

        private void InitDataValue()
        {
            // Finds the last backslash in the startup folder, e.g. 6 for "C:\App\bin".
            int tmpCount = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length, StringComparison.Ordinal);
            // Cuts everything after that backslash, so "C:\App\bin" becomes "C:\App\" and the ini
            // path becomes "C:\App\windows\FStat_C.ini". If there is no backslash, the index is -1
            // and the whole path is removed, leaving a relative "windows\FStat_C.ini".
            _mIniFile = Application.StartupPath.Remove(tmpCount + 1, Application.StartupPath.Length - tmpCount - 1);
            _mIniFile += "windows\\FStat_C.ini";

            //ADO.NET-DataSet 관리추가
            DataSet = new DataSet(MDataSetName);
            // Must come after the DataSet is created, because the list is built on it.
            CheckupPeriodInfoList = new CheckupPeriodInfoList(DataSet, _mCondi, _mIniFile);

            //시작/종료년도/월
            _aStartYear = Convert.ToDateTime(_mCondi.StartDate).Year;
            // Only the years are kept here; they choose the per-year JSO tables, while the full
            // StartDate and EndDate still bound the rows in the WHERE clause. Convert.ToDateTime
            // throws if either date string cannot be parsed.
            _aEndYear = Convert.ToDateTime(_mCondi.EndDate).Year;
            //기간별 - 월/주별/일별
            _aDurationOption = _mCondi.Duration;
        }
        /// <summary>
        /// 기간별 자료 Query
        /// </summary>
        /// <returns></returns>
        private string MakeQuery()
        {

            // Starts as null; C# concatenation treats null as empty, so the first += works.
            string tmpQuery = null;

            //기간 조회 SELECT 문구를 만듬
            var tmpChartOptionQuery = _aDurationOption == enDuration.일 || _aDurationOption == enDuration.주 || _aDurationOption == enDuration.달 ?
                                     "SELECT C.CheckupDate AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupDate + ", " :
                                     "SELECT cast(C.CheckupDate as VARCHAR(7)) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupDate + ", ";

            // One block per year, each joined to that year's JSO table. For example, 2022-11-01 to
            // 2023-02-28 reads JSO2022 and JSO2023, and each block is still filtered by the full
            // date range.
            for (int i = _aStartYear; i < _aEndYear + 1; i++)
            {
                tmpQuery += "\r\n";

                // The day, week and month durations select the full CheckupDate. Any other
                // duration keeps only seven characters of the cast date, which the grouping
                // comment below treats as year-month.
                tmpQuery += tmpChartOptionQuery;
                tmpQuery += "\r\n";
                // Number of checkup rows in each date group.
                tmpQuery += "COUNT(C.ID) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.NumberOfCheckup + ", \r\n";
                // CheckupTotal is the sum of nine indicator sums. Code 137 is in both general
                // lists, so it counts twice. A checkup with category 137 and stomach code 131 adds
                // 3 to this total.
                tmpQuery += "SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END)  +\r\n";
                tmpQuery += "SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) +\r\n";
                tmpQuery += "SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + \r\n";
                tmpQuery += "SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + \r\n";
                tmpQuery += "SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + \r\n";
                tmpQuery += "SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) +\r\n";
                tmpQuery += "SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) +\r\n";
                tmpQuery += "SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) + \r\n";
                tmpQuery += "SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END)\r\n";
                // The alias closes the combined expression that started at the first SUM.
                tmpQuery += "AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotal + ", \r\n";
                // The same nine expressions repeat one by one below. On every row, CheckupTotal
                // equals the sum of these columns, so any code list changed here must also change
                // in the combined expression above.
                tmpQuery += "SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(135, 137, 138) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.GenaralFirst + ", \r\n";
                tmpQuery += "SUM(CASE WHEN C.CheckupCategoryTypeCodeID IN(136, 137) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.GeneralSecond + ",\r\n";
                tmpQuery += "SUM(CASE WHEN C.StomachCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.StomachCancer + ", \r\n";
                tmpQuery += "SUM(CASE WHEN C.OccultBloodExamTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.OccultBlood + ",\r\n";
                tmpQuery += "SUM(CASE WHEN C.ColonoscopyTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.Colonoscopy + ",\r\n";
                tmpQuery += "SUM(CASE WHEN C.LiverCancerFirstTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerFirst + ",\r\n";
                tmpQuery += "SUM(CASE WHEN C.LiverCancerSecondTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerSecond + ",\r\n";
                tmpQuery += "SUM(CASE WHEN C.BreastCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.BreastCancer + ", \r\n";
                tmpQuery += "SUM(CASE WHEN C.CervicalCancerTypeCodeID IN(131, 132, 180) THEN 1 ELSE 0 END) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.CervicalCancer + ",\r\n";
                // Summed charge amounts per group. With TotJinryobi 50000 and BoninBudam 12000,
                // the row shows 50000 here, 38000 in TotJinryoBi and 12000 in BoninBudam.
                tmpQuery += "SUM(C.TotJinryobi) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotalPrice + ",\r\n";
                // The column named TotJinryoBi holds the charge minus the patient share, so
                // CheckupTotalPrice = TotJinryoBi + BoninBudam on each row.
                tmpQuery += "SUM(C.TotJinryobi - C.BoninBudam) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.TotJinryoBi + ",\r\n";
                tmpQuery += "SUM(C.BoninBudam) AS " + CheckupConstants.CheckupPeriodInfo.ColumnName.BoninBudam + "\r\n";
                tmpQuery += "FROM CHECKUP C ";
                // The table name is the year appended to JSO, e.g. JSO2023. A table must exist for
                // every year in the range, or the whole statement fails.
                tmpQuery += "INNER JOIN JSO" + i + " J ";

                // Links each checkup to the JSO row with the same patient number and the same
                // date.
                tmpQuery += "ON C.PATIENTNUMBER = J.CNO AND C.CHECKUPDATE = J.JSDATE WHERE ";
                // Both ends of the range are inclusive and quoted through UBString.QuotedStr.
                tmpQuery += "C.CheckupDate >= " + UBString.QuotedStr(_mCondi.StartDate) + " AND C.CheckupDate <= " + UBString.QuotedStr(_mCondi.EndDate) + " ";

                // A DoctorId of "-1" leaves out the doctor filter, so every doctor's checkups are
                // counted.
                if (_mCondi.CheckupSearchOption.DoctorId != "-1")
                {
                    tmpQuery += "AND J.DOCTORUID = " + UBString.QuotedStr(_mCondi.CheckupSearchOption.DoctorId) + " ";
                }

                // Grouping uses the same date expression as the SELECT, so the grid gets one row
                // per distinct date, or per year-month, within each year block.
                tmpQuery += _aDurationOption == enDuration.일 || _aDurationOption == enDuration.주 || _aDurationOption == enDuration.달 ?
                            "GROUP BY CheckupDate " :
                            "GROUP BY cast(C.CheckupDate as VARCHAR(7)) ";

                // UNION ALL goes only between blocks. The last block has none, so the ORDER BY
                // that follows applies to the combined result.
                if (i < _aEndYear)
                {
                    tmpQuery += " UNION ALL ";
                }

            }
            // Sorts the whole union by its first column, the date expression, so rows from
            // different year blocks come out in date order.
            tmpQuery += "ORDER BY 1 ";

            // If the start year is after the end year, the loop does not run and the query is only
            // "ORDER BY 1 ".
            return tmpQuery;
        }


        /// <summary>
        /// 기간별 자료를 InfoList 에 입력
        /// </summary>
        /// <param name="aDataTable"></param>
        private void SetDataToInfoList(DataTable aDataTable)
        {
            // Reused for every detail row and then for the grand-total row.
            DataRow tmpRow;

            //총합계
            decimal tmpAmountPriceTotalSum = 0;
            // The money totals are decimal, while the count totals below are int.
            decimal tmpTotJinryoBiSum = 0;
            //합계
            decimal tmpBoninBudamSum = 0;

            // 합계 int
            int tmpNumberOfCheckupSum = 0;
            int tmpCheckupTotalSum = 0;
            int tmpGenaralFirstSum = 0;
            int tmpGeneralSecondSum = 0;
            int tmpStomachCancerSum = 0;
            int tmpOccultBloodSum = 0;
            int tmpColonoscopySum = 0;
            int tmpLiverCancerFirstSum = 0;
            int tmpLiverCancerSecondSum = 0;
            int tmpBreastCancerSum = 0;
            int tmpCervicalCancerSum = 0;

            // Each query row becomes one detail row in the list's table, in query order.
            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow tmpDataRow = aDataTable.Rows[i];

                // NewRow gives the target table's schema; the row is not part of the table until
                // Rows.Add.
                tmpRow = CheckupPeriodInfoList.DataTable.NewRow();

                //체크 일자
                if (_aDurationOption == enDuration.일 || _aDurationOption == enDuration.주 || _aDurationOption == enDuration.달)
                {
                    // For day, week or month the date is shown as yyyy-MM-dd; otherwise the
                    // seven-character value is parsed and shown as yyyy-MM.
                    tmpRow[CheckupPeriodInfoList.CheckupDate.ColumnName] = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(tmpDataRow[CheckupPeriodInfoList.CheckupDate.ColumnName]));
                }
                else
                {
                    tmpRow[CheckupPeriodInfoList.CheckupDate.ColumnName] = String.Format("{0:yyyy-MM}", Convert.ToDateTime(tmpDataRow[CheckupPeriodInfoList.CheckupDate.ColumnName]));
                }


                //인원수
                tmpRow[CheckupPeriodInfoList.NumberOfCheckup.ColumnName] = tmpDataRow[CheckupPeriodInfoList.NumberOfCheckup.ColumnName];
                //검사 총계
                tmpRow[CheckupPeriodInfoList.CheckupTotal.ColumnName] = (string.IsNullOrEmpty(tmpDataRow[CheckupPeriodInfoList.CheckupTotal.ColumnName].ToString()) ? "0" : (object)Convert.ToDecimal(tmpDataRow[CheckupPeriodInfoList.CheckupTotal.ColumnName]));
                //일반검사 I
                tmpRow[CheckupPeriodInfoList.GeneralFirst.ColumnName] = tmpDataRow[CheckupPeriodInfoList.GeneralFirst.ColumnName];
                //일반검사 II
                tmpRow[CheckupPeriodInfoList.GeneralSecond.ColumnName] = tmpDataRow[CheckupPeriodInfoList.GeneralSecond.ColumnName];
                //위장조영촬영
                tmpRow[CheckupPeriodInfoList.StomachCancer.ColumnName] = tmpDataRow[CheckupPeriodInfoList.StomachCancer.ColumnName];
                //대변잠혈반응검사
                tmpRow[CheckupPeriodInfoList.OccultBlood.ColumnName] = tmpDataRow[CheckupPeriodInfoList.OccultBlood.ColumnName];
                //대장내시경
                tmpRow[CheckupPeriodInfoList.Colonoscopy.ColumnName] = tmpDataRow[CheckupPeriodInfoList.Colonoscopy.ColumnName];
                //간암검사I
                tmpRow[CheckupPeriodInfoList.LiverCancerFirst.ColumnName] = tmpDataRow[CheckupPeriodInfoList.LiverCancerFirst.ColumnName];
                //간암검사 II
                tmpRow[CheckupPeriodInfoList.LiverCancerSecond.ColumnName] = tmpDataRow[CheckupPeriodInfoList.LiverCancerSecond.ColumnName];
                //유방촬영
                tmpRow[CheckupPeriodInfoList.BreastCancer.ColumnName] = tmpDataRow[CheckupPeriodInfoList.BreastCancer.ColumnName];
                //자궁경부세포진
                tmpRow[CheckupPeriodInfoList.CervicalCancer.ColumnName] = tmpDataRow[CheckupPeriodInfoList.CervicalCancer.ColumnName];
                //검사금액 합계
                tmpRow[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName] = tmpDataRow[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName];
                //진료비 합계
                tmpRow[CheckupPeriodInfoList.TotJinryoBi.ColumnName] = tmpDataRow[CheckupPeriodInfoList.TotJinryoBi.ColumnName];
                //본인부담 합계
                tmpRow[CheckupPeriodInfoList.BoninBudam.ColumnName] = tmpDataRow[CheckupPeriodInfoList.BoninBudam.ColumnName];

                //총계
                tmpNumberOfCheckupSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.NumberOfCheckup.ColumnName]);
                // The totals read back the values already copied into tmpRow, so the total row
                // matches the detail rows shown. An empty CheckupTotal was stored as "0" above, so
                // it converts to 0 here.
                tmpCheckupTotalSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.CheckupTotal.ColumnName]);
                tmpGenaralFirstSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.GeneralFirst.ColumnName]);
                tmpGeneralSecondSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.GeneralSecond.ColumnName]);
                tmpStomachCancerSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.StomachCancer.ColumnName]);
                tmpOccultBloodSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.OccultBlood.ColumnName]);
                tmpColonoscopySum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.Colonoscopy.ColumnName]);
                tmpLiverCancerFirstSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.LiverCancerFirst.ColumnName]);
                tmpLiverCancerSecondSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.LiverCancerSecond.ColumnName]);
                tmpBreastCancerSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.BreastCancer.ColumnName]);
                tmpCervicalCancerSum += Convert.ToInt32(tmpRow[CheckupPeriodInfoList.CervicalCancer.ColumnName]);
                // The money sums use Convert.ToDecimal so that amounts keep their precision.
                tmpAmountPriceTotalSum += Convert.ToDecimal(tmpRow[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName]);
                tmpBoninBudamSum += Convert.ToDecimal(tmpRow[CheckupPeriodInfoList.BoninBudam.ColumnName]);
                tmpTotJinryoBiSum += Convert.ToDecimal(tmpRow[CheckupPeriodInfoList.TotJinryoBi.ColumnName]);

                // The row is added after its values are added to the running totals.
                CheckupPeriodInfoList.DataTable.Rows.Add(tmpRow);
            }

            // The total row is always added, labelled "총합" in the date column. With no result
            // rows, every total is 0.
            tmpRow = CheckupPeriodInfoList.DataTable.NewRow();
            tmpRow[CheckupPeriodInfoList.CheckupDate.ColumnName] = "총합";
            tmpRow[CheckupPeriodInfoList.NumberOfCheckup.ColumnName] = tmpNumberOfCheckupSum;
            tmpRow[CheckupPeriodInfoList.CheckupTotal.ColumnName] = tmpCheckupTotalSum;
            tmpRow[CheckupPeriodInfoList.GeneralFirst.ColumnName] = tmpGenaralFirstSum;
            tmpRow[CheckupPeriodInfoList.GeneralSecond.ColumnName] = tmpGeneralSecondSum;
            tmpRow[CheckupPeriodInfoList.StomachCancer.ColumnName] = tmpStomachCancerSum;
            tmpRow[CheckupPeriodInfoList.OccultBlood.ColumnName] = tmpOccultBloodSum;
            tmpRow[CheckupPeriodInfoList.Colonoscopy.ColumnName] = tmpColonoscopySum;
            tmpRow[CheckupPeriodInfoList.LiverCancerFirst.ColumnName] = tmpLiverCancerFirstSum;
            tmpRow[CheckupPeriodInfoList.LiverCancerSecond.ColumnName] = tmpLiverCancerSecondSum;
            tmpRow[CheckupPeriodInfoList.BreastCancer.ColumnName] = tmpBreastCancerSum;
            tmpRow[CheckupPeriodInfoList.CervicalCancer.ColumnName] = tmpCervicalCancerSum;
            tmpRow[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName] = tmpAmountPriceTotalSum;
            tmpRow[CheckupPeriodInfoList.TotJinryoBi.ColumnName] = tmpTotJinryoBiSum;
            tmpRow[CheckupPeriodInfoList.BoninBudam.ColumnName] = tmpBoninBudamSum;

            CheckupPeriodInfoList.DataTable.Rows.Add(tmpRow);
        }
        /// <summary>
        /// 데이터 가져오기
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            // With no DataSet there is nothing to fill or bind, so ExecuteLoad skips the binding
            // and column setup.
            if (DataSet == null)
            {
                return false;
            }

            //데이터 지우기
            DataSet.Clear();
            // Clearing before the fill keeps a repeated load from adding its rows and a second
            // total row to the earlier ones.
            CheckupPeriodInfoList.DataTable.Clear();

            //기간별 자료조회
            SetDataToInfoList(YSRConnect.YSRExecuteFill(MakeQuery(), CheckupConstants.CheckupPeriodInfo.MapTable));

            // A negative Count returns false, so SetColsCaption and the grid binding in
            // ExecuteLoad are skipped.
            if (CheckupPeriodInfoList.Count < 0)
            {
                return false;
            }

            //setColsCaption() 데이터 로드가 성공할 경우에만 실행되야 한다.
            CheckupPeriodInfoList.SetColsCaption();
            return true;
        }
        /// <summary>
        /// 기간별 검진 통계를 불러옴
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // This empty table is returned when LoadData fails. Its zero columns also make the
            // width loops below do nothing.
            DataTable tmpDataTable = new DataTable();
            //데이터 로드
            if (LoadData())
            {
                // Binds the grid to the DataSet and picks the list's table through DataMember.
                _mGrid.DataSource = DataSet;
                _mGrid.DataMember = CheckupPeriodInfoList.DataTable.TableName;
                tmpDataTable = CheckupPeriodInfoList.DataTable;

                // Permission rows are read through their COL (column name) and AUTH fields.
                var tmpAuth = YSRQueryCom.GetColumnAuth(_mCondi);

                //컬럼표시/숨김처리
                if (tmpDataTable.Columns.Count > 0)
                {
                    // Assumes grid column i matches DataTable column i after the binding.
                    for (int i = 0; i < tmpDataTable.Columns.Count; i++)
                    {
                        var tmpCpColumn = tmpDataTable.Columns[i];

                        // Every column becomes read-only and hidden first. A listed column becomes
                        // visible only if an auth row has a matching COL and AUTH "1"; a match
                        // with AUTH "0" leaves it hidden.
                        _mGrid.Cols[i].AllowEditing = false;
                        _mGrid.Cols[i].Caption = tmpCpColumn.Caption;
                        _mGrid.Cols[i].Visible = false;

                        // The non-short-circuit | evaluates every comparison, but the result is
                        // the same as with ||.
                        if (tmpCpColumn.ColumnName == CheckupPeriodInfoList.CheckupDate.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.NumberOfCheckup.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.CheckupTotal.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.GeneralFirst.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.GeneralSecond.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.StomachCancer.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.OccultBlood.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.Colonoscopy.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.LiverCancerFirst.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.LiverCancerSecond.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.BreastCancer.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.CervicalCancer.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.CheckupTotalPrice.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.TotJinryoBi.ColumnName
                            | tmpCpColumn.ColumnName == CheckupPeriodInfoList.BoninBudam.ColumnName)
                        {
                            // Stops at the first granting row, so duplicate auth rows have no
                            // further effect.
                            for (int k = 0; k < tmpAuth.Rows.Count; k++)
                            {
                                var tmpAuthRow = tmpAuth.Rows[k];

                                if (tmpAuthRow["AUTH"].ToString() == "1" && tmpAuthRow["COL"].ToString() == tmpCpColumn.ColumnName)
                                {
                                    _mGrid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            #region 표그리드

            //컬럼 크기 일괄 변경
            for (int i = 0; i < tmpDataTable.Columns.Count; i++)
            {
                // Every column starts at width 100; the ini widths below can override it.
                _mGrid.Cols[i].Width = 100;
            }

            //크기조정
            StringBuilder tmpBuilder = new StringBuilder(512);

            // Reads the key "<StatId>_WIDTH" from section OneGrid. The "NoData" default marks a
            // missing key.
            CiniMgr.GetPrivateProfileString("OneGrid", _mCondi.StatId.ToString() + "_WIDTH"
                , "NoData", tmpBuilder, 512, _mIniFile);


            string tmpColStr = tmpBuilder.ToString();

            // Only a present, non-blank value changes the widths; otherwise every column stays at
            // 100.
            if (tmpColStr != "NoData" && tmpColStr.Trim() != "")
            {
                for (int i = 0; i < tmpDataTable.Columns.Count; i++)
                {
                    try
                    {

                        // Space-separated widths are used left to right. For "80 120 90", columns
                        // 0 to 2 get 80, 120 and 90. The last token is never removed, so column 3
                        // and every later column also get 90.
                        int tmpIndex = tmpColStr.IndexOf(" ", 0, tmpColStr.Length);
                        int tmpWidth;
                        if (tmpIndex != -1)
                        {
                            // A non-numeric token throws before Remove runs. It stays at the
                            // front, the empty catch skips it, and every later column also keeps
                            // width 100.
                            tmpWidth = Convert.ToInt32(tmpColStr.Substring(0, tmpIndex));
                            tmpColStr = tmpColStr.Remove(0, tmpIndex).Trim();

                        }
                        else
                        {
                            tmpWidth = Convert.ToInt32(tmpColStr);
                        }
                        _mGrid.Cols[i].Width = tmpWidth;

                    }
                    catch
                    {
                    }
                }
            }
            #endregion

            //기본항목
            _mGrid.Cols[CheckupPeriodInfoList.CheckupDate.ColumnName].Style.BackColor = Color.LemonChiffon;

            //정렬
            _mGrid.Cols[CheckupPeriodInfoList.CheckupDate.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            // The three money columns are right-aligned with thousands separators and no decimals,
            // e.g. 1234567 shows as 1,234,567.
            _mGrid.Cols[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName].TextAlign = TextAlignEnum.RightCenter;
            _mGrid.Cols[CheckupPeriodInfoList.CheckupTotalPrice.ColumnName].Format = "#,##0";
            _mGrid.Cols[CheckupPeriodInfoList.TotJinryoBi.ColumnName].TextAlign = TextAlignEnum.RightCenter;
            _mGrid.Cols[CheckupPeriodInfoList.TotJinryoBi.ColumnName].Format = "#,##0";
            _mGrid.Cols[CheckupPeriodInfoList.BoninBudam.ColumnName].TextAlign = TextAlignEnum.RightCenter;
            _mGrid.Cols[CheckupPeriodInfoList.BoninBudam.ColumnName].Format = "#,##0";
            // Returns the bound table on success, or the empty table when the load failed.
            return tmpDataTable;
        }
    }
}
