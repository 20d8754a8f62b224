/*
 * Flat row for one home-list entry, carrying the disease name, type, text, schedule dates and
 * links of a content. HomePayload holds a list of these rows.
 */
using DeskInfo.App.Commons.Codes;
using System;

namespace DeskInfo.App.Models
{
    public class DeskInfoHomeContent
    {
        public int ContentId { get; set; }
        public string DiseaseName { get; set; }
        public DeskInfoContentType ContentType { get; set; }
        public string ContentTypeName { get; set; }
        public string Title { get; set; }
        public string SubText { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime CreateDate { get; set; }
        public string LinkUrl { get; set; }
        /// <summary>
        /// The watch dates are nullable, unlike the schedule dates, so they can be absent.
        /// </summary>
        public DateTime? WatchStartDate { get; set; }
        public DateTime? WatchEndDate { get; set; }
        public string WatchLinkUrl { get; set; }

    }
}
