/*
 * Home screen data: the daily-popup flag and the home contents.
 */
using System.Collections.Generic;

namespace DeskInfo.App.Models
{
    public class HomePayload
    {
        public bool IsDailyPopup { get; set; }
        public List<DeskInfoHomeContent> Contents { get; set; }
    }
}
