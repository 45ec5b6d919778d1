/*
 * Created has a private setter; code outside the class cannot assign it.
 */
using System;

namespace GARRETRA.DataService.Api.Voucher
{
    public class VoucherComment
    {
        public int Id { get; set; }

        public DateTime Created { get; private set; }

        public string Comment { get; set; }
    }
}
