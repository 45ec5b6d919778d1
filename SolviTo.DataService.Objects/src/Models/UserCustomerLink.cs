/*
 * Links a user ID to a customer number under its own string ID, with a deleted flag.
 */
namespace SolviTo.DataService.Models
{
    public class UserCustomerLink
    {
        public string ID { get; set; }
        public bool Deleted { get; set; }
        public int UserID { get; set; }
        public int CustomerNumber { get; set; }
    }
}
