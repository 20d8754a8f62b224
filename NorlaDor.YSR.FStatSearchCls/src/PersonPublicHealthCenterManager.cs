/*
 * Fills a C1FlexGrid with a seven-line yearly summary taken from one result row of a stored
 * procedure. At construction the condition's start date is reduced to the first day of that year.
 * Each ExecuteLoad call sends that string to sp_GetStatPublicHealthCenter through YSRConnect and
 * rebuilds the grid from scratch. It puts a caption in column 0 and the matching count in column
 * 1, then returns the filled table to the caller.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonPublicHealthCenterManager
    {
        /// <summary>
        /// Each manager keeps its own condition, grid, filter and year.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        private DataSet m_DataSet;
        private static string m_DataSetName = "TimeJsInfoSet";
        private DataTable m_DataTable;
        private C1FlexGrid m_Grid;

        private YSRStatSearchCondi m_Condi;

        private string aDuration;

        public PersonPublicHealthCenterManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;

            InitDataValue();
        }


        public PersonPublicHealthCenterManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_Filter = aFilter;
            m_SubQuery = aSubQuery;

            InitDataValue();
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        private void InitDataValue()
        {
            m_DataSet = new DataSet(m_DataSetName);

            // The "yyyy-01-01" format keeps the year and forces month and day to 01, so any start
            // date in a year becomes January 1 of that year. StartDate must be something
            // Convert.ToDateTime accepts.
            aDuration = System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-01-01");
        }

        public DataTable ExecuteLoad()
        {
            LoadData();

            return m_DataTable;
        }

        private bool LoadData()
        {
            string aQuery = null;

            if ((m_DataSet != null))
            {
                // The statement form depends on the server: select * from on PostgreSQL and
                // execute elsewhere. Its only argument is the year-start string quoted by
                // UBString.QuotedStr.
                aQuery = aQuery + (YSRConnect.UsingPostgreSql ? "select * from" : "execute") + " sp_GetStatPublicHealthCenter(" + UBString.QuotedStr(aDuration) + ")";

                CombineQuery(aQuery);
                return true;
            }
            else
            {
                return false;
            }

        }

        private void CombineQuery(string aQuery)
        {
            // Dropping back to one row leaves just the header, so each load adds its rows at 1
            // through 7 instead of after rows left by a previous load.
            m_Grid.Rows.Count = 1;
            m_Grid.Clear();
            m_Grid.Cols[0].Caption = "항목";
            m_Grid.Cols[0].Width = 300;
            m_Grid.Cols[1].Caption = "환자수";
            m_DataTable = YSRConnect.YSRExecuteFill(aQuery, "Health");
            // Every value comes from the first row, so an empty result makes Rows[0] throw and
            // leaves the grid with captions only.
            DataRow Dr = m_DataTable.Rows[0];
            for (int i = 0; i < 7; i++)
            {
                m_Grid.Rows.Add();
            }

            m_Grid.SetData(1, 0, "전년말 현재 입원환자 수");
            m_Grid.SetData(1, 1, Dr["LastIwCnt"].ToString());
            m_Grid.SetData(2, 0, "연도중 신입원 환자 실인원");
            m_Grid.SetData(2, 1, Dr["NowIwCnt"].ToString());
            m_Grid.SetData(3, 0, "연도중 퇴원환자 실 인원수");
            m_Grid.SetData(3, 1, Dr["NowTwCnt"].ToString());
            m_Grid.SetData(4, 0, "연도말 현재 입원환자 수");
            m_Grid.SetData(4, 1, Dr["FuNowIwCnt"].ToString());
            m_Grid.SetData(5, 0, "연도중 입원환자 연인원 수");
            m_Grid.SetData(5, 1, Dr["NowIwYearCnt"].ToString());
            m_Grid.SetData(6, 0, "연도중 외래환자 실인원 수");
            m_Grid.SetData(6, 1, Dr["NowOutCnt"].ToString());
            m_Grid.SetData(7, 0, "연도중 외래환자 연인원 수");
            m_Grid.SetData(7, 1, Dr["NowOutYearCnt"].ToString());
        }
    }
}
