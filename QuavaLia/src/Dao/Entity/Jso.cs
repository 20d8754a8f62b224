/*
 * Row with Year, WNo and chart number. FirstJinDate may be null, while JsDate always holds a
 * value.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class Jso
    {
        public int Year { get; set; }
        public int WNo { get; set; }
        public string CNo { get; set; }
        public DateTime JsDate { get; set; }
        public DateTime? FirstJinDate { get; set; }
    }
}
