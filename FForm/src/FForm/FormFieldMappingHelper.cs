/*
 * Carries one settable FormModel reference, with an empty constructor and no behaviour.
 */
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormFieldMappingHelper
    {
        public FormFieldMappingHelper()
        {
        }

        public FormModel Model { get; set; }
    }
}
