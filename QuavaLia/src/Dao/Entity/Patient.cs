/*
 * Basic patient record per chart number. BirthDay is nullable, and Gender, Tel and PRegi are plain
 * strings.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class Patient
    {
        public string CNo { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public DateTime? BirthDay { get; set; }
        public string PRegi { get; set; }
        public string Tel { get; set; }
    }
}
