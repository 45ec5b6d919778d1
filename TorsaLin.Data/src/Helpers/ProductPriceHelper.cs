/*
 * Works out a product price from one of its two list prices, optionally replaced by the lowest
 * price-matrix entry for the customer's price group and quantity, then optionally scaled by the
 * product's FPakInDPak count. GetPrice picks the list price first. It queries
 * BusinessLayer.GetPriceMatrices only when usePriceMatrix is set and the customer has a non-blank
 * PriceGroupID. The carton calculation runs last, so it scales a matrix price the same way as a
 * list price.
 */
using TorsaLin.Data.Objects;
using System.Linq;

namespace TorsaLin.Data.Helpers
{
    public enum ProductPrice
    {
        Price1,
        Price2
    }

    public enum ProductPriceCalculationMethod
    {
        None,
        DivideWithUnitsInCarton,
        MultiplyWithUnitsInCarton
    }

    public static class ProductPriceHelper
    {
        public static double? GetPrice(
            Product product,
            Customer customer,
            double quantity,
            bool usePriceMatrix,
            ProductPrice productPrice,
            ProductPriceCalculationMethod calculationMethod = ProductPriceCalculationMethod.None)
        {
            double? result = productPrice == ProductPrice.Price1
                ? product.Price1
                : product.Price2;

            if (usePriceMatrix)
            {
                if (!string.IsNullOrWhiteSpace(customer?.PriceGroupID))
                {
                    PriceMatrixQuery query = new PriceMatrixQuery
                    {
                        ProductID = product.ID,
                        PriceGroupID = customer.PriceGroupID,
                        Quantity = quantity
                    };

                    if (productPrice == ProductPrice.Price1)
                    {
                        // Takes the lowest non-null Price1 among the returned matrix rows; if none
                        // has one, FirstOrDefault yields null and the list price is kept.
                        double? priceMatrixResult = BusinessLayer.GetPriceMatrices(query)
                            .Where(x => x.Price1.HasValue)
                            .Select(x => x.Price1)
                            .OrderBy(x => x)
                            .FirstOrDefault();

                        result = priceMatrixResult.HasValue
                            ? priceMatrixResult
                            : result;
                    }
                    else
                    {
                        // Same selection as the Price1 branch, but over Price2 values.
                        double? priceMatrixResult = BusinessLayer.GetPriceMatrices(query)
                            .Where(x => x.Price2.HasValue)
                            .Select(x => x.Price2)
                            .OrderBy(x => x)
                            .FirstOrDefault();

                        result = priceMatrixResult.HasValue
                            ? priceMatrixResult
                            : result;
                    }
                }
            }

            switch (calculationMethod)
            {
                case ProductPriceCalculationMethod.DivideWithUnitsInCarton:
                    {
                        // Dividing needs a positive FPakInDPak; zero, negative or null gives a
                        // null price instead. Example: price 12 with FPakInDPak 4 gives 3.
                        result = product?.FPakInDPak > 0
                            ? result / product?.FPakInDPak
                            : null;
                        break;
                    }
                case ProductPriceCalculationMethod.MultiplyWithUnitsInCarton:
                    {
                        // Lifted multiplication: a null price or null FPakInDPak gives null.
                        // Example: 3 times 4 gives 12.
                        result = result * product?.FPakInDPak;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return result;
        }
    }
}
