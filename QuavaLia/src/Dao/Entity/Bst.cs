/*
 * One reading row for a chart number. InDate and InTime are typed object, keeping whatever type
 * the query returns.
 */
namespace QuavaLia.Dao.Entity
{
    public class Bst
    {
        public int BstNo { get; set; }
        public string CNo { get; set; }
        public object InDate { get; set; }
        public object InTime { get; set; }
        public string Memo { get; set; }
        public string ReadingValue { get; set; }
    }
}
