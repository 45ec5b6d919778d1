/*
 * Converts local transaction records into stock-type data service transactions, copying values
 * across and turning string IDs into integer references. A project, stock or operator reference is
 * built only when the ID is present and its ToInt32 result is greater than zero; otherwise the
 * reference stays null.
 */
using System.Collections.Generic;
using System.Linq;
using SolviTo.DataService.Objects;
using Syvidex;

namespace TorsaLin.Sync
{
    static class TorsaLinDataToDataServiceDataExtensions
    {
        internal static List<Transaction> ToDataServiceTransactions(this IList<TorsaLin.Data.Objects.Transaction> transactions)
        {
            // VatGroup, unlike the integer IDs, is only null-checked and keeps its string ID.
            // ToList runs the projection once and returns a new list.
            return transactions.Select(tr => new Transaction
            {
                Type = TransactionType.Stock,
                Product = new Product { ID = tr.ProductID, Name = tr.Product?.Name },
                Quantity = tr.Quantity,
                Project = tr.ProjectID != null && tr.ProjectID.ToInt32() > 0 ? new Project { ID = tr.ProjectID.ToInt32() } : null,
                Stock = tr.StockID != null && tr.StockID.ToInt32() > 0 ? new Stock { ID = tr.StockID.ToInt32() } : null,
                Operator = tr.UserID != null && tr.UserID.ToInt32() > 0 ? new Operator { ID = tr.UserID.ToInt32() } : null,
                Location = tr.Location,
                Price = tr.Price,
                PriceVat = tr.PriceVat,
                VatRate = tr.VatRate,
                VatGroup = tr.VatGroupID == null ? null : new VatGroup { ID = tr.VatGroupID },
                Time = tr.TransactionDate,
                Serial = tr.Serial,
                Info1 = tr.Info1,
                Info2 = tr.Info2,
                Info3 = tr.Info3,
                Batch = tr.Batch,
                Durability = tr.Durability
            }).ToList();
        }
    }
}
