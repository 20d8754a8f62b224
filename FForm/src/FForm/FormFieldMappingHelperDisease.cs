using System;
using System.Collections.Generic;
using System.Linq;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// One disease block of a form: the name field and the code field (or -1 when the form has
    /// none) and the diseases listed in them, one per line. Once diseases are listed, the field
    /// texts are rebuilt from them.
    /// </summary>
    public class FormFieldMappingHelperDisease : FormFieldMappingHelper
    {
        public int CodeFieldIndex = -1;
        public int NameFieldIndex = -1;
        public List<UBPatientDisease> Diseases = new List<UBPatientDisease>();

        protected string codeData = "";
        protected string nameData = "";

        /// <summary>The code field's text: one code per disease line.</summary>
        public string CodeData
        {
            get { return Diseases.Count > 0 ? string.Join("\n", Diseases.Select(x => x.disCode ?? "")) : codeData; }
            set { codeData = value ?? ""; }
        }

        /// <summary>The name field's text: one name per disease line.</summary>
        public string NameData
        {
            get { return Diseases.Count > 0 ? string.Join("\n", Diseases.Select(x => x.kname ?? "")) : nameData; }
            set { nameData = value ?? ""; }
        }

        /// <summary>Caret column at the end of the disease's line in the code field.</summary>
        public int GetCodeLength(UBPatientDisease disease)
        {
            return disease == null || disease.disCode == null ? 0 : disease.disCode.Length;
        }

        /// <summary>Caret column at the end of the disease's line in the name field.</summary>
        public int GetNameLength(UBPatientDisease disease)
        {
            return disease == null || disease.kname == null ? 0 : disease.kname.Length;
        }

        /// <summary>The line names this disease (Korean or English name, spaces ignored).</summary>
        public bool IsEqualName(UBPatientDisease disease, string name)
        {
            if (disease == null || name == null) return false;
            string n = name.Trim();
            return n == (disease.kname ?? "").Trim() || n == (disease.ename ?? "").Trim();
        }
    }
}
