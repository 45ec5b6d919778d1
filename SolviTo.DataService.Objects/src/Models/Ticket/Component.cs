/*
 * Plain data holder pairing a ticket component's ID with its name.
 */
namespace SolviTo.DataService.Models.Ticket
{
    /// <summary>
    /// Ticket component.
    /// </summary>
    public class Component
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
