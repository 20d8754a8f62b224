/*
 * Sums payment amounts per card type and day for a date range, or lists the matching payment rows,
 * and shows the result in a C1FlexGrid. The constructors store the search condition, the grid, an
 * optional day or totals selection and an extra filter. InitDataValue then builds the shared SQL
 * fragments (date range, department, clinic, day) and the INI path once. ExecuteLoad or
 * ExecuteLoadSub calls LoadData, which joins one SQL block per calendar year with UNION ALL.
 * Without a day selection, CombineQuery and SetDataRow fold the raw rows into one row per day plus
 * a totals row; otherwise rows are filled as they come. The grid columns then get number formats,
 * permission-based visibility and widths read from the INI file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// The date range, years, department, clinic and day fragments are computed once in the
    /// constructor. OutIn, UserId and StatId are read from m_Condi again every time LoadData and
    /// the Execute methods run.
    /// </summary>
    public class IncomeCreditCardManager
   {
      #region Declarations

      /// <summary>
      /// Full path of the INI file. InitDataValue sets it, the list's constructor receives it, and
      /// both Execute methods read column widths from it.
      /// </summary>
      string m_IniFile = string.Empty;

      /// <summary>
      /// Owns the DataTable the grid shows. Both load paths write into that table, and CombineQuery
      /// reads and updates its rows through GetItem.
      /// </summary>
      private IncomeCreditCardInfoList m_IncomeCreditCardInfoList;

      /// <summary>
      /// DataSet named by m_DataSetName. The grid binds to it and uses DataMember to pick the
      /// list's table.
      /// </summary>
      private DataSet m_DataSet;

      /// <summary>
      /// Day-detail condition. Empty keeps LoadData on the per-day summary path. Any other value
      /// selects the row-detail path, including the single space that replaces the totals label.
      /// </summary>
      private string m_SubQuery = string.Empty;

      /// <summary>
      /// Extra SQL spliced verbatim into the outpatient and inpatient blocks, just before their
      /// GROUP BY or end. Neighbouring fragments are joined without separators, so it must be empty
      /// or whole AND conditions ending in a space.
      /// </summary>
      private string m_Filter = string.Empty;

      /// <summary>
      /// Name given to the DataSet when InitDataValue creates it.
      /// </summary>
      private static string m_DataSetName = "CreditCardInfoSet";

      /// <summary>
      /// Grid that ExecuteLoad and ExecuteLoadSub bind and style. Grid column i is styled from
      /// DataTable column i, so the two are used as aligned by index.
      /// </summary>
      private C1FlexGrid m_Grid;

      /// <summary>
      /// Search condition. It supplies the dates, department, clinic choice, user, OutIn choice and
      /// StatId.
      /// </summary>
      private YSRStatSearchCondi m_Condi;

      /// <summary>
      /// First calendar year of the range. Table names carry the year, so LoadData emits one block
      /// for each year from this value to aEndYear, inclusive.
      /// </summary>
      private int aStartYear;
      
      /// <summary>
      /// Last calendar year of the range, taken from EndDate.
      /// </summary>
      private int aEndYear;

      /// <summary>
      /// List count right after SetDataRow appended the totals row. CombineQuery reaches that row
      /// with aDayCnt - 1, so SetDataRow must run before the accumulation loop.
      /// </summary>
      private int aDayCnt = 0;

      /// <summary>
      /// Clinic condition chosen in InitDataValue. It is written against alias JS and rewritten to
      /// alias A for the inpatient blocks.
      /// </summary>
      private string aSubCondi;

      /// <summary>
      /// Inclusive date-range condition written on JS.JSDATE. Each block swaps in its own date
      /// column by text replacement.
      /// </summary>
      private string aDuration;

      /// <summary>
      /// Department condition, or empty for all departments. It is written against JS and
      /// retargeted to A or P by Replace.
      /// </summary>
      private string aUDept;
      #endregion

      /// <summary>
      /// 기본 생성자 
      /// </summary>
      /// <param name="aCondi">
      /// 상태조건 클래스
      /// </param>
      /// <param name="aGrid">
      /// 출력할 C1FlexGrid Control
      /// </param>
      public IncomeCreditCardManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
      {
         // Summary-mode overload: m_SubQuery is empty, so LoadData builds per-day totals.
         // InitDataValue is called last because it reads m_Condi and m_SubQuery.
         m_Condi = aCondi;
         m_Grid = aGrid;

         m_Filter = aFilter;
         m_SubQuery = string.Empty;
         this.InitDataValue();
      }

      /// <summary>
      /// 생성자(세부 쿼리 조건을 추가한다.)
      /// </summary>
      /// <param name="aCondi">
      /// 상태조건 클래스
      /// </param>
      /// <param name="aGrid">
      /// 출력할 C1FlexGrid Control
      /// </param>
      /// <param name="aSubQuery">
      /// 추가할 세부 쿼리 조건을 설정한다.
      /// </param>
      public IncomeCreditCardManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
      {
         // Detail overload. aSubQuery is either the totals label or a text whose first ten
         // characters are a JSDATE value. InitDataValue turns it into a SQL condition, so it is
         // assigned before that call.
         m_Condi = aCondi;
         m_Grid = aGrid;
         m_SubQuery = aSubQuery;
         m_Filter = aFilter;
         this.InitDataValue();
      }

      /// <summary>
      /// Lets ExecuteLoad and callers reach the list's DataTable and its column descriptors.
      /// </summary>
      public IncomeCreditCardInfoList IncomeCreditCardInfoList
      {
         get
         {
            return this.m_IncomeCreditCardInfoList;
         }
      }

      /// <summary>
      /// The DataSet the grid is bound to. It is created once and cleared on every load.
      /// </summary>
      public DataSet DataSet
      {
         get
         {
            return this.m_DataSet;
         }
      }

      #region Init Method

      /// <summary>
      /// 자주 사용하는 데이터들의 값을 초기화 한다.
      /// </summary>
      private void InitDataValue()
      {
         // Finds the last backslash in the startup folder path. A startIndex equal to the length
         // searches the whole string.
         int aPathPoint = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
         // Keeps the text up to and including that backslash, which is the parent of the startup
         // folder. For C:\App\bin, aPathPoint is 6, Remove(7, 3) drops bin, and C:\App\ remains.
         m_IniFile = Application.StartupPath.Remove(aPathPoint + 1, Application.StartupPath.Length - aPathPoint - 1);
         // In that example the file resolves to C:\App\windows\FStat_C.ini.
         m_IniFile += "windows\\FStat_C.ini";

         // Each instance gets a fresh DataSet. LoadData clears it before every fill.
         this.m_DataSet = new DataSet(m_DataSetName);

         // Created after the DataSet and INI path exist, because the list receives both along with
         // the condition.
         this.m_IncomeCreditCardInfoList = new IncomeCreditCardInfoList(this.m_DataSet, m_Condi, m_IniFile);

         // Convert.ToDateTime throws when StartDate or EndDate is not parsable date text, so
         // construction fails on such input.
         aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;

         aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

         // Both bounds are inclusive and quoted by UBString.QuotedStr. The condition is written
         // for the outpatient JS.JSDATE column and later replaced with T.PAYDATE, M.INDATE, INDATE
         // or B.PAYDATE, depending on the block.
         aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
         aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

         // enUDept.All adds no department condition. Any other value compares UDEPT with its enum
         // integer minus one; for example, an enum integer of 2 compares UDEPT with 1.
         if (m_Condi.UDept != enUDept.All)
         {
            aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
         }
         else
         {
            aUDept = string.Empty;
         }

         // Picks the clinic restriction from m_Condi.Cli. Any value other than the three handled
         // here leaves it empty.
         if (m_Condi.Cli == enCli.진료과별)
         {
            // For 진료과별, JINRYOSIL must be a PCID whose YOYANGNUM equals that of the USERINFO row
            // matching both the current user and SubValue as SUBJECT. That inner lookup must yield
            // one row for the equality to work.
            aSubCondi = "AND JS.JINRYOSIL IN ( ";
            aSubCondi += "SELECT ";
            aSubCondi += "PCID ";
            aSubCondi += "FROM ";
            aSubCondi += "PCINFO ";
            aSubCondi += "WHERE ";
            aSubCondi += "YOYANGNUM = ( ";
            aSubCondi += "SELECT ";
            aSubCondi += "YOYANGNUM ";
            aSubCondi += "FROM ";
            aSubCondi += "USERINFO ";
            aSubCondi += "WHERE ";
            aSubCondi += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
            aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            aSubCondi += ") ";
            aSubCondi += ") ";
         }
         else if (m_Condi.Cli == enCli.진료실별)
         {
            // 진료실별 compares JINRYOSIL directly with the quoted SubValue.
            aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
         }
         else if (m_Condi.Cli == enCli.담당의별)
         {
            // 담당의별 compares DOCTORUID directly with the quoted SubValue.
            aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
         }
         else
         {
            aSubCondi = string.Empty;
         }

         // An empty m_SubQuery stays empty and keeps LoadData in summary mode.
         if (m_SubQuery != string.Empty)
         {
            if (m_SubQuery == "합계")
            {
               // The totals label becomes a single space. It is no longer empty, so LoadData still
               // takes the detail path, but appending it adds no day condition, so every row in
               // the whole range is listed.
               m_SubQuery = " ";      //세부 쿼리가 합계일경우 세부 쿼리를 사용하지 않음
            }
            else
            {
               // Any other value becomes an exact JSDATE match on its first ten characters. A
               // value shorter than ten characters makes Substring throw.
               m_SubQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + " ";
            }
         }
      }

      #endregion

      /// <summary>
      /// 입력한 자료에 의해 Query를 만들어 실행하여 입력 Grid에 화면 Display 후
      /// 해당 Dataset에 대한 DataTable를 Return한다.
      /// </summary>
      /// <returns>
      /// 입력된 통계N에 대한 Dataset의 데이터 Table를 Return한다.
      /// </returns>
      public DataTable ExecuteLoad()
      {

         // Both tables start empty, so the width step and the return have a table even when
         // LoadData returns false.
         DataTable aQueryTable = new DataTable();
         DataTable aAuthTable = new DataTable();

         if (this.LoadData() == true)
         {
            // Binding the DataSet plus DataMember shows the list's table, which LoadData has
            // already filled.
            m_Grid.DataSource = this.DataSet;
            m_Grid.DataMember = this.IncomeCreditCardInfoList.DataTable.TableName;
            aQueryTable = this.IncomeCreditCardInfoList.DataTable;
            // Permission rows for this condition. Only their AUTH and COL fields are read below.
            aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

            if (aQueryTable.Columns.Count > 0)
            {
               // Styles grid column i from DataTable column i. The same index is used for format,
               // caption, visibility and width.
               for (int i = 0; i < aQueryTable.Columns.Count; i++)
               {
                  DataColumn aColumn = aQueryTable.Columns[i];

                  //숫자컬럼에 대한 설정한다.
                  if (aColumn.ColumnName == IncomeCreditCardInfoList.BC.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.KOOKMIN.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.LG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.SAMSUNG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.AMEX.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.SHINHAN.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.KEB.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DONGYANG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.HYUNDAI.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.LOTTE.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.ETC.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DAYSUM.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DAY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.TBONGY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.TBONNGY.ColumnName
                     )
                  {
                     // Summary amount columns are right-aligned and shown with thousands
                     // separators, so 1234567 displays as 1,234,567.
                     m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                     m_Grid.Cols[i].Format = "#,##0";
                  }

                  //[1/2]권한관련 Column Visible 설정
                  m_Grid.Cols[i].AllowEditing = false;
                  // Every column becomes read-only, takes the DataTable caption set by
                  // SetColsCaption, and starts hidden. Only columns in the next list can become
                  // visible, so any other column stays hidden whatever the permissions say.
                  m_Grid.Cols[i].Caption = aColumn.Caption;
                  m_Grid.Cols[i].Visible = false;

                  //권한 대상 컬럼에 대해 설정한다.
                  if (aColumn.ColumnName == IncomeCreditCardInfoList.BC.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.KOOKMIN.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.LG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.SAMSUNG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.AMEX.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.SHINHAN.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.KEB.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DONGYANG.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.HYUNDAI.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.LOTTE.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.ETC.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DAYSUM.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.DAY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.TBONGY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.TBONNGY.ColumnName
                     )
                  {
                     // A listed column becomes visible only when some permission row has AUTH text
                     // 1 and COL equal to the column name. With no such row, or an empty
                     // permission table, it stays hidden.
                     for (int j = 0; j < aAuthTable.Rows.Count; j++)
                     {
                        DataRow aRow = aAuthTable.Rows[j];

                        //컬럼 권한 Check
                        if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aColumn.ColumnName)
                        {
                           m_Grid.Cols[i].Visible = true;
                           // One match is enough, so the remaining permission rows are skipped.
                           break;
                        }
                     }
                  }
               }
            }
         }

         //[2/2]Column별 Width 설정
         string aValue = string.Empty;

         // Width for the current column, parsed from the next space-separated token.
         int aCount = 0;

         StringBuilder aBuffer = new StringBuilder(512);

         // Reads key StatId + _WIDTH from section TwoGrid into a buffer of at most 512 characters.
         // A missing key yields the NoData default, which is tested next.
         CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", aBuffer, 512, m_IniFile);

         aValue = aBuffer.ToString();

         // Widths are applied only when the key exists and is not blank; otherwise the grid keeps
         // its current widths.
         if (aValue != "NoData" && aValue.Trim() != "")
         {
            // Consumes one token per column. With value 80 120 60 and five columns, the widths
            // become 80, 120, 60, 60 and 60.
            for (int i = 0; i < aQueryTable.Columns.Count; i++)
            {
               int aPoint = aValue.IndexOf(" ");

               if (aPoint != -1)
               {
                  // Convert.ToInt32 throws on a token that is not an integer, so a malformed INI
                  // value aborts the method.
                  aCount = Convert.ToInt32(aValue.Substring(0, aPoint));

                  // Remove drops the consumed number and Trim removes the spaces before the next
                  // one, so doubled spaces between numbers are tolerated.
                  aValue = aValue.Remove(0, aPoint).Trim();
               }
               else
               {
                  // Last token. aValue is no longer shortened, so this number is reused for every
                  // remaining column.
                  aCount = Convert.ToInt32(aValue);
               }

               m_Grid.Cols[i].Width = aCount;
            }
         }
         // DAY is also in the numeric list above. Styling it after the loop replaces its right
         // alignment with centring and gives it a highlighted background.
         m_Grid.Cols[IncomeCreditCardInfoList.DAY.ColumnName].Style.BackColor = Color.LemonChiffon;
         m_Grid.Cols[IncomeCreditCardInfoList.DAY.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
         // Returns the list's filled table on success, or the empty table created at the start.
         return aQueryTable;
      }


      /// <summary>
      /// 입력한 자료에 의해 Query를 만들어 실행하여 입력 Grid에 화면 Display 후
      /// 해당 Dataset에 대한 DataTable를 Return한다.
      /// </summary>
      /// <returns>
      /// 입력된 통계N에 대한 Dataset의 데이터 Table를 Return한다.
      /// </returns>
      public DataTable ExecuteLoadSub()
      {

         // Detail counterpart of ExecuteLoad, for the per-row result that LoadData fills directly
         // into the list's table.
         DataTable aQueryTable = new DataTable();
         DataTable aAuthTable = new DataTable();

         // Unlike ExecuteLoad, this method reads widths only inside this success branch.
         if (this.LoadData() == true)
         {
            m_Grid.DataSource = this.DataSet;
            m_Grid.DataMember = this.IncomeCreditCardInfoList.DataTable.TableName;
            aQueryTable = this.IncomeCreditCardInfoList.DataTable;
            aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

            if (aQueryTable.Columns.Count > 0)
            {
               for (int i = 0; i < aQueryTable.Columns.Count; i++)
               {
                  DataColumn aColumn = aQueryTable.Columns[i];

                  //숫자컬럼에 대한 설정한다.
                  if (aColumn.ColumnName == IncomeCreditCardInfoList.CARDSNP.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.BONGY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.BONNGY.ColumnName
                     )
                  {
                     // In the detail layout only CARDSNP, BONGY and BONNGY get the number format.
                     m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                     m_Grid.Cols[i].Format = "#,##0";
                  }

                  //[1/2]권한관련 Column Visible 설정
                  m_Grid.Cols[i].AllowEditing = false;
                  m_Grid.Cols[i].Caption = aColumn.Caption;
                  // Same default as ExecuteLoad: read-only, caption copied, hidden until a
                  // permission row allows it.
                  m_Grid.Cols[i].Visible = false;

                  //권한 대상 컬럼에 대해 설정한다.
                  if (
                     aColumn.ColumnName == IncomeCreditCardInfoList.CNO.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.PATIENT.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.CARDAPPDAY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.CARDTYPE.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.CARDSNP.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.APPRNO.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.BONGY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.BONNGY.ColumnName ||
                     aColumn.ColumnName == IncomeCreditCardInfoList.FATHER.ColumnName
                     )
                  {

                     // Same permission rule as ExecuteLoad, applied to the detail columns listed
                     // above. Columns outside the list stay hidden.
                     for (int j = 0; j < aAuthTable.Rows.Count; j++)
                     {
                        DataRow aRow = aAuthTable.Rows[j];

                        //컬럼 권한 Check
                        if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aColumn.ColumnName)
                        {
                           m_Grid.Cols[i].Visible = true;
                           break;
                        }
                     }
                  }
               }
            }

            //[2/2]Column별 Width 설정
            string aValue = string.Empty;

            int aCount = 0;

            StringBuilder aBuffer = new StringBuilder(512);

            // Same INI key and token walk as ExecuteLoad, so both layouts share one width list per
            // StatId.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", aBuffer, 512, m_IniFile);

            aValue = aBuffer.ToString();

            if (aValue != "NoData" && aValue.Trim() != "")
            {
               for (int i = 0; i < aQueryTable.Columns.Count; i++)
               {
                  int aPoint = aValue.IndexOf(" ");

                  if (aPoint != -1)
                  {
                     aCount = Convert.ToInt32(aValue.Substring(0, aPoint));

                     aValue = aValue.Remove(0, aPoint).Trim();
                  }
                  else
                  {
                     aCount = Convert.ToInt32(aValue);
                  }

                  m_Grid.Cols[i].Width = aCount;
               }
            }
         }
         // No DAY styling is applied here.
         return aQueryTable;
      }


      #region Private Method
      /// <summary>
      /// Cnd에 의한 Query 만들어 DB에 입력된 정보를 가져온다.
      /// </summary>
      /// <returns>
      /// Query에 의해 Select된 정보가 없는 경우 false를 Return\n
      /// Query에 의해 Select된 Record가 있는 경우 true를 Return한다.
      /// </returns>
      private bool LoadData()
      {
         // Starts as null. The first += treats null as empty, so the text begins with the first
         // SELECT.
         string aQuery = null;

         if (m_DataSet != null)
         {
            // One block per calendar year, because the year is part of the table names: JSO,
            // TSUNABO, CARDSUNABO, TSUNABI, CARDSUNABI and CARDAPP each carry the year. A range
            // crossing one year end runs this loop twice, and one UNION ALL joins the two blocks.
            for (int i = aStartYear; i <= aEndYear; i++)
            {

               // OutIn picks the sources. All unions the outpatient JSO block with the inpatient
               // ADM block, In uses only the ADM block, and any other value uses only the JSO
               // block.
               if (m_Condi.OutIn == enOutIn.All)
               {
                  //외래, 입퇴원을 합친 카드 통계용 Query

                  if (m_SubQuery != string.Empty)
                  {
                     #region 세부 쿼리가 존재한다면.

                     // Detail select: one row per patient, day, card type, approval number and
                     // amount. Its nine columns come in a fixed order that every later block of
                     // the union repeats, because the result takes its column names from the first
                     // block.
                     aQuery += "SELECT ";
                     aQuery += "JS.CNO, ";
                     aQuery += "P.PATIENT, ";
                     aQuery += "P.FATHER, ";
                     aQuery += "JS.JSDATE AS CARDAPPDAY, ";

                     // On PostgreSQL, bc.value2 is wrapped in min(), so it is aggregated rather
                     // than listed in GROUP BY. Other databases use the CASE form, which falls
                     // back to the raw card code when no display name exists.
                     if (YSRConnect.UsingPostgreSql)
                     {
                        aQuery += "coalesce(min(bc.value2), s.cardtype) as cardtype, ";
                     }
                     else
                     {
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN S.CARDTYPE ";
                        aQuery += "ELSE BC.VALUE2 END) AS CARDTYPE, ";
                     }

                     aQuery += "S.CARDSNP, ";
                     aQuery += "S.APPRNO, ";
                     aQuery += "S.BONGY, ";
                     aQuery += "S.BONNGY ";
                     aQuery += "FROM ";
                     // Outpatient table for the loop year, named JSO followed by the year value.
                     aQuery += "JSO" + i.ToString() + " JS ";
                     // Derived table S holds one row per receipt WNO, card type and approval
                     // number, with card amounts summed. Its LEFT JOIN keeps receipts that have no
                     // card rows, leaving CARDTYPE and CARDSNP NULL for them.
                     aQuery += "INNER JOIN ( ";
                     aQuery += "SELECT ";
                     aQuery += "T.WNO, ";
                     aQuery += "C.CARDTYPE, ";
                     aQuery += "C.APPRNO, ";
                     aQuery += "SUM(C.CARDSNP) AS CARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "TSUNABO" + i + " T ";
                     aQuery += "LEFT OUTER JOIN CARDSUNABO" + i + " C ";
                     aQuery += "ON T.WNO = C.WNO ";
                     aQuery += "GROUP BY T.WNO, C.CARDTYPE, C.APPRNO, T.BONGY, T.BONNGY ";
                     aQuery += ") S ";
                     aQuery += "ON JS.WNO = S.WNO ";
                     // These join conditions drop receipts whose summed card amount is 0 or whose
                     // card type is blank. NULL values also fail both comparisons, so receipts
                     // without card rows drop out as well.
                     aQuery += "AND S.CARDSNP <> 0 ";
                     aQuery += "AND S.CARDTYPE <> '' ";
                     aQuery += "INNER JOIN PATIENT P ";
                     aQuery += "ON JS.CNO = P.CNO ";
                     // BASECODEUSER may supply a display name, VALUE2, for the card code. Without
                     // a match, the raw code is kept.
                     aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                     aQuery += "ON BC.CODE = S.CARDTYPE ";
                     aQuery += "WHERE ";
                     // Restricts rows to doctors whose USERINFO YOYANGNUM equals the current
                     // user's YOYANGNUM.
                     aQuery += "JS.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     // The shared fragments follow in a fixed order. Each starts with AND and ends
                     // with a space, so they chain directly after the doctor condition.
                     aQuery += aDuration;

                     aQuery += aSubCondi;

                     aQuery += aUDept;

                     // Exact-day condition, or the single space for the totals label.
                     aQuery += m_SubQuery;

                     aQuery += m_Filter;
                     // GROUP BY uses the CARDAPPDAY and CARDTYPE aliases together with S.CARDSNP,
                     // so identical detail rows collapse into one.
                     aQuery += "GROUP BY JS.CNO, P.PATIENT, P.FATHER, CARDAPPDAY, CARDTYPE, S.APPRNO, S.BONGY, S.BONNGY, S.CARDSNP ";

                     // Inpatient half of the All detail result: ADM admissions joined to the year
                     // tables by ADMNO, with card rows matched on the same PAYDATE.
                     aQuery += "UNION ALL ";
                     aQuery += "SELECT ";
                     aQuery += "A.CNO, ";
                     aQuery += "P.PATIENT, ";
                     aQuery += "P.FATHER, ";
                     aQuery += "T.PAYDATE AS CARDAPPDAY, ";
                     aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN C.CARDTYPE ";
                     aQuery += "ELSE BC.VALUE2 END) AS CARDTYPE, ";
                     aQuery += "C.CARDSNP, ";
                     aQuery += "C.APPRNO, ";
                     aQuery += "T.BONGY AS BONGY, ";
                     aQuery += "T.BONNGY AS BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "ADM A ";
                     aQuery += "INNER JOIN TSUNABI" + i + " T ";
                     aQuery += "ON A.ADMNO = T.ADMNO ";
                     aQuery += "INNER JOIN CARDSUNABI" + i + " C ";
                     aQuery += "ON A.ADMNO = C.ADMNO ";
                     aQuery += "AND T.PAYDATE = C.PAYDATE ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "INNER JOIN PATIENT P ";
                     aQuery += "ON A.CNO = P.CNO ";
                     aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                     aQuery += "ON BC.CODE = C.CARDTYPE ";
                     aQuery += "WHERE ";
                     aQuery += "A.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     // Fragments are retargeted by plain text replacement. The date column becomes
                     // T.PAYDATE, and every JS in the clinic and department fragments becomes A,
                     // so AND JS.UDEPT = 1 turns into AND A.UDEPT = 1.
                     aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += aSubCondi.Replace("JS", "A");

                     aQuery += aUDept.Replace("JS", "A");

                     // The day condition is retargeted the same way, so a day selection applies to
                     // PAYDATE.
                     aQuery += m_SubQuery.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += m_Filter;

                     #endregion
                  }
                  else
                  {
                     #region 세부 쿼리가 없다면.

                     // Summary select with six columns: DAY, JSDATE, CARDTYPE, SUMCARDSNP, BONGY,
                     // BONNGY. CombineQuery reads five of them by name, so every later block must
                     // keep this order even where its own column names differ.
                     aQuery += "SELECT ";
                     aQuery += "DAY(JS.JSDATE) AS DAY, ";
                     aQuery += "JS.JSDATE, ";
                     aQuery += "C.CARDTYPE, ";
                     // coalesce turns a SUM over no non-null amounts into 0. CombineQuery
                     // therefore gets a number in SUMCARDSNP for these blocks.
                     aQuery += "coalesce(SUM(C.CARDSNP), 0) AS SUMCARDSNP, ";
                     aQuery += "C.BONGY, ";
                     aQuery += "C.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "JSO" + i + " JS ";
                     // Derived table C holds card amounts summed per receipt and card type. The
                     // same card and doctor restrictions as the detail path follow.
                     aQuery += "INNER JOIN ( ";
                     aQuery += "SELECT ";
                     aQuery += "T.WNO, ";
                     aQuery += "CB.CARDTYPE, ";
                     aQuery += "SUM(CB.CARDSNP) AS CARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "TSUNABO" + i + " T ";
                     aQuery += "LEFT OUTER JOIN CARDSUNABO" + i + " CB ";
                     aQuery += "ON T.WNO = CB.WNO ";
                     aQuery += "GROUP BY T.WNO, CB.CARDTYPE, T.BONGY, T.BONNGY ";
                     aQuery += ") C ";
                     aQuery += "ON JS.WNO = C.WNO ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "WHERE ";
                     aQuery += "JS.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration;

                     aQuery += aSubCondi;

                     aQuery += aUDept;

                     aQuery += m_Filter;
                     // Grouping by C.WNO yields one row per receipt, day and card type.
                     // CombineQuery adds these rows together again into the matching day row.
                     aQuery += "GROUP BY JS.JSDATE, C.CARDTYPE, C.WNO, C.BONGY, C.BONNGY ";

                     // Inpatient half of the All summary: CARDSUNABI amounts matched to TSUNABI by
                     // admission and payment date.
                     aQuery += "UNION ALL ";
                     aQuery += "SELECT ";
                     aQuery += "DAY(T.PAYDATE) AS DAY, ";
                     // PAYDATE is aliased JSDATE to line up with the outpatient block's column.
                     aQuery += "T.PAYDATE AS JSDATE, ";
                     aQuery += "C.CARDTYPE, ";
                     aQuery += "coalesce(SUM(C.CARDSNP), 0) AS SUMCARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "ADM A ";
                     aQuery += "INNER JOIN TSUNABI" + i + " T ";
                     aQuery += "ON A.ADMNO = T.ADMNO ";
                     aQuery += "INNER JOIN CARDSUNABI" + i + " C ";
                     aQuery += "ON A.ADMNO = C.ADMNO ";
                     aQuery += "AND T.PAYDATE = C.PAYDATE ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "WHERE ";
                     aQuery += "A.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += aSubCondi.Replace("JS", "A");

                     aQuery += aUDept.Replace("JS", "A");

                     aQuery += m_Filter;
                     // One row per payment day, card type, BONGY and BONNGY.
                     aQuery += "GROUP BY T.PAYDATE, C.CARDTYPE, T.BONGY, T.BONNGY ";
                     #endregion
                  }
               }

               else if (m_Condi.OutIn == enOutIn.In)
               {
                  //입퇴원 카드인 Query

                  if (m_SubQuery != string.Empty)
                  {
                     #region 세부 쿼리가 존재한다면.

                     // In-mode detail is inpatient only, so this SELECT opens the union and fixes
                     // the result column names.
                     aQuery += "SELECT ";
                     aQuery += "A.CNO, ";
                     aQuery += "P.PATIENT, ";
                     aQuery += "P.FATHER, ";
                     aQuery += "T.PAYDATE AS CARDAPPDAY, ";
                     aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN C.CARDTYPE ";
                     aQuery += "ELSE BC.VALUE2 END) AS CARDTYPE, ";
                     aQuery += "C.CARDSNP, ";
                     aQuery += "C.APPRNO, ";
                     aQuery += "T.BONGY AS BONGY, ";
                     aQuery += "T.BONNGY AS BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "ADM A ";
                     aQuery += "INNER JOIN TSUNABI" + i + " T ";
                     aQuery += "ON A.ADMNO = T.ADMNO ";
                     aQuery += "INNER JOIN CARDSUNABI" + i + " C ";
                     aQuery += "ON A.ADMNO = C.ADMNO ";
                     aQuery += "AND T.PAYDATE = C.PAYDATE ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "INNER JOIN PATIENT P ";
                     aQuery += "ON A.CNO = P.CNO ";
                     aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                     aQuery += "ON BC.CODE = C.CARDTYPE ";
                     aQuery += "WHERE ";
                     aQuery += "A.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += aSubCondi.Replace("JS", "A");

                     aQuery += aUDept.Replace("JS", "A");

                     aQuery += m_SubQuery.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += m_Filter;

                     #endregion
                  }
                  else
                  {
                     #region 세부 쿼리가 없다면.

                     // In-mode summary is inpatient only. PAYDATE is aliased JSDATE because
                     // CombineQuery and SetDataRow read that name.
                     aQuery += "SELECT ";
                     aQuery += "DAY(T.PAYDATE) AS DAY, ";
                     aQuery += "T.PAYDATE AS JSDATE, ";
                     aQuery += "C.CARDTYPE, ";
                     aQuery += "coalesce(SUM(C.CARDSNP), 0) AS SUMCARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "ADM A ";
                     aQuery += "INNER JOIN TSUNABI" + i + " T ";
                     aQuery += "ON (A.ADMNO = T.ADMNO) ";
                     aQuery += "INNER JOIN CARDSUNABI" + i + " C ";
                     aQuery += "ON (A.ADMNO = C.ADMNO) ";
                     aQuery += "AND T.PAYDATE = C.PAYDATE ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "WHERE ";
                     aQuery += "A.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                     aQuery += aSubCondi.Replace("JS", "A");

                     aQuery += aUDept.Replace("JS", "A");

                     aQuery += m_Filter;
                     aQuery += "GROUP BY T.PAYDATE, C.CARDTYPE, T.BONGY, T.BONNGY  ";
                     #endregion
                  }
               }
               else
               {
                  //외래 카드인 Query

                  if (m_SubQuery != string.Empty)
                  {
                     #region 세부 쿼리가 존재한다면.

                     aQuery += "SELECT ";
                     aQuery += "JS.CNO, ";
                     aQuery += "P.PATIENT, ";
                     aQuery += "P.FATHER, ";
                     aQuery += "JS.JSDATE AS CARDAPPDAY, ";

                     // Outpatient-only detail uses the same PostgreSQL/CASE split as the All
                     // branch.
                     if (YSRConnect.UsingPostgreSql)
                     {
                        aQuery += "coalesce(min(bc.value2), s.cardtype) as cardtype, ";
                     }
                     else
                     {
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN S.CARDTYPE ";
                        aQuery += "ELSE BC.VALUE2 END) AS CARDTYPE, ";
                     }

                     aQuery += "S.CARDSNP, ";
                     aQuery += "S.APPRNO, ";
                     aQuery += "S.BONGY, ";
                     aQuery += "S.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "JSO" + i + " JS ";
                     aQuery += "INNER JOIN ( ";
                     aQuery += "SELECT ";
                     aQuery += "T.WNO, ";
                     aQuery += "C.CARDTYPE, ";
                     aQuery += "C.APPRNO, ";
                     aQuery += "SUM(C.CARDSNP) AS CARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "TSUNABO" + i + " T ";
                     aQuery += "LEFT OUTER JOIN CARDSUNABO" + i + " C ";
                     aQuery += "ON T.WNO = C.WNO ";
                     aQuery += "GROUP BY T.WNO, C.CARDTYPE, C.APPRNO, T.BONGY, T.BONNGY ";
                     aQuery += ") S ";
                     aQuery += "ON S.WNO = JS.WNO ";
                     aQuery += "AND S.CARDSNP <> 0 ";
                     aQuery += "AND S.CARDTYPE <> '' ";
                     aQuery += "INNER JOIN PATIENT P ";
                     aQuery += "ON JS.CNO = P.CNO ";
                     aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                     aQuery += "ON BC.CODE = S.CARDTYPE ";
                     aQuery += "WHERE ";
                     aQuery += "JS.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration;

                     aQuery += aSubCondi;

                     aQuery += aUDept;

                     aQuery += m_SubQuery;

                     aQuery += m_Filter;
                     // Same grouping as the All detail block, so identical rows collapse.
                     aQuery += "GROUP BY JS.CNO, P.PATIENT, P.FATHER, CARDAPPDAY, CARDTYPE, S.APPRNO, S.BONGY, S.BONNGY, S.CARDSNP ";
                     #endregion
                  }
                  else
                  {
                     #region 세부 쿼리가 없다면.

                     // Outpatient-only summary, identical to the first half of the All summary.
                     aQuery += "SELECT ";
                     aQuery += "DAY(JS.JSDATE) AS DAY, ";
                     aQuery += "JS.JSDATE, ";
                     aQuery += "C.CARDTYPE, ";
                     aQuery += "coalesce(SUM(C.CARDSNP), 0) AS SUMCARDSNP, ";
                     aQuery += "C.BONGY, ";
                     aQuery += "C.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "JSO" + i + " JS ";
                     aQuery += "INNER JOIN ( ";
                     aQuery += "SELECT ";
                     aQuery += "T.WNO, ";
                     aQuery += "CB.CARDTYPE, ";
                     aQuery += "SUM(CB.CARDSNP) AS CARDSNP, ";
                     aQuery += "T.BONGY, ";
                     aQuery += "T.BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "TSUNABO" + i + " T ";
                     aQuery += "LEFT OUTER JOIN CARDSUNABO" + i + " CB ";
                     aQuery += "ON T.WNO = CB.WNO ";
                     aQuery += "GROUP BY T.WNO, CB.CARDTYPE, T.BONGY, T.BONNGY ";
                     aQuery += ") C ";
                     aQuery += "ON JS.WNO = C.WNO ";
                     aQuery += "AND C.CARDSNP <> 0 ";
                     aQuery += "AND C.CARDTYPE <> '' ";
                     aQuery += "WHERE ";
                     aQuery += "JS.DOCTORUID IN ( ";
                     aQuery += "SELECT ";
                     aQuery += "USERID ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "YOYANGNUM = ( ";
                     aQuery += "SELECT ";
                     aQuery += "YOYANGNUM ";
                     aQuery += "FROM ";
                     aQuery += "USERINFO ";
                     aQuery += "WHERE ";
                     aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                     aQuery += ") ";
                     aQuery += ") ";

                     aQuery += aDuration;

                     aQuery += aSubCondi;

                     aQuery += aUDept;


                     aQuery += m_Filter;
                     aQuery += "GROUP BY JS.JSDATE, C.CARDTYPE, C.WNO, C.BONGY, C.BONNGY ";
                     #endregion
                  }
               }
               // Every year block ends with one more source of card amounts. It is chosen by the
               // same detail/summary split and then by CheckBillRenewal.
               if (m_SubQuery != string.Empty)
               {
                  #region 세부 쿼리가 존재한다면.
                  // This UNION ALL joins the extra rows to the patient blocks of the same year.
                  aQuery += "UNION ALL ";

                  // When CheckBillRenewal returns false, the extra rows come from MIHOAN.
                  // Otherwise they come from the BILLO/BILLI tables, linked to that year's CARDAPP
                  // table.
                  if (YSRQueryCom.CheckBillRenewal() == false)
                  {
                     // MIHOAN rows fill the nine detail columns, with BONGY and BONNGY fixed at 0.
                     // Only the date range and the day condition restrict them; the doctor,
                     // clinic, department and m_Filter fragments are not applied.
                     aQuery += "SELECT ";
                     aQuery += "M.CNO, ";
                     aQuery += "P.PATIENT, ";
                     aQuery += "P.FATHER, ";
                     aQuery += "M.INDATE AS CARDAPPDAY, ";
                     aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN CARDCOMP ";
                     aQuery += "ELSE BC.VALUE2 END ) AS CARDTYPE, ";
                     // 추가급여미수 카드
                     aQuery += "M.CARDAMT AS CARDSNP, ";
                     aQuery += "CAST(M.APPRNO AS CHAR(12)), ";
                     aQuery += "0 AS BONGY, ";
                     aQuery += "0 AS BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "MIHOAN M ";
                     aQuery += "INNER JOIN PATIENT P ";
                     aQuery += "ON M.CNO = P.CNO ";
                     aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                     aQuery += "ON BC.CODE = CARDCOMP ";
                     aQuery += "WHERE ";
                     aQuery += "M.CARDAMT <> 0 ";

                     // Date range retargeted to M.INDATE.
                     aQuery += aDuration.Replace("JS.JSDATE", "M.INDATE");

                     aQuery += m_SubQuery.Replace("JS.JSDATE", "M.INDATE");
                  }
                  else
                  {
                     // With CheckBillRenewal true, OutIn decides again: All takes BILLO and BILLI,
                     // In takes BILLI, and any other value takes BILLO.
                     if (m_Condi.OutIn == enOutIn.All)
                     {
                        // Bill detail rows use RECVAMOUNT as the amount. CARDTYPE is the
                        // BASECODEUSER VALUE2 if present, else the CARDAPP card company, else the
                        // label 기타.
                        aQuery += "SELECT ";
                        aQuery += "P.CNO, ";
                        aQuery += "P.PATIENT, ";
                        aQuery += "P.FATHER, ";
                        aQuery += "B.PAYDATE AS CARDAPPDAY, ";
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN coalesce(CA.CARDCOMP, '기타')";
                        aQuery += "ELSE BC.VALUE2 END ) AS CARDTYPE,";
                        aQuery += "B.RECVAMOUNT AS CARDSNP, ";
                        //추가급여미수
                        aQuery += "CAST(CA.APAUTHNUM AS CHAR(12)) AS APPRNO, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT P ";
                        aQuery += "INNER JOIN BILLO B ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "LEFT OUTER JOIN INCOMEO IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        // BILLO reaches this year's CARDAPP through APPROVALLINK rows with ADMOPD
                        // = 1. The BILLI blocks use ADMOPD = 0.
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 1 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                        aQuery += "ON BC.CODE = CA.CARDCOMP ";
                        aQuery += "WHERE ";
                        // Only bills with ACTIVE 1, ISSUETYPE 3, ATTACHEDYEAR equal to the loop
                        // year and a non-zero RECVAMOUNT are taken, and their income row must have
                        // ACTIVE 1 and PAYMETHOD 2. The ATTACHEDYEAR test keeps a bill from
                        // repeating across year blocks.
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        // Department and date fragments are retargeted to P and B.PAYDATE, giving
                        // for example AND P.UDEPT = 1. The clinic fragment and m_Filter are not
                        // applied to bill rows.
                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        aQuery += m_SubQuery.Replace("JS.JSDATE", "B.PAYDATE");
                        // Second half: the same SELECT over BILLI and INCOMEI.
                        aQuery += "UNION ALL ";
                        aQuery += "SELECT ";
                        aQuery += "P.CNO, ";
                        aQuery += "P.PATIENT, ";
                        aQuery += "P.FATHER, ";
                        aQuery += "B.PAYDATE AS CARDAPPDAY, ";
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN coalesce(CA.CARDCOMP, '기타')";
                        aQuery += "ELSE BC.VALUE2 END ) AS CARDTYPE,";
                        aQuery += "B.RECVAMOUNT AS CARDSNP, ";
                        //추가급여미수
                        aQuery += "CAST(CA.APAUTHNUM AS CHAR(12)) AS APPRNO, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT P ";
                        aQuery += "INNER JOIN BILLI B ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "LEFT OUTER JOIN INCOMEI IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        // BILLI links through APPROVALLINK rows with ADMOPD = 0.
                        aQuery += "AND AL.ADMOPD = 0 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                        aQuery += "ON BC.CODE = CA.CARDCOMP ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        aQuery += m_SubQuery.Replace("JS.JSDATE", "B.PAYDATE");

                     }
                     else if (m_Condi.OutIn == enOutIn.In)
                     {
                        // In mode: BILLI bills only, with the same filters as above.
                        aQuery += "SELECT ";
                        aQuery += "P.CNO, ";
                        aQuery += "P.PATIENT, ";
                        aQuery += "P.FATHER, ";
                        aQuery += "B.PAYDATE AS CARDAPPDAY, ";
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN coalesce(CA.CARDCOMP, '기타')";
                        aQuery += "ELSE BC.VALUE2 END ) AS CARDTYPE,";
                            
                            aQuery += "B.RECVAMOUNT AS CARDSNP, ";
                        //추가급여미수
                        aQuery += "CAST(CA.APAUTHNUM AS CHAR(12)) AS APPRNO, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT P ";
                        aQuery += "INNER JOIN BILLI B ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "LEFT OUTER JOIN INCOMEI IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 0 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                        aQuery += "ON BC.CODE = CA.CARDCOMP ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        aQuery += m_SubQuery.Replace("JS.JSDATE", "B.PAYDATE");
                     }
                     else
                     {
                        // Any other OutIn: BILLO bills only, with the same filters as above.
                        aQuery += "SELECT ";
                        aQuery += "P.CNO, ";
                        aQuery += "P.PATIENT, ";
                        aQuery += "P.FATHER, ";
                        aQuery += "B.PAYDATE AS CARDAPPDAY, ";
                        aQuery += "(CASE WHEN BC.VALUE2 IS NULL THEN coalesce(CA.CARDCOMP, '기타')";
                        aQuery += "ELSE BC.VALUE2 END ) AS CARDTYPE,";

                        aQuery += "B.RECVAMOUNT AS CARDSNP, ";
                        //추가급여미수
                        aQuery += "CAST(CA.APAUTHNUM AS CHAR(12)) AS APPRNO, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT P ";
                        aQuery += "INNER JOIN BILLO B ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "LEFT OUTER JOIN INCOMEO IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 1 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN BASECODEUSER BC ";
                        aQuery += "ON BC.CODE = CA.CARDCOMP ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        aQuery += m_SubQuery.Replace("JS.JSDATE", "B.PAYDATE");
                     }

                  }
                  #endregion
               }
               else
               {
                  //추가급여미수 PaySnp 카드
                  aQuery += "UNION ALL ";
                  // Summary path: the extra rows must fit the six summary columns so CombineQuery
                  // can read them.
                  if (YSRQueryCom.CheckBillRenewal() == false)
                  {
                     // MIHOAN totals per INDATE. The raw card company code goes straight into
                     // CARDTYPE, without the BASECODEUSER lookup.
                     aQuery += "SELECT ";
                     aQuery += "DAY(INDATE) AS DAY, ";
                     aQuery += "INDATE, ";
                     aQuery += "CARDCOMP AS CARDTYPE, ";
                     aQuery += "coalesce(SUM(CARDAMT), 0) AS SUMCARDSNP, ";
                     aQuery += "0 AS BONGY, ";
                     aQuery += "0 AS BONNGY ";
                     aQuery += "FROM ";
                     aQuery += "MIHOAN ";
                     aQuery += "WHERE ";
                     aQuery += "CARDAMT <> 0 ";


                     // Only the date range restricts these rows.
                     aQuery += aDuration.Replace("JS.JSDATE", "INDATE");

                     aQuery += "GROUP BY INDATE, CARDTYPE, BONGY, BONNGY ";
                  }
                  else
                  {
                     if (m_Condi.OutIn == enOutIn.All)
                     {
                        // Bill totals per PAYDATE and card company. Bills without a CARDAPP match
                        // are counted under 기타.
                        aQuery += "SELECT ";
                        aQuery += "DAY(B.PAYDATE) AS DAY, ";
                        aQuery += "B.PAYDATE, ";
                        aQuery += "coalesce(CA.CARDCOMP, '기타') AS CARDTYPE, ";
                        aQuery += "coalesce(SUM(B.RECVAMOUNT), 0) AS SUMCARDSNP, ";
                        // BONGY and BONNGY are 0, so bill rows add nothing to TBONGY or TBONNGY in
                        // CombineQuery.
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "BILLO B ";
                        aQuery += "INNER JOIN PATIENT P ON B.CNO = P.CNO ";
                        aQuery += "LEFT OUTER JOIN INCOMEO IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 1 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        // GROUP BY uses the unqualified PAYDATE and the CARDTYPE alias.
                        aQuery += "GROUP BY PAYDATE, CARDTYPE, BONGY, BONNGY ";

                        // Then the same totals over BILLI.
                        aQuery += "UNION ALL ";

                        aQuery += "SELECT ";
                        aQuery += "DAY(B.PAYDATE) AS DAY, ";
                        aQuery += "B.PAYDATE, ";
                        aQuery += "coalesce(CA.CARDCOMP, '기타') AS CARDTYPE, ";
                        aQuery += "coalesce(SUM(B.RECVAMOUNT), 0) AS SUMCARDSNP, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "BILLI B ";
                        aQuery += "LEFT OUTER JOIN INCOMEI IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 0 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN PATIENT P ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");

                        aQuery += "GROUP BY PAYDATE, CARDTYPE, BONGY, BONNGY ";
                     }
                     else if (m_Condi.OutIn == enOutIn.In)
                     {
                        // In mode: BILLI totals only.
                        aQuery += "SELECT ";
                        aQuery += "DAY(B.PAYDATE) AS DAY, ";
                        aQuery += "B.PAYDATE, ";
                        aQuery += "coalesce(CA.CARDCOMP, '기타') AS CARDTYPE, ";
                        aQuery += "coalesce(SUM(B.RECVAMOUNT), 0) AS SUMCARDSNP, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "BILLI B ";
                        aQuery += "LEFT OUTER JOIN INCOMEI IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 0 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN PATIENT P ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");
                        aQuery += "GROUP BY PAYDATE, CARDTYPE, BONGY, BONNGY ";
                     }
                     else
                     {
                        // Any other OutIn: BILLO totals only. Here the date and department
                        // fragments come in the other order, which does not change the AND
                        // conditions.
                        aQuery += "SELECT ";
                        aQuery += "DAY(B.PAYDATE) AS DAY, ";
                        aQuery += "B.PAYDATE, ";
                        aQuery += "coalesce(CA.CARDCOMP, '기타') AS CARDTYPE, ";
                        aQuery += "coalesce(SUM(B.RECVAMOUNT), 0) AS SUMCARDSNP, ";
                        aQuery += "0 AS BONGY, ";
                        aQuery += "0 AS BONNGY ";
                        aQuery += "FROM ";
                        aQuery += "BILLO B ";
                        aQuery += "LEFT OUTER JOIN INCOMEO IC ";
                        aQuery += "ON IC.BNO = B.BNO ";
                        aQuery += "LEFT OUTER JOIN APPROVALLINK AL ";
                        aQuery += "ON B.BNO = AL.BNO ";
                        aQuery += "AND AL.ADMOPD = 1 ";
                        aQuery += "LEFT OUTER JOIN CARDAPP" + i + " CA ";
                        aQuery += "ON AL.RNO = CA.RNO ";
                        aQuery += "LEFT OUTER JOIN PATIENT P ";
                        aQuery += "ON B.CNO = P.CNO ";
                        aQuery += "WHERE ";
                        aQuery += "B.ACTIVE = 1 ";
                        aQuery += "AND B.ISSUETYPE = 3 ";
                        aQuery += "AND B.ATTACHEDYEAR = " + i + " ";
                        aQuery += "AND RECVAMOUNT <> 0 ";
                        aQuery += "AND IC.ACTIVE = 1 ";
                        aQuery += "AND IC.PAYMETHOD = 2 ";

                        aQuery += aDuration.Replace("JS.JSDATE", "B.PAYDATE");
                        aQuery += aUDept.Replace("JS", "P");

                        aQuery += "GROUP BY PAYDATE, CARDTYPE, BONGY, BONNGY ";
                     }
                  }
               }

               //검색하려는 년간의 비교
               if (i < aEndYear)
               {
                  // UNION ALL goes only between year blocks, so none trails the last year before
                  // ORDER BY.
                  aQuery += "UNION ALL ";
               }
            }

            // Sorts the whole union by its second column. In summary mode that is JSDATE, which
            // puts all rows of one day next to each other, as CombineQuery and SetDataRow require;
            // in detail mode it is PATIENT.
            aQuery += "ORDER BY 2 ";

            // Both are cleared first, so a repeated load replaces rows instead of appending to
            // them.
            this.m_DataSet.Clear();
            this.IncomeCreditCardInfoList.DataTable.Clear();

            if (m_SubQuery != string.Empty)
            {
               // Detail mode: rows go straight into the list's table.
               YSRConnect.YSRExecuteFill(aQuery, this.m_IncomeCreditCardInfoList.DataTable);
            }
            else
            {
               // Summary mode: CombineQuery reshapes the raw rows into day rows plus a totals row.
               this.CombineQuery(aQuery);
            }

            // Any non-negative count is a success, so a load with no matching rows still returns
            // true.
            if (this.IncomeCreditCardInfoList.Count >= 0)
            {
               // Captions are set after filling, so the Execute methods can copy them to the grid.
               this.IncomeCreditCardInfoList.SetColsCaption();
               return true;
            }
            return false;
         }
         // Reached only when m_DataSet is null.
         return false;
      }

      /// <summary>
      /// 입력한 자료를 분석하여 통계N-Table에 적합한 DataTable로 변환한다.
      /// </summary>
      /// <param name="aQuery">
      /// 조회 대상 Query 문장
      /// </param>
      private void CombineQuery(string aQuery)
      {
         // Raw summary rows are loaded into a separate table named PATIENT. SetDataRow then adds
         // the zeroed day rows and the totals row that the loop below fills.
         DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
         this.SetDataRow(aQuery, aDataTable);
         // Index of the current day row. It starts at 0 for the first day and advances each time
         // the day text changes.
         int aPoint = 0;
         UBDataRowInfo aDataRowInfo, aEndDayInfoAfter;
         DataRow aNextRow;

         // Walks the raw rows in ORDER BY 2 order, so the rows of one day arrive together.
         for (int i = 0; i < aDataTable.Rows.Count; i++)
         {
            DataRow aRow = aDataTable.Rows[i];

            // aNextRow holds the previous row, i - 1. For the first row it is the row itself, so
            // no day change is seen there.
            if (i != 0)
            {
               aNextRow = aDataTable.Rows[i - 1];
            }
            else
            {
               aNextRow = aDataTable.Rows[i];
            }

            // Uses the same day-change test as SetDataRow: the first ten characters of the JSDATE
            // text compared with the previous row. The k-th change here therefore targets the k-th
            // day row created there. For days A, A, B, the rows are A, B and totals; raw rows 0
            // and 1 go to item 0 and raw row 2 to item 1.
            if (aRow["JSDATE"].ToString().Substring(0, 10) != aNextRow["JSDATE"].ToString().Substring(0, 10))
            {
               aPoint++;

               aDataRowInfo = this.m_IncomeCreditCardInfoList.GetItem(aPoint);
            }
            else
            {
               aDataRowInfo = this.m_IncomeCreditCardInfoList.GetItem(aPoint);
            }

            // Totals row, the last row SetDataRow added.
            aEndDayInfoAfter = this.m_IncomeCreditCardInfoList.GetItem(aDayCnt - 1);

            // Adds the row's SUMCARDSNP to its card-type column on both the day row and the totals
            // row. Values are stored as text, so each update parses, adds and writes back; 0 plus
            // 12000 stores 12000.
            switch (aRow["CARDTYPE"].ToString())
            {
               case "BC":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.BC, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.BC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.BC, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.BC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "국민":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.KOOKMIN, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.KOOKMIN))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.KOOKMIN, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.KOOKMIN))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "LG":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.LG, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.LG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.LG, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.LG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "삼성":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.SAMSUNG, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.SAMSUNG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.SAMSUNG, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.SAMSUNG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "아멕스":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.AMEX, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.AMEX))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.AMEX, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.AMEX))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "신한":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.SHINHAN, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.SHINHAN))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.SHINHAN, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.SHINHAN))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "외환":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.KEB, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.KEB))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.KEB, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.KEB))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "동양":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.DONGYANG, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.DONGYANG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.DONGYANG, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.DONGYANG))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "현대":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.HYUNDAI, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.HYUNDAI))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.HYUNDAI, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.HYUNDAI))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               case "롯데":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.LOTTE, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.LOTTE))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.LOTTE, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.LOTTE))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               // The 기타 label goes to ETC.
               case "기타":
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.ETC, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.ETC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.ETC, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.ETC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
               // Any card type not matched above also goes to ETC. Every amount therefore lands in
               // exactly one card column, and DAYSUM equals the sum of those columns.
               default:
                  aDataRowInfo.SetValue(IncomeCreditCardInfoList.ETC, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.ETC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.ETC, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.ETC))
                     + Convert.ToDouble(aRow["SUMCARDSNP"])));
                  break;
            }

            //DAYSUM
            aDataRowInfo.SetValue(IncomeCreditCardInfoList.DAYSUM, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.DAYSUM))
               + Convert.ToDouble(aRow["SUMCARDSNP"])));
            // DAYSUM adds up every amount regardless of card type, on the day row above and on the
            // totals row here.
            aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.DAYSUM, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.DAYSUM))
               + Convert.ToDouble(aRow["SUMCARDSNP"])));

            //TBONGY
            aDataRowInfo.SetValue(IncomeCreditCardInfoList.TBONGY, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.TBONGY))
               + Convert.ToDouble(aRow["BONGY"])));
            aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.TBONGY, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.TBONGY))
               + Convert.ToDouble(aRow["BONGY"])));

            //TBONNGY
            aDataRowInfo.SetValue(IncomeCreditCardInfoList.TBONNGY, Convert.ToString(Convert.ToDouble(aDataRowInfo.GetValue(IncomeCreditCardInfoList.TBONNGY))
               + Convert.ToDouble(aRow["BONNGY"])));
            // BONNGY is summed into TBONNGY on both rows, with the same NULL behaviour as BONGY.
            aEndDayInfoAfter.SetValue(IncomeCreditCardInfoList.TBONNGY, Convert.ToString(Convert.ToDouble(aEndDayInfoAfter.GetValue(IncomeCreditCardInfoList.TBONNGY))
               + Convert.ToDouble(aRow["BONNGY"])));
         }
      }

      /// <summary>
      /// 변환된 통계N-Table DataTable에 기본 DataRow List을 추가한다.
      /// </summary>
      /// <param name="aQuery">
      /// 조회 대상 Query 문장
      /// </param>
      /// <param name="aDataTable">
      /// DB에서 Query된 정보가 Dataset되어 있는 DataTable
      /// </param>
      private void SetDataRow(string aQuery, DataTable aDataTable)
      {
         // Runs one step more than there are raw rows. The extra last step adds the totals row, so
         // an empty result still yields a single totals row of zeros.
         for (int i = 0; i < aDataTable.Rows.Count + 1; i++)     //Query 정보가 없으면 합계를 보넨다.
         {
            //aDataTable의 정보대로 일 수만큼 DataRow를 만들어준다.
            DataRow aRow = this.m_IncomeCreditCardInfoList.DataTable.NewRow();

            // Last step: the totals row, with DAY set to the totals label and every sum at 0.
            if (i == aDataTable.Rows.Count)
            {
               aRow[IncomeCreditCardInfoList.DAY.ColumnName] = "합계";
               aRow[IncomeCreditCardInfoList.BC.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.KOOKMIN.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.LG.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.SAMSUNG.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.AMEX.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.SHINHAN.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.KEB.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.DONGYANG.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.HYUNDAI.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.LOTTE.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.ETC.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.DAYSUM.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.TBONGY.ColumnName] = "0";
               aRow[IncomeCreditCardInfoList.TBONNGY.ColumnName] = "0";

               // Adding it last makes it the final row. aDayCnt then records the list count at
               // that moment, for CombineQuery.
               this.m_IncomeCreditCardInfoList.DataTable.Rows.Add(aRow);

               // 합계 행의 위치를 저장한다.
               aDayCnt = this.IncomeCreditCardInfoList.Count;
            }
            else if (aDataTable.Rows.Count != 0 && i != aDataTable.Rows.Count)
            {
               // For raw rows, a zeroed day row is added only for the first row and for rows whose
               // day text differs from the previous row.
               DataRow aBeforeDataRow = aDataTable.Rows[i];

               if (i != 0)
               {
                  DataRow aEndBeforeDataRow = aDataTable.Rows[i - 1];

                  // This ten-character comparison must stay identical to CombineQuery's, or day
                  // rows would be misaligned. Rows of a day already seen add nothing.
                  if (aBeforeDataRow["JSDATE"].ToString().Substring(0, 10) != aEndBeforeDataRow["JSDATE"].ToString().Substring(0, 10))
                  {
                     // DAY holds the first ten characters of the JSDATE text. JSDATE text shorter
                     // than ten characters makes Substring throw.
                     aRow[IncomeCreditCardInfoList.DAY.ColumnName] = aBeforeDataRow["JSDATE"].ToString().Substring(0, 10);
                     aRow[IncomeCreditCardInfoList.BC.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.KOOKMIN.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.LG.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.SAMSUNG.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.AMEX.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.SHINHAN.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.KEB.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.DONGYANG.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.HYUNDAI.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.LOTTE.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.ETC.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.DAYSUM.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.TBONGY.ColumnName] = "0";
                     aRow[IncomeCreditCardInfoList.TBONNGY.ColumnName] = "0";

                     this.m_IncomeCreditCardInfoList.DataTable.Rows.Add(aRow);
                  }
               }
               else if (i == 0)
               {
                  // The first raw row always starts a day row.
                  aRow[IncomeCreditCardInfoList.DAY.ColumnName] = aBeforeDataRow["JSDATE"].ToString().Substring(0, 10);
                  aRow[IncomeCreditCardInfoList.BC.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.KOOKMIN.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.LG.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.SAMSUNG.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.AMEX.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.SHINHAN.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.KEB.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.DONGYANG.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.HYUNDAI.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.LOTTE.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.ETC.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.DAYSUM.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.TBONGY.ColumnName] = "0";
                  aRow[IncomeCreditCardInfoList.TBONNGY.ColumnName] = "0";

                  this.m_IncomeCreditCardInfoList.DataTable.Rows.Add(aRow);
               }
            }
         }
      }
      #endregion
   }
}
