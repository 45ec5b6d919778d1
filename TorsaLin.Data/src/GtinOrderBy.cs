/*
 * Sort keys for GTIN queries; ProductID is an alias with ProdID's value.
 */
namespace TorsaLin.Data
{
    public enum GtinOrderBy
    {
        ProdID,

        GtinNo,

        ProductID = ProdID
    }
}
