/*
 * Links a user ID to a group ID, and carries the group's name alongside.
 */
namespace SolviTo.DataService.Models
{
    public class UserGroupLink
    {
        public int UserID { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
