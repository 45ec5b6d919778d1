using SQLite;
using System;
using System.Linq;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Local order header; navigation properties marked Ignore are filled in by the data layer.
    /// </summary>
    [Table("Order")]
    public class Order
    {
        /// <summary>
        /// Not a key; defaults to Guid.Empty until assigned.
        /// </summary>
        public Guid RowID { get; set; } = Guid.Empty;

        readonly Lazy<int> _orderLineCount;

        /// <summary>
        /// Line count is fetched lazily on first read of OrderLineCount and then cached for the
        /// object's lifetime.
        /// </summary>
        public Order()
        {
            // Captures ID when first evaluated, so reading OrderLineCount before the order is
            // inserted counts lines of ID 0, and later line changes are not reflected.
            _orderLineCount = new Lazy<int>(() => BusinessLayer.GetOrderLines(ID, OrderLineOrderBy.ID, OrderByDirection.Descending).Count);
        }

        /// <summary>
        /// Convenience constructor; still runs the default one so the lazy line count is set up.
        /// </summary>
        public Order(OrderType type)
            : this()
        {
            Type = type;
        }

        /// <summary>
        /// Order Id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Order Type (eg: Order/Advice)
        /// </summary>
        public OrderType Type { get; set; }
        /// <summary>
        /// Order Status
        /// </summary>
        public OrderStatus OrderStatus { get; set; }
        public SynchronizeStatus SynchronizeStatus { get; set; }

        /// <summary>
        /// Customer
        /// </summary>
        [Ignore]
        public Customer Customer { get; set; }
        /// <summary>
        /// Customer No
        /// </summary>
        public string CustomerNo { get; set; }
        /// <summary>
        /// Supplier
        /// </summary>
        [Ignore]
        public Supplier Supplier { get; set; }
        /// <summary>
        /// SupplierNo
        /// </summary>
        public string SupplierNo { get; set; }
        /// <summary>
        /// Place of order
        /// </summary>
        [Ignore]
        public Stock Stock { get; set; }
        /// <summary>
        /// StockId
        /// </summary>
        public string StockID { get; set; }
        public string OrderGroupID { get; set; }
        /// <summary>
        /// Order Delivery Type, mandatory
        /// </summary>
        public string OrderDeliveryTypeID { get; set; }
        /// <summary>
        /// External delivery address1 name
        /// </summary>
        public string DeliveryName { get; set; }
        /// <summary>
        /// External delivery address2 name
        /// </summary>
        public string DeliveryAddress1 { get; set; }
        /// <summary>
        /// External delivery address3 name
        /// </summary>
        public string DeliveryAddress2 { get; set; }
        /// <summary>
        /// External delivery address postcode
        /// </summary>
        public string DeliveryPostcode { get; set; }
        /// <summary>
        /// External delivery address city
        /// </summary>
        public string DeliveryCity { get; set; }

        /// <summary>
        /// Order Date
        /// </summary>
        public DateTime OrderDate
        {
            // Values are returned as local time; a UTC value is converted on read.
            get { return _orderDate.ToLocalTime(); }
            set
            {
                // Unspecified kind (as loaded from storage) is taken as local so ToLocalTime
                // leaves it unchanged.
                if (value.Kind == DateTimeKind.Unspecified)
                    _orderDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _orderDate = value;
            }
        }

        /// <summary>
        /// New orders default to the moment of construction.
        /// </summary>
        private DateTime _orderDate = DateTime.Now;

        /// <summary>
        /// Desired Delivery Date
        /// </summary>
        public DateTime DeliveryDate
        {
            // Same local-time rule as OrderDate.
            get { return _deliveryDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Unspecified)
                    _deliveryDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _deliveryDate = value;
            }
        }
        /// <summary>
        /// Defaults to construction time, not a separate delivery date.
        /// </summary>
        private DateTime _deliveryDate = DateTime.Now;

        /// <summary>
        /// Order Reference (Order instruction)
        /// </summary>
        public string Reference { get; set; }
        public string DeliveryReference { get; set; }
        public string ExternalID { get; set; }

        /// <summary>
        /// Contact Id
        /// </summary>
        public string UserID { get; set; }
        /// <summary>
        /// District Id
        /// </summary>
        public string DistrictID { get; set; }
        /// <summary>
        /// Department Id
        /// </summary>
        public string DepartmentID { get; set; }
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
        /// <summary>
        /// Conditional Info 4
        /// </summary>
        public string Info4 { get; set; }
        /// <summary>
        /// Conditional Info 5
        /// </summary>
        public string Info5 { get; set; }

        /// <summary>
        /// Signature
        /// </summary>
        public byte[] Signature { get; set; }

        public string ContactName { get; set; }
        public string ContactEMail { get; set; }
        public string ContactPhone { get; set; }
        public string OrderName { get; set; }
        public string ProjectNumber { get; set; }
        public string ProjectGroupNumber { get; set; }

        /// <summary>
        /// Not a column; triggers a database query on first access.
        /// </summary>
        [Ignore]
        public int OrderLineCount
        {
            get { return _orderLineCount.Value; }
        }
    }
}
