/*
 * Holds transaction criteria: type, plus an optional nullable synchronize status and level, and a
 * product ID.
 */
namespace TorsaLin.Data
{
    public class TransactionQuery
    {
        public TransactionType TransactionType { get; set; }

        public SynchronizeStatus? SynchronizeStatus { get; set; }

        public string ProductID { get; set; }

        public byte? Level { get; set; }
    }
}
