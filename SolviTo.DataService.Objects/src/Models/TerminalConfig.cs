using System;

namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Terminal configuration of one application; ConfigData holds the ini text.
    /// </summary>
    public class TerminalConfig
    {
        public int ID { get; set; }
        public int ApplicationID { get; set; }
        public string Name { get; set; }
        public string ConfigData { get; set; }
        public DateTime Modified { get; set; }
    }
}
