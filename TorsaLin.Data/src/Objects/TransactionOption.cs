/*
 * SQLite entity for TransactionOption rows whose equality and hashing use only ID, so two
 * instances with the same ID match in sets and dictionaries even when other fields differ.
 */
using SQLite;
using System;
using System.Collections.Generic;

namespace TorsaLin.Data.Objects
{
    [Table("TransactionOption")]
    public class TransactionOption : IEquatable<TransactionOption>
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string OptionNumber { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }

        public bool Equals(TransactionOption other)
        {
            if (ReferenceEquals(other, null)) return false;

            return EqualityComparer<string>.Default.Equals(ID, other.ID);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TransactionOption);
        }

        public override int GetHashCode()
        {
            // A null ID hashes to 0, matching Equals, which treats two null IDs as equal.
            return ID?.GetHashCode() ?? 0;
        }
    }
}
