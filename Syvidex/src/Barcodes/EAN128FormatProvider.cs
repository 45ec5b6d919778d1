namespace Syvidex.Barcodes
{
    /// <summary>
    /// Format handling class for the EAN128 data format.
    /// </summary>
    public class Ean128FormatProvider
    {
        /// <summary>
        /// Uses the same character as Barcode.FNC1.
        /// </summary>
        private const char DEFAULT_FNC1 = '\'';

        /// <summary>
        /// Constructs a new instance of the EAN128 format provider.
        /// </summary>
        public Ean128FormatProvider()
        {
            this.FunctionCharacter1 = Ean128FormatProvider.DEFAULT_FNC1;
        }

        /// <summary>
        /// Represents the Function Charachter 1 of the EAN128 barcode symbology.
        /// </summary>
        public char FunctionCharacter1 { get; set; }
    }
}
