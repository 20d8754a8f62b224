using System.Collections.Generic;
using System.Drawing;

namespace NorlaDor.Control
{
	/// <summary>
	/// 칼럼 설정을 위한 데이터 컬럼 하나를 나타내는 클래스
	/// </summary>
	public class UBReportHeaderConfigColumnInfo
	{
		public int ID;
		public string name;
		/// <summary>
		/// Column width, stored in the same units as UBReportColumn.width.
		/// </summary>
		public float width;
		public bool sortable;
		/// <summary>
		/// Sort direction stored as the int value of UBReportColumnSortType.
		/// </summary>
		public int method;
	}
	/// <summary>
	/// 주어진 페이지의 칼럼 정보와 정렬 순서를 가지고 있는 클래스
	/// </summary>
	public class UBReportHeaderConfigInfoData
	{
		public string ID;
		/// <summary>
		/// -1 means no sort column has been chosen. InitSortIndex fills it only while it is still
		/// -1.
		/// </summary>
		public int sortIndex = -1;
		public List<UBReportHeaderConfigColumnInfo> columns = new List<UBReportHeaderConfigColumnInfo>();
	}

    public class UBReportColumn
    {
        public string caption;
        public float width;
        public int id;
        public StringAlignment align;
        public UBReportColumnSortType sortType = UBReportColumnSortType.None;
        public Bitmap icon = null;
		public bool chk = false;

        public UBReportColumn()
        {
            align = StringAlignment.Center;
        }
    }
}
