/*
 * Transaction categories numbered 0 through 4, with None as zero.
 */
namespace TorsaLin.Data
{
    public enum TransactionType
    {
        None = 0,

        Order = 1,

        Stock = 2,

        BamaCodeCheck = 3,

        AssetLog = 4
    }
}
