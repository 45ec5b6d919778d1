/*
 * A ticket project with a name, optional DepartmentID and ResponsibleID, and created, modified and
 * deleted markers.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class Project
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? DepartmentID { get; set; }
        public int? ResponsibleID { get; set; }
        public DateTime Created { get; set; }
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }
    }
}
