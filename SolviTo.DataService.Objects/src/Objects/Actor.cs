/*
 * NumericDataObject with three free-text info fields, used as the base of Contact.
 */
namespace SolviTo.DataService.Objects
{
    public class Actor : NumericDataObject
    {
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
