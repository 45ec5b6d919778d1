/*
 * Holds customer search criteria: ID, name and two address lines, each with its own string-match
 * condition, plus user IDs and a current-user flag. The constructor sets no condition defaults, so
 * each Condition property starts at the enum's zero value until assigned.
 */
namespace TorsaLin.Data
{
    public class CustomerQuery
    {
        public CustomerQuery()
        {
        }

        public string ID { get; set; }

        public QueryStringCondition IDCondition { get; set; }

        public string Name { get; set; }

        public QueryStringCondition NameCondition { get; set; }

        public string Address1 { get; set; }

        public QueryStringCondition Address1Condition { get; set; }

        public string Address2 { get; set; }

        public QueryStringCondition Address2Condition { get; set; }

        public string UserID { get; set; }

        public string ExternalUserID { get; set; }

        public bool LimitToCurrentUser { get; set; }
    }
}
