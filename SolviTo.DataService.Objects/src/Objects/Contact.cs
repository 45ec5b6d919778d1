/*
 * Actor extended with Gln, phone and e-mail texts; Supplier derives from it.
 */
namespace SolviTo.DataService.Objects
{
    public class Contact : Actor
    {
        public string Gln { get; set; }
        public string Phone { get; set; }
        public string EMail { get; set; }
    }
}
