/*
 * Records one stock movement: the product, its quantity, pieces and net weight, where the movement
 * took place, and the terminal, user and transaction option involved.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class StockTransaction
    {
        public string Batch { get; set; }
        public DateTime Created { get; set; }
        public DateTime? DurabilityDate { get; set; }
        public int ID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public DateTime Modified { get; set; }
        public double? NetWeight { get; set; }
        public string PalletNo { get; set; }
        public int? ParentID { get; set; }        
        public int? Pieces { get; set; }
        public string ProductID { get; set; }
        /// <summary>
        /// Unlike in StockBalance, Quantity and Pieces here are nullable, so a transaction can
        /// leave them out entirely.
        /// </summary>
        public double? Quantity { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        public int? StockID { get; set; }
        public string StockLocation { get; set; }
        public int? TerminalID { get; set; }
        public DateTime? TransactionDate { get; set; }
        /// <summary>
        /// TransactionLevel is a nullable byte, holding a value from 0 to 255 or null.
        /// TransactionOptionID has the same int type as TransactionOption.ID.
        /// </summary>
        public byte? TransactionLevel { get; set; }
        public int? TransactionOptionID { get; set; }
        public int? TransactionStatus { get; set; }
        public int? UserID { get; set; }
    }
}
