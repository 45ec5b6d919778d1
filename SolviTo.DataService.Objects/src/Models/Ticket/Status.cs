namespace SolviTo.DataService.Models.Ticket
{
    /// <summary>
    /// Ticket service status.
    /// </summary>
    public class Status
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
