/*
 * Identifies the hospital and user for a user lookup. Only DefaultValue metadata is set on its
 * members.
 */
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorGetUserRequest
    {
        [DefaultValue(null)]
        public string HospitalNo { get; set; }
        [DefaultValue(null)]
        public string UserId { get; set; }
    }
}
