/*
 * Holds the target of a pending date or text entry (field index, IDs, option and format) plus the
 * work and field dates read and written by the calendar popup. Init fills a target, and
 * ClearCandinate zeroes it but leaves ProcessType and CandinateString.
 */
using System;

namespace FForm
{
    public class FormMediator
    {
        public void Init( int index, int fieldID, int groupID, int fieldOption, string formatString )
        {
            Index = index;
            FieldID = fieldID;
            GroupID = groupID;
            ProcessType = 0;
            CandinateString = "";
            FieldOption = fieldOption;
            FormatString = formatString;
        }

        public void ClearCandinate()
        {
            // Index becomes 0; the calendar popup treats only -1 as no target.
            Index = 0;
            FieldID = 0;
            GroupID = 0;
            FieldOption = 0;
            FormatString = "";
        }

        protected string formatString;

        public int Index { get; set; }
        public int FieldID { get; set; }
        public int GroupID { get; set; }

        public int ProcessType { get; set; }
        public int FieldOption { get; set; }

        public string CandinateString { get; set; }
        /// <summary>
        /// Null becomes empty, Y and D become y and d, so YYYY-MM-DD turns into yyyy-MM-dd; an
        /// empty result falls back to yyyy-MM-dd.
        /// </summary>
        public string FormatString
        {
            get
            {
                return formatString;
            }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                formatString = value;

                formatString = formatString.Replace("Y", "y");
                formatString = formatString.Replace("D", "d");
                if (String.IsNullOrEmpty(formatString))
                {
                    formatString = "yyyy-MM-dd";
                }
            }
        }
        public bool DiseaseEnglish { get; set; }
        public DateTime WorkDate { get; set; }
        public DateTime FieldDate { get; set; }

        public FormMediator()
        {
            DiseaseEnglish = false;
            WorkDate = DateTime.Today;
        }
    }
}
