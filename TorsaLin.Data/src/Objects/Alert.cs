using System;
using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Represents an alert for a stock.
    /// </summary>
    [Table("Alert")]
    public class Alert
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [PrimaryKey]
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the priority of the alert.
        /// </summary>
        /// <value>The priority.</value>
        public int AlertPriority { get; set; }
        /// <summary>
        /// Gets or sets the type of the alert.
        /// </summary>
        /// <value>The type of the alert.</value>
        public int AlertType { get; set; }
        /// <summary>
        /// Gets or sets the icon of the alert.
        /// </summary>
        /// <value>The alert icon.</value>
        public int AlertIcon { get; set; }
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public string Subject { get; set; }
        /// <summary>
        /// Gets or sets the stock.
        /// </summary>
        /// <value>The stock.</value>
        public string Stock { get; set; }
        /// <summary>
        /// Gets or sets the stock ID.
        /// </summary>
        /// <value>The stock ID.</value>
        public int StockID { get; set; }
        /// <summary>
        /// Gets or sets the time of the alert.
        /// </summary>
        /// <value>The time.</value>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets the title of the alert.
        /// </summary>
        /// <value>The title.</value>
        [Ignore]
        public string Title
        {
            get
            {
                // General date-time format of the local culture followed by the stock name.
                return string.Format("{0:g} - {1}", this.Time, this.Stock);
            }
        }

        /// <summary>
        /// Gets a text value that contains the appropiate icon based on the type.
        /// </summary>
        /// <value>The icon.</value>
        [Ignore]
        public string Icon
        {
            get
            {
                // Unknown icon codes show the warning icon.
                switch (this.AlertIcon)
                {
                    case 1: return Icons.Menu.Info;
                    case 2: return Icons.Menu.Message;
                    case 3: return Icons.Menu.Time;
                    case 4: return Icons.Menu.Temperature;
                    case 5: return Icons.Menu.Cleaning;
                    default: return Icons.Menu.Warning;
                }
            }
        }
    }
}
