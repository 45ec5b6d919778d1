/*
 * A team worker identified by a numeric ID, with name and email strings.
 */
namespace SolviTo.DataService.Models.Ticket
{
    public class Teamworker
    {
        public string Email { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
