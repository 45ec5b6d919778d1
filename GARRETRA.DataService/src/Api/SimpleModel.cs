/*
 * Generic id-and-name pair, used for lookups such as DelayReason and Department.
 */
namespace GARRETRA.DataService.Api
{
    public class SimpleModel<TKey>
    {
        public TKey Id { get; set; }

        public string Name { get; set; }
    }
}
