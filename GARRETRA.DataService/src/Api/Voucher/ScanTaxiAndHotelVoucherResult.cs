/*
 * Pairs a scan status with the voucher it concerns.
 */
namespace GARRETRA.DataService.Api.Voucher
{
    public enum ScanTaxiAndHotelVoucherStatus
    {
        /// <summary>
        /// Value 0, so a new result reports this until Status is set.
        /// </summary>
        VoucherNotFound,
        AlreadyScanned,
        Scanned
    }

    public class ScanTaxiAndHotelVoucherResult
    {
        public ScanTaxiAndHotelVoucherStatus Status { get; set; }

        public TaxiAndHotelVoucher Voucher { get; set; }
    }
}
