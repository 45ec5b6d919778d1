/*
 * Ties a product to a stock location, given as a location string plus an optional stock ID or
 * stock group ID. It also holds an integer LocationFlag, a description, and optional minimum and
 * maximum stock quantities.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class ProductStockLocationLink
    {
        public int ID { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public string ProductID { get; set; }

        public string StockLocation { get; set; }

        public int? StockID { get; set; }

        public int? StockGroupID { get; set; }

        public int LocationFlag { get; set; }

        public string Description { get; set; }

        public double? StockMinQuantity { get; set; }

        public double? StockMaxQuantity { get; set; }
    }
}
