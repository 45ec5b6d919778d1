/*
 * Carries a whole picking order object, not just an identification, together with the package to
 * create for it.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreatePickingOrderPackageRequest
    {
        public PickingOrder Order { get; set; }
        public Package Package { get; set; }
    }
}
