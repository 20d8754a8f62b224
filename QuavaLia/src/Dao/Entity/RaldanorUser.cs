/*
 * Token record for one user at a hospital: access and refresh tokens with IssuedAt and ExpireAt,
 * an int Status, and nullable timestamps that stay null until set.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class RaldanorUser
    {
        public long? Id { get; set; }
        public string YsrUserId { get; set; }
        public string HospitalId { get; set; }

        public string UserId { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public int Status { get; set; }

        public DateTime? IssuedAt { get; set; }
        public DateTime? ExpireAt { get; set; }

        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
