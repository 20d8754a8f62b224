/*
 * Measurement row for a chart number. Every measure is nullable, so a missing reading stays null
 * rather than becoming zero.
 */
namespace QuavaLia.Dao.Entity
{
    public class Vital
    {
        public string ChartNo { get; set; }
        public object InDate { get; set; }
        public object InTime { get; set; }
        public double? BH { get; set; }
        public double? BW { get; set; }
        public int? BP1 { get; set; }
        public int? BP2 { get; set; }
    }
}
