using System;
using System.Collections;
using System.Collections.Generic;

namespace Syvidex
{
    /// <summary>
    /// Serves as a base class for implementing a value collection.
    /// </summary>
    public abstract class ValueCollectionBase : IValues
    {
        /// <summary>
        /// When overridden the count of values in this collection.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Gets the object at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the value to retrieve.</param>
        /// <returns>An object representing the value at the specified index.</returns>
        public abstract object this[int index] { get; }

        /// <summary>
        /// Returns an instance of a value enumerator.
        /// </summary>
        /// <returns>An instance of a value enumerator.</returns>
        public abstract IEnumerator<object> GetEnumerator();

        /// <summary>
        /// Gets a value indicating whether the value at the specified index is null.
        /// </summary>
        /// <param name="index">An index into this value collection.</param>
        /// <returns>true if the value at the specified index is null; otherwise, false.</returns>
        public bool IsNull(int index)
        {
            return (GetValue(index) == null);
        }

        /// <summary>
        /// Gets a value by column number as a System.Boolean type.
        /// </summary>
        public bool GetBoolean(int index)
        {
            // Convert handles native and IConvertible values; null gives false. When Convert
            // throws, the string form goes to the parse helper. An out-of-range index also lands
            // here, because GetValue runs inside the try.
            try
            {
                return Convert.ToBoolean(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseBoolean(
                        GetString(index)
                    );
            }
        }

        /// <summary>
        /// Gets a value by column number as the supported System.DateTime type.
        /// </summary>
        public DateTime GetDateTime(int index)
        {
            // Convert.ToDateTime(null) returns DateTime.MinValue without reaching the fallback.
            try
            {
                return Convert.ToDateTime(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseDateTime(
                        GetString(index)
                    );
            }
        }

        /// <summary>
        /// Gets a value by column number as a System.Double type.
        /// </summary>
        public double GetDouble(int index)
        {
            // A null value converts to 0.
            try
            {
                return Convert.ToDouble(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseDouble(
                    GetString(index)
                );
            }
        }

        /// <summary>
        /// Gets a value by column number as a System.Int32 type.
        /// </summary>
        public int GetInteger(int index)
        {
            try
            {
                return Convert.ToInt32(
                        GetValue(index));
            }
            catch
            {
                return Function.ParseInteger(
                        GetString(index)
                    );
            }
        }

        /// <summary>
        /// Gets a value by column number as a System.String type.
        /// </summary>
        public string GetString(int index)
        {
            try
            {
                // Convert.ToString(null) returns "". Any exception, including a bad index, also
                // yields "", so typed getters never throw for a bad index. IsNull does throw.
                return Convert.ToString(
                    GetValue(index)
                );
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the value at the specified index.
        /// </summary>
        public object GetValue(int index)
        {
            return this[index];
        }

        /// <summary>
        /// The non-generic enumeration forwards to the typed enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Represents a collection of dynamic values.
    /// </summary>
    public class ValueCollection : List<object>, IValues
    {
        /// <summary>
        /// Gets a value indicating whether the value at the specified index is null.
        /// </summary>
        /// <param name="index">An index into this value collection.</param>
        /// <returns>true if the value at the specified index is null; otherwise, false.</returns>
        public bool IsNull(int index)
        {
            // This follows the same conversion rules as ValueCollectionBase, backed by List
            // indexing.
            return (GetValue(index) == null);
        }
        /// <summary>
        /// Gets a value by column number as a System.Boolean type.
        /// </summary>
        public bool GetBoolean(int index)
        {
            try
            {
                return Convert.ToBoolean(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseBoolean(
                        GetString(index)
                    );
            }
        }

        /// <summary>
        /// Gets a value by column number as the supported System.DateTime type.
        /// </summary>
        public DateTime GetDateTime(int index)
        {
            try
            {
                return Convert.ToDateTime(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseDateTime(
                        GetString(index)
                    );
            }
        }
        /// <summary>
        /// Gets a value by column number as a System.Double type.
        /// </summary>
        public double GetDouble(int index)
        {
            try
            {
                return Convert.ToDouble(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseDouble(
                    GetString(index)
                );
            }
        }

        /// <summary>
        /// Gets a value by column number as a System.Int32 type.
        /// </summary>
        public int GetInteger(int index)
        {
            try
            {
                return Convert.ToInt32(
                        GetValue(index)
                    );
            }
            catch
            {
                return Function.ParseInteger(
                        GetString(index)
                    );
            }
        }
        /// <summary>
        /// Gets a value by column number as a System.String type.
        /// </summary>
        public string GetString(int index)
        {
            try
            {
                return Convert.ToString(
                    GetValue(index)
                );
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the value at the specified index.
        /// </summary>
        public object GetValue(int index)
        {
            // The List indexer throws for a bad index. The typed getters catch this; IsNull and
            // direct calls do not.
            return base[index];
        }
    }

}
