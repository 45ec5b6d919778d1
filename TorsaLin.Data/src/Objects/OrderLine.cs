/*
 * Represents one line of an order, linked to its parent by OrderID. It carries a product ID, a
 * quantity, an optional unit price and discount, a unit, a date and info fields. SumPrice_ and the
 * SumPrice property compute the same discounted total. SumPrice is marked Ignore, so it is
 * calculated on each read and never stored as a column.
 */
using System;
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("OrderLine")]
    public class OrderLine
    {
        /// <summary>
        /// Defaults to the creation time, so an unset line date is the moment the object was built.
        /// </summary>
        private DateTime _orderLineDate = DateTime.Now;

        /// <summary>
        /// Line Id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Parent Order Id
        /// </summary>
        public int OrderID { get; set; }
        /// <summary>
        /// Product
        /// </summary>
        [Ignore]
        public Product Product { get; set; }
        /// <summary>
        /// Product Id
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Quantity
        /// </summary>
        public double Quantity { get; set; }
        /// <summary>
        /// Unit Price
        /// </summary>
        public double? Price { get; set; }
        /// <summary>
        /// Discount Percentage, can be NULL
        /// </summary>
        public double? DiscountPercentage { get; set; }
        public string UnitID { get; set; }
        public DateTime OrderLineDate 
        { 
            get { return _orderLineDate.ToLocalTime(); } 
            set
            {
                // An Unspecified value is marked Local; otherwise ToLocalTime in the getter would
                // read it as UTC and shift it by the zone offset.
                if (value.Kind == DateTimeKind.Unspecified)
                    _orderLineDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _orderLineDate = value;
            }
        }
        /// <summary>
        /// Conditional Info 1
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Conditional Info 2
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Conditional Info 3
        /// </summary>
        public string Info3 { get; set; }
        public string OrderLineOptionID { get; set; }

        /// <summary>
        /// Not persisted; only OrderLineOptionID is stored in the table.
        /// </summary>
        [Ignore]
        public OrderLineOption OrderLineOption { get; set; }

        public double SumPrice_()
        {
            // A missing price counts as 0 and a missing discount as 0%, so a line without a price
            // totals 0 and a line without a discount is undiscounted.
            double price = 0;
            double discount = 0;
            if (Price.HasValue) price = Price.Value;
            if (DiscountPercentage.HasValue) discount = DiscountPercentage.Value;
           
            // For example, price 10, quantity 3 and discount 25 give 10 * 3 * (75 / 100) = 22.5. A
            // discount above 100 makes the total negative.
            return price * Quantity * ((100 - discount)/100);
        }

        /// <summary>
        /// Sum of Price * Quantity
        /// </summary>
        [Ignore]
        public double SumPrice
        {
            get
            {
                double price = 0;
                double discount = 0;
                if (Price.HasValue) price = Price.Value;
                if (DiscountPercentage.HasValue) discount = DiscountPercentage.Value;

                // Uses the same formula as SumPrice_. For example, price 4, quantity 5 and no
                // discount give 4 * 5 * 1 = 20.
                return price * Quantity * ((100 - discount) / 100);
            }
        }
    }
}
