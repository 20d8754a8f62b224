/*
 * Draws a ChartFX chart from a statistics query result, choosing the drawing routine by the search
 * condition's subject id and the selected view. MakeGraph copies its four arguments into static
 * fields and dispatches to one private StatNvM routine, which reads those fields. Each routine
 * makes two passes over the same DataTable rows: the first writes x-axis labels and counts points
 * for OpenData, and the second fills series values. The routine then sets legends and calls
 * CloseData. Any exception raised while drawing is caught in MakeGraph and reported with the
 * Graph_Not_Support message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SoftwareFX.ChartFX;

namespace NorlaDor.YSR.FStatSearchCls {
	/// <summary>
	/// Static helper with no instance state; every member works on the shared static fields below.
	/// </summary>
	public class StatGraphCom {
		/// <summary>
		/// Shared state set by MakeGraph and read by every Stat routine. A routine called before
		/// MakeGraph has set these fields would dereference nulls, and each MakeGraph call replaces
		/// whatever the previous call stored.
		/// </summary>
		private static YSRComClass.YSRStatSearchCondi m_Condi;
		private static DataTable m_DataTable;
		private static Chart m_Chart;
		private static YSRComClass.enViewLarge m_View;

		/// <summary>
		/// Entry point. It stores the arguments, then picks a routine from m_Condi.StatId and, for
		/// most subjects, m_View. A null condition, an empty table, a subject missing from the
		/// switch, or a non-matching view leaves the chart untouched. A null DataTable throws at
		/// the Rows access, and that exception lands in the catch block.
		/// </summary>
		public static void MakeGraph(YSRComClass.YSRStatSearchCondi aCondi, DataTable aDataTable, Chart chart1, YSRComClass.enViewLarge aView) {
			m_Condi = aCondi;
			m_DataTable = aDataTable;
			m_Chart = chart1;
			m_View = aView;

			try {
				// The wait cursor shows while the chart is built. The finally block restores the
				// default cursor on both the success and failure paths.
				Cursor.Current = Cursors.WaitCursor;
				if (m_Condi != null) {	//차트조회여부판단
					if (m_DataTable.Rows.Count > 0) {
						switch (m_Condi.StatId) {
							// These subjects are deliberately matched so they fall to the break
							// and draw nothing, which is the same result as a subject absent from
							// the switch.
							case YSRComClass.enSubject.PopMultiSum:
							case YSRComClass.enSubject.SelectLabel:
							case YSRComClass.enSubject.WorkPhys:
							case YSRComClass.enSubject.WorkNurse:
							case YSRComClass.enSubject.WorkOutcust:
							case YSRComClass.enSubject.WorkInjust:
							case YSRComClass.enSubject.WorkDietits:
							case YSRComClass.enSubject.WorkNoti:
							case YSRComClass.enSubject.WorkSick:
							case YSRComClass.enSubject.WorkFamily:
							case YSRComClass.enSubject.WorkPysch:
							case YSRComClass.enSubject.WorkOthers:
							case YSRComClass.enSubject.ResultDise:
							case YSRComClass.enSubject.ResultTreat:
							case YSRComClass.enSubject.ResultInspect:
							case YSRComClass.enSubject.ResultOperat:
							case YSRComClass.enSubject.ResultInArea:
							case YSRComClass.enSubject.ResultJumsu:
							case YSRComClass.enSubject.ResultOutArea:
							case YSRComClass.enSubject.ResultTreatRE:
							case YSRComClass.enSubject.ViewTime:
							case YSRComClass.enSubject.Reservation1:
							case YSRComClass.enSubject.Reservation2:
							case YSRComClass.enSubject.Reservation3:
							case YSRComClass.enSubject.StaticMonth:
								break;

							// Most subjects draw only when the table view is selected. With any
							// other view the chart keeps its previous contents.
							case YSRComClass.enSubject.AgeJsManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat1vOne();
								break;
							case YSRComClass.enSubject.PsTimeJsManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat1vOne();
								break;
							case YSRComClass.enSubject.PsJsDateManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat3vOne();
								break;
							case YSRComClass.enSubject.PsDayJsManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat1vOne();
								break;

							// Inpatient and discharge date subjects draw for every view. Stat5vOne
							// reads StatId again to choose between the IWDATE and TWDATE columns.
							case YSRComClass.enSubject.PsIwDateManual:
							case YSRComClass.enSubject.PsTwDateManual:
								Stat5vOne();
								break;
							case YSRComClass.enSubject.PsSchedManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat7vOne();
								break;
							// This subject draws only in the radio view, which is the opposite of
							// the table-only gating used elsewhere.
							case YSRComClass.enSubject.JrOrderManual:
								if (m_View == YSRComClass.enViewLarge.sel_Radio)
									Stat9vTwo();
								break;
							case YSRComClass.enSubject.JrMnameManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat10vOne();
								break;
							// One subject maps to two routines: the table view plots SCODE amounts
							// through Stat16vOne, and the radio view plots AGE-labelled visit
							// counts through Stat1vOne.
							case YSRComClass.enSubject.JrDisManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat16vOne();
								else if (m_View == YSRComClass.enViewLarge.sel_Radio)
									Stat1vOne();
								break;
							case YSRComClass.enSubject.IcPerDayManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat19vOne();
								break;
							// Monthly and per-item subjects draw without a view check. Stat21vOne
							// decides on its own whether the label column is DAY or MONTH.
							case YSRComClass.enSubject.IcPerMonthManual:
								Stat19vOne();
								break;
							case YSRComClass.enSubject.IcEachPerDayManual:
								Stat21vOne();
								break;
							case YSRComClass.enSubject.IcEachPerMonthManual:
								Stat21vOne();
								break;
							case YSRComClass.enSubject.IcCreditCardManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat27vOne();
								break;
							case YSRComClass.enSubject.IcCashReceiptManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat28vOne();
								break;
							case YSRComClass.enSubject.IcJaboSumManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat32vOne();
								break;
							case YSRComClass.enSubject.CgMonthManual:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat33vOne();
								break;
							case YSRComClass.enSubject.CgEachMonthManual:
								Stat34vOne();
								break;
							case YSRComClass.enSubject.MedicName:
								if (m_View == YSRComClass.enViewLarge.sel_Table)
									Stat42vOne();
								break;
						}

					}
				}
			}
			catch {
				// Conversion errors land here: DBNull values in Convert.ToInt32, labels shorter
				// than ten characters in Substring, and a missing column name. The catch resets
				// the cursor before the modal message box so the box does not show a wait cursor.
				Cursor.Current = Cursors.Default;
				MessageBox.Show(YSRComClass.YSRMsgStr.Graph_Not_Support, YSRComClass.YSRMsgStr.Graph, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally {
				// This runs again after the catch, so the default cursor is set on every exit
				// path.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Plots five count series (CHO, JAE, MALE, FEMALE, and MALE plus FEMALE), labelled by AGE,
		/// JSTIME or DAY depending on the subject. It assumes the table ends with one "합계" row that
		/// is charted for neither labels nor values.
		/// </summary>
		private static void Stat1vOne() {
			//항목 Count  :: 1
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				// The single | evaluates both comparisons, and for bools it gives the same result
				// as ||. AgeJsManual and JrDisManual share the AGE column.
				if (m_Condi.StatId == YSRComClass.enSubject.AgeJsManual | m_Condi.StatId == YSRComClass.enSubject.JrDisManual) {
					if (Convert.ToString(dr["AGE"]) != "합계") {
						xAxis.Label[col] = Convert.ToString(dr["AGE"]);
					}
				}
				else if (m_Condi.StatId == YSRComClass.enSubject.PsTimeJsManual) {
					if (Convert.ToString(dr["JSTIME"]) != "합계") {
						xAxis.Label[col] = Convert.ToString(dr["JSTIME"]);
					}
				}
				else if (m_Condi.StatId == YSRComClass.enSubject.PsDayJsManual) {
					if (Convert.ToString(dr["DAY"]) != "합계") {
						xAxis.Label[col] = Convert.ToString(dr["DAY"]);
					}
				}

				// col advances for every row, including the "합계" row. A label therefore sits at
				// its row index, and col ends equal to Rows.Count.
				col++;
				
			}

			// The point argument is col - 1. For example, 6 rows (5 data rows plus "합계") give col
			// 6 and pass 5, which matches the 5 values written below.
			m_Chart.OpenData(COD.Values, 1, col - 1);

			foreach (DataRow dr in dt.Rows) {
				// lv_Count only grows when a row is written, so this writes the first Rows.Count -
				// 1 rows. With 6 rows, rows 0 to 4 are written, lv_Count reaches 5, and row 5
				// fails 5 + 1 != 6. The skipped row is the last one whatever its label.
				if (lv_Count + 1 != dt.Rows.Count) {
					m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["CHO"]);
					m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["JAE"]);
					m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["MALE"]);
					m_Chart.Value[3, lv_Count] = Convert.ToInt32(dr["FEMALE"]);
					// The fifth series is computed here rather than read from a column: MALE 3 and
					// FEMALE 4 give 7.
					m_Chart.Value[4, lv_Count] = Convert.ToInt32(dr["FEMALE"]) + Convert.ToInt32(dr["MALE"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "초진";
			m_Chart.Series[1].Legend = "재진";
			m_Chart.Series[2].Legend = "남";
			m_Chart.Series[3].Legend = "여";
			m_Chart.Series[4].Legend = "남+여";
			// Turns on the series legend box and docks it along the bottom, left and right edges.
			// Every routine repeats this same three-line setup.
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			// CloseData finishes the OpenData/Value sequence. Values written between the two calls
			// become the drawn data.
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots how many rows fall on each date, using the first ten characters of JSDATE. Only
		/// consecutive rows with equal dates are merged, so the rows must arrive grouped by date,
		/// or a date reappears as a second point.
		/// </summary>
		private static void Stat1vTwo() {
			int lv_Count = 0;
			int col = 0;

			string lv_Date = string.Empty;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				// The first pass counts date changes. Rows dated A, A, B give col 2, because
				// lv_Date starts empty and differs from the first row.
				if (lv_Date != Convert.ToString(dr["JSDATE"]).Substring(0, 10)) {
					col++;
				}
				lv_Date = Convert.ToString(dr["JSDATE"]).Substring(0, 10);
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);
			// Both trackers are reset so the second pass restarts grouping from an empty date.
			col = 0; lv_Date = string.Empty;
			foreach (DataRow dr in dt.Rows) {
				// A repeated date increments the count of the point already created, at lv_Count -
				// 1. A new date starts that count at 1 and adds a label. With rows A, A, B this
				// gives point 0 = 2 and point 1 = 1.
				if (lv_Date == Convert.ToString(dr["JSDATE"]).Substring(0, 10)) {
					col++;
					m_Chart.Value[0, lv_Count - 1] = col;
				}
				else {
					col = 1;
					m_Chart.Value[0, lv_Count] = col;
					xAxis.Label[lv_Count] = Convert.ToString(dr["JSDATE"]).Substring(0, 10);
					lv_Count++;
				}
				lv_Date = Convert.ToString(dr["JSDATE"]).Substring(0, 10);
			}
			m_Chart.Series[0].Legend = "내원환자수";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots JSCNT per JSDATE, skipping every "합계" row wherever it appears. Labels and values
		/// both use packed indexes, so they stay aligned.
		/// </summary>
		private static void Stat3vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["JSDATE"]) != "합계") { xAxis.Label[col] = Convert.ToString(dr["JSDATE"]).Substring(0, 10); col++; }
			}
			// col counts only non-"합계" rows here, so subtracting one gives one less than the
			// number of values written below. With 4 dated rows, col is 4 and the argument is 3.
			m_Chart.OpenData(COD.Values, 1, col - 1);
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["JSDATE"]) != "합계") { m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["JSCNT"]); lv_Count++; }
			}
			m_Chart.Series[0].Legend = "인원수";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Does the same per-date row counting as Stat1vTwo, but over IWDATE for the inpatient-date
		/// subject and TWDATE otherwise. The same grouped-order precondition applies.
		/// </summary>
		private static void Stat5vOne() {
			int lv_Count = 0;
			int col = 0;

			string lv_Date = string.Empty;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				if (m_Condi.StatId == YSRComClass.enSubject.PsIwDateManual) {
					if (lv_Date != Convert.ToString(dr["IWDATE"]).Substring(0, 10)) {
						col++;
					}
					lv_Date = Convert.ToString(dr["IWDATE"]).Substring(0, 10);
				}
				else if (m_Condi.StatId == YSRComClass.enSubject.PsTwDateManual) {
					if (lv_Date != Convert.ToString(dr["TWDATE"]).Substring(0, 10)) {
						col++;
					}
					lv_Date = Convert.ToString(dr["TWDATE"]).Substring(0, 10);
				}
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);
			col = 0; lv_Date = string.Empty;
			foreach (DataRow dr in dt.Rows) {
				if (m_Condi.StatId == YSRComClass.enSubject.PsIwDateManual) {
					if (lv_Date == Convert.ToString(dr["IWDATE"]).Substring(0, 10)) {
						col++;
						m_Chart.Value[0, lv_Count - 1] = col;
					}
					else {
						col = 1;
						m_Chart.Value[0, lv_Count] = col;
						xAxis.Label[lv_Count] = Convert.ToString(dr["IWDATE"]).Substring(0, 10);
						lv_Count++;
					}
					lv_Date = Convert.ToString(dr["IWDATE"]).Substring(0, 10);
				}
				else if (m_Condi.StatId == YSRComClass.enSubject.PsTwDateManual) {
					if (lv_Date == Convert.ToString(dr["TWDATE"]).Substring(0, 10)) {
						col++;
						m_Chart.Value[0, lv_Count - 1] = col;
					}
					else {
						col = 1;
						m_Chart.Value[0, lv_Count] = col;
						xAxis.Label[lv_Count] = Convert.ToString(dr["TWDATE"]).Substring(0, 10);
						lv_Count++;
					}
					lv_Date = Convert.ToString(dr["TWDATE"]).Substring(0, 10);
				}
			}
			// The legend follows the same subject test used to pick the date column, so the label
			// and the data always agree.
			if (m_Condi.StatId == YSRComClass.enSubject.PsIwDateManual) m_Chart.Series[0].Legend = "입원일자";
			else m_Chart.Series[0].Legend = "퇴원일자";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots RESCNT, SUCCNT and FAILCNT per SDATE for every row. No "합계" row is filtered out
		/// here.
		/// </summary>
		private static void Stat7vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["SDATE"]).Substring(0, 10);
				col++;
			}
			// Here the point argument is col itself, because every row becomes a point. With 7
			// rows it passes 7.
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["RESCNT"]);
				m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["SUCCNT"]);
				m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["FAILCNT"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "예약건수";
			m_Chart.Series[1].Legend = "이행건수";
			m_Chart.Series[2].Legend = "부도건수";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots USECNT per JSDATE for non-"합계" rows, read as double so fractional amounts are
		/// kept.
		/// </summary>
		private static void Stat9vTwo() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["JSDATE"]) != "합계") {
					xAxis.Label[col] = Convert.ToString(dr["JSDATE"]).Substring(0, 10);
					col++;
				}
			}

			m_Chart.OpenData(COD.Values, 1, col - 1);
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["JSDATE"]) != "합계") {
					// This rewrites the label already set at the same packed index in the first
					// loop, so the labels end up unchanged.
					xAxis.Label[lv_Count] = Convert.ToString(dr["JSDATE"]).Substring(0, 10);
					m_Chart.Value[0, lv_Count] = Convert.ToDouble(dr["USECNT"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "투여량";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}
		
		/// <summary>
		/// Plots TOTCNT for every row, labelled by MNAME. There is no total-row filter, and the
		/// point argument equals the row count.
		/// </summary>
		private static void Stat10vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["MNAME"]);
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTCNT"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "총사용량";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots TOTJINRYOBI, CHUNGGU and BONGY for every row, labelled by SCODE.
		/// </summary>
		private static void Stat16vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["SCODE"]);
				col++;
			}
			// The point argument is one less than the row count, even though the second loop
			// writes a value for every row.
			m_Chart.OpenData(COD.Values, 1, col - 1);

			foreach (DataRow dr in dt.Rows) {
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTJINRYOBI"]);
				m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["CHUNGGU"]);
				m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["BONGY"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "총진료비";
			m_Chart.Series[1].Legend = "청구액";
			m_Chart.Series[2].Legend = "본인부담금";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Draws five amount columns as bars, labelled by UDEPTHAN and skipping "합계" rows.
		/// </summary>
		private static void Stat19vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Bar;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["UDEPTHAN"]) != "합계")
					xAxis.Label[col] = Convert.ToString(dr["UDEPTHAN"]);
				// col advances for "합계" rows too, so labels keep row indexes while values are
				// packed. The two line up only when the "합계" row is last.
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);

			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["UDEPTHAN"]) != "합계") {
					m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTJINRYOBI"]);
					m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["CHUNGGU"]);
					m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["RECVMONEY"]);
					m_Chart.Value[3, lv_Count] = Convert.ToInt32(dr["BONGY"]);
					m_Chart.Value[4, lv_Count] = Convert.ToInt32(dr["BONNGY"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "급여총액";
			m_Chart.Series[1].Legend = "청구액";
			m_Chart.Series[2].Legend = "진료수납액";
			m_Chart.Series[3].Legend = "본인부담금";
			m_Chart.Series[4].Legend = "비급여";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots TOTJINRYOBI, BONGY and BONNGY. The label column is chosen per subject, and "합계"
		/// rows are skipped when writing values.
		/// </summary>
		private static void Stat21vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				// Only these two subjects use DAY. Every other subject reaching this routine (from
				// MakeGraph, IcEachPerMonthManual) uses MONTH.
				if (m_Condi.StatId == YSRComClass.enSubject.IcPerMonthManual | m_Condi.StatId == YSRComClass.enSubject.IcEachPerDayManual) {
					if (Convert.ToString(dr["DAY"]) != "합계")
						xAxis.Label[col] = Convert.ToString(dr["DAY"]);
				}
				else {
					if (Convert.ToString(dr["MONTH"]) != "합계")
						xAxis.Label[col] = Convert.ToString(dr["MONTH"]);
				}
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);

			foreach (DataRow dr in dt.Rows) {
				if (m_Condi.StatId == YSRComClass.enSubject.IcPerMonthManual | m_Condi.StatId == YSRComClass.enSubject.IcEachPerDayManual) {
					if (Convert.ToString(dr["DAY"]) != "합계") {
						m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTJINRYOBI"]);
						m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["BONGY"]);
						m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["BONNGY"]);
						lv_Count++;
					}
				}
				else {
					if (Convert.ToString(dr["MONTH"]) != "합계") {
						m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTJINRYOBI"]);
						m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["BONGY"]);
						m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["BONNGY"]);
						lv_Count++;
					}
				}
			}
			m_Chart.Series[0].Legend = "급여총액";
			m_Chart.Series[1].Legend = "본인부담금";
			m_Chart.Series[2].Legend = "비급여";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots nine amount columns as nine series per DAY, skipping "합계" rows for values. As in
		/// Stat19vOne, labels keep row indexes while values are packed.
		/// </summary>
		private static void Stat27vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["DAY"]) != "합계")
					xAxis.Label[col] = Convert.ToString(dr["DAY"]);
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["DAY"]) != "합계") {
					m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["BC"]);
					m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["KOOKMIN"]);
					m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["LG"]);
					m_Chart.Value[3, lv_Count] = Convert.ToInt32(dr["SAMSUNG"]);
					m_Chart.Value[4, lv_Count] = Convert.ToInt32(dr["AMEX"]);
					m_Chart.Value[5, lv_Count] = Convert.ToInt32(dr["SHINHAN"]);
					m_Chart.Value[6, lv_Count] = Convert.ToInt32(dr["KEB"]);
					m_Chart.Value[7, lv_Count] = Convert.ToInt32(dr["DONGYANG"]);
					m_Chart.Value[8, lv_Count] = Convert.ToInt32(dr["ETC"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "BC";
			m_Chart.Series[1].Legend = "국민";
			m_Chart.Series[2].Legend = "LG";
			m_Chart.Series[3].Legend = "삼성";
			m_Chart.Series[4].Legend = "아멕스";
			m_Chart.Series[5].Legend = "신한";
			m_Chart.Series[6].Legend = "외환";
			m_Chart.Series[7].Legend = "동양";
			m_Chart.Series[8].Legend = "기타";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots ISSUECNT and CASHAMT per DAY. Labels are cut to ten characters, and "합계" rows are
		/// excluded from both loops.
		/// </summary>
		private static void Stat28vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["DAY"]) != "합계") {
					// Only non-"합계" DAY values are cut, so the "합계" marker itself never reaches
					// Substring. Any other DAY value shorter than ten characters throws.
					xAxis.Label[col] = Convert.ToString(dr["DAY"]).Substring(0, 10);
					col++;
				}
			}
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				// The continue drops "합계" rows at any position, so values are packed in the same
				// order as the packed labels.
				if (Convert.ToString(dr["DAY"]) == "합계") continue;
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["ISSUECNT"]);
				m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["CASHAMT"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "발행건수";
			m_Chart.Series[1].Legend = "발행금액";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Draws three amounts as bars, labelled by U_NAME. Labels skip "합계" rows by value, while
		/// values skip the last row by position.
		/// </summary>
		private static void Stat32vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Bar;
			foreach (DataRow dr in dt.Rows) {
				if (Convert.ToString(dr["U_NAME"]) != "합계") {
					xAxis.Label[col] = Convert.ToString(dr["U_NAME"]);
					col++;
				}
			}
			m_Chart.OpenData(COD.Values, 1, col - 1);

			foreach (DataRow dr in dt.Rows) {
				// Writes the first Rows.Count - 1 rows, as in Stat1vOne. This matches the labels
				// only when the single "합계" row is last.
				if (lv_Count + 1 != dt.Rows.Count) {
					m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["TOTJINRYOBI"]);
					m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["CHUNGGU"]);
					m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["BONNGY"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "총진료비";
			m_Chart.Series[1].Legend = "청구액";
			m_Chart.Series[2].Legend = "비급여";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Uses only rows 1 to 4 of the table and shifts them to points 0 to 3. Row 0 and any row
		/// past index 4 are ignored.
		/// </summary>
		private static void Stat33vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Bar;
			foreach (DataRow dr in dt.Rows) {
				// col is the row index here. Row 1's GUBUN becomes label 0, and row 4's becomes
				// label 3.
				if (col == 1 | col == 2 | col == 3 | col == 4) {
					xAxis.Label[col - 1] = Convert.ToString(dr["GUBUN"]);
				}
				col++;
			}
			// Four points are fixed regardless of the row count. A table with fewer than five rows
			// leaves the remaining points unwritten.
			m_Chart.OpenData(COD.Values, 1, 4);

			foreach (DataRow dr in dt.Rows) {
				// This applies the same row 1 to 4 window as the labels. For example, row 3 fills
				// point 2 across all five series.
				if (lv_Count == 1 | lv_Count == 2 | lv_Count == 3 | lv_Count == 4) {
					m_Chart.Value[0, lv_Count - 1] = Convert.ToInt32(dr["AREA"]);
					m_Chart.Value[1, lv_Count - 1] = Convert.ToInt32(dr["PUBLIC"]);
					m_Chart.Value[2, lv_Count - 1] = Convert.ToInt32(dr["AP"]);
					m_Chart.Value[3, lv_Count - 1] = Convert.ToInt32(dr["BOHO"]);
					m_Chart.Value[4, lv_Count - 1] = Convert.ToInt32(dr["SUM"]);
				}
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "직장조합";
			m_Chart.Series[1].Legend = "국민공단";
			m_Chart.Series[2].Legend = "직장+국민";
			m_Chart.Series[3].Legend = "의료급여";
			m_Chart.Series[4].Legend = "총계";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots JINRYOBI, BONIN and CHUNGGU per MONTH for every row, with the point argument equal
		/// to the row count.
		/// </summary>
		private static void Stat34vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["MONTH"]);
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["JINRYOBI"]);
				m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["BONIN"]);
				m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["CHUNGGU"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "총진료비";
			m_Chart.Series[1].Legend = "본인부담금";
			m_Chart.Series[2].Legend = "청구액";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots CNT as a double per GUBUN. Every row gets a label, but values skip the last row.
		/// </summary>
		private static void Stat42vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["GUBUN"]);
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				// lv_Count stops at Rows.Count - 1, so the last row's label has no written value.
				// With 5 rows, values fill points 0 to 3.
				if (lv_Count + 1 != dt.Rows.Count) {
					m_Chart.Value[0, lv_Count] = Convert.ToDouble(dr["CNT"]);
					lv_Count++;
				}
			}
			m_Chart.Series[0].Legend = "품목별판매현황";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}

		/// <summary>
		/// Plots MALE, FEMALE and MFSUM per NAME for every row, with the point argument equal to
		/// the row count.
		/// </summary>
		private static void Stat44vOne() {
			int lv_Count = 0;
			int col = 0;

			Axis xAxis = m_Chart.AxisX;
			DataTable dt = m_DataTable;

			m_Chart.Gallery = Gallery.Curve;
			foreach (DataRow dr in dt.Rows) {
				xAxis.Label[col] = Convert.ToString(dr["NAME"]);
				col++;
			}
			m_Chart.OpenData(COD.Values, 1, col);

			foreach (DataRow dr in dt.Rows) {
				m_Chart.Value[0, lv_Count] = Convert.ToInt32(dr["MALE"]);
				m_Chart.Value[1, lv_Count] = Convert.ToInt32(dr["FEMALE"]);
				m_Chart.Value[2, lv_Count] = Convert.ToInt32(dr["MFSUM"]);
				lv_Count++;
			}
			m_Chart.Series[0].Legend = "남";
			m_Chart.Series[1].Legend = "여";
			m_Chart.Series[2].Legend = "합계";
			m_Chart.SerLegBox = true;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Alignment = ToolAlignment.Near;
			((LegendBoxBase)m_Chart.SerLegBoxObj).Docked = Docked.Bottom | Docked.Left | Docked.Right;
			m_Chart.CloseData(COD.Values);
		}
	}
}
