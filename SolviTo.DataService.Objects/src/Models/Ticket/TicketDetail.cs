/*
 * Extends TicketSummary with the full set of ticket fields. Most related entities appear twice, as
 * a display string and a nullable ID, for example Category with CategoryID and Project with
 * ProjectID.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class TicketDetail : TicketSummary
    {
        /// <summary>
        /// Each name and ID pair is set independently, so changing CategoryID leaves Category as it
        /// was; when editing, update both members of a pair together.
        /// </summary>
        public string Category { get; set; }
        public int? CategoryID { get; set; }
        public string Component { get; set; }
        public int? ComponentID { get; set; }
        public string ContactEmail { get; set; }
        public int? ContactID { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedByEmail { get; set; }
        public int? CustomerNumber { get; set; }
        public string Department { get; set; }
        public int? DepartmentID { get; set; }
        /// <summary>
        /// Internal, IsOwner and StartedTeamMember are plain bools that default to false. ReadAt
        /// stays null until it is set.
        /// </summary>
        public bool Internal { get; set; }
        public bool IsOwner { get; set; }
        public int? OwnedBy { get; set; }
        public string OwnedByName { get; set; }
        public string Product { get; set; }
        public int? ProductID { get; set; }
        public string Project { get; set; }
        public int? ProjectID { get; set; }
        public DateTime? ReadAt { get; set; }
        public string Serial { get; set; }
        public string ServiceStatus { get; set; }
        public int? ServiceStatusID { get; set; }
        public bool StartedTeamMember { get; set; }
    }
}
