/*
 * Holds two classes: HosInfo, with a hospital's name, postal number, address and phone, and
 * UserInfo, for a user. Both carry YoyangNum, the field they share.
 */
namespace QuavaLia.Dao.Entity
{
    public class HosInfo
    {
        public string YoyangNum { get; set; }
        public string HName { get; set; }
        public string PostNum { get; set; }
        public string Address { get; set; }
        public string TelNo { get; set; }
    }

    public class UserInfo
    {
        public string UserId { get; set; }
        public string UName { get; set; }
        public string YoyangNum { get; set; }
    }
}
