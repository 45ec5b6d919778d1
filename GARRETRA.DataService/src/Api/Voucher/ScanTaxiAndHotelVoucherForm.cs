/*
 * Declares no properties, so its inherited ToString prints only brackets.
 */
using System.ComponentModel.DataAnnotations;

namespace GARRETRA.DataService.Api.Voucher
{   
    public class ScanTaxiAndHotelVoucherForm : BaseForm
    {
    }
}
