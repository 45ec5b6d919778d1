/*
 * Carries the flight, product, point price, card number, PNR and signer name that SignaturePage
 * shows or copies into its transaction.
 */
namespace Module.DradaRex.Views
{
    class SignaturePageSettings
    {
        public string Flight { get; internal set; }
        public TorsaLin.Data.Objects.Product Product { get; internal set; }
        public int Price { get; internal set; }
        public string CardNumber { get; internal set; }
        public string PNR { get; internal set; }
        public string Name { get; internal set; }
    }
}
