/*
 * Holds product search criteria and an ID-based equality comparer for Product. Each criterion
 * pairs a string value with its own QueryStringCondition. The constructor defaults only the ID and
 * Name conditions to Equals, and the other conditions start at the enum's zero value. The
 * QueryOperator is fixed at construction, with And as the default. The comparer treats two
 * products as equal when their IDs are equal, regardless of any other property.
 */
using System.Collections.Generic;
using TorsaLin.Data.Objects;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace TorsaLin.Data
{
    internal class ProductComparer : IEqualityComparer<Product>
    {
        #region IEqualityComparer Members

        public bool Equals(Product p1, Product p2)
        {
            // Two null products count as equal, while one null and one non-null do not.
            if (p1 == null && p2 == null)
                return true;

            if (p1 == null || p2 == null)
                return false;

            return p1.ID == p2.ID;
        }

        public int GetHashCode(Product obj)
        {
            // A null product and a product with a null ID both hash to 0, which agrees with Equals
            // treating two null IDs as equal.
            return obj?.ID?.GetHashCode() ?? 0;
        }

        #endregion
    }

    public class ProductQuery
    {
        public ProductQuery(QueryOperator queryOperator = QueryOperator.And)
        {
            this.IDCondition = QueryStringCondition.Equals;
            this.NameCondition = QueryStringCondition.Equals;

            this.QueryOperator = queryOperator;
        }

        public string ID { get; set; }
        public QueryStringCondition IDCondition { get; set; }

        public string ID1 { get; set; }
        public QueryStringCondition ID1Condition { get; set; }

        public string ID2 { get; set; }
        public QueryStringCondition ID2Condition { get; set; }
        
        public string Name { get; set; }
        public QueryStringCondition NameCondition { get; set; }

        public string EpdNumber { get; set; }
        public QueryStringCondition EpdNumberCondition { get; set; }

        public string ProductGroupID { get; set; }
        public QueryStringCondition ProductGroupIDCondition { get; set; }

        public string Info1 { get; set; }
        public QueryStringCondition Info1Condition { get; set; }

        public string Info2 { get; set; }
        public QueryStringCondition Info2Condition { get; set; }

        public string Info3 { get; set; }
        public QueryStringCondition Info3Condition { get; set; }

        public string Info4 { get; set; }
        public QueryStringCondition Info4Condition { get; set; }

        public string Info5 { get; set; }
        public QueryStringCondition Info5Condition { get; set; }

        public string Gtin { get; set; }

        public QueryStringCondition GtinCondition { get; set; }

        /// <summary>
        /// Read-only, so the operator cannot change after construction.
        /// </summary>
        public QueryOperator QueryOperator { get; }

        public bool OnlyFavorite { set; get; }

    }

}
