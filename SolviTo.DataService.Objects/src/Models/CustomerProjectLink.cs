/*
 * Record linking a customer number to a project ID under a group name, keyed by a string ID and
 * carrying a soft-delete flag.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class CustomerProjectLink
    {
        public String ID { get; set; }
        public Boolean Deleted { get; set; }
        public String GroupName { get; set; }
        public Int32 CustomerNumber { get; set; }
        public Int32 ProjectID { get; set; }
    }
}
