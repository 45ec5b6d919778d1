using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Syvidex.Data {
    /// <summary>
    /// Implements a low level class used to read query results. The class was created to simplify the access to the result columns.
    /// </summary>
    public class QueryReader : IQueryReader {

        #region Private Implementation

        /// <summary>
        /// Wrapped reader; this class owns it and disposes it in Dispose.
        /// </summary>
        private IDataReader reader;

        public QueryReader(IDataReader reader) {
            this.reader = reader;
        }

        #endregion

        #region IDataReader Members

        public void Dispose() {
            this.reader.Dispose();
        }

        /// <summary>
        /// Resolves a column name to its ordinal. Many providers throw from GetOrdinal for an
        /// unknown name, so the DataException below is only reached by readers that return -1.
        /// </summary>
        private int GetIndex(string name) {
            int index = this.reader.GetOrdinal(name);

            if (index > -1) {
                return index;
            } else {
                throw new DataException(string.Format("The field \"{0}\" does not exist in the data collection.", name));
            }
        }

        public bool Read() {
            return this.reader.Read();
        }

        public bool IsNull(string name) {
            return this.reader.IsDBNull(this.GetIndex(name));
        }

        /// <summary>
        /// Clears rows, then adds one column per reader field, so calling this on a table that
        /// already has those columns fails on the duplicate names. Every remaining row is consumed;
        /// the reader is left at its end.
        /// </summary>
        public void Fill(DataTable table) {
            table.Clear();

            foreach (var name in GetNames()) {
                table.Columns.Add(name, this.reader.GetFieldType(this.reader.GetOrdinal(name)));
            }

            while (this.Read()) {
                var row = table.NewRow();

                foreach (var name in GetNames()) {
                    // GetValue turns DBNull into null, and DataRow needs DBNull again for empty
                    // cells.
                    row[name] = this.GetValue(name) ?? DBNull.Value;
                }

                table.Rows.Add(row);
            }
        }

        #endregion

        #region IVariables Members

        /// <summary>
        /// Matches names ignoring case, while GetIndex relies on the reader's own GetOrdinal
        /// matching.
        /// </summary>
        public bool Contains(string name) {
            for (int i=0; i<this.reader.FieldCount; i++) {
                if (this.reader.GetName(i).Equals(name, StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }

        public int Count {
            get { return this.reader.FieldCount; }
        }

        public string[] GetNames() {
            var names = new List<String>();
            for (int j = 0; j < this.reader.FieldCount; j++) {
                names.Add(this.reader.GetName(j));
            }

            return names.ToArray();
        }

        /// <summary>
        /// The typed getters return a default instead of throwing on DBNull: false, DateTime ticks
        /// 0, 0.0, 0 or an empty string. Use IsNull to tell a real default from a missing value.
        /// </summary>
        public bool GetBoolean(string name) {
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return false;
            else
                return this.reader.GetBoolean(index);
        }

        public DateTime GetDateTime(string name) {
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return new DateTime(0);
            else
                return this.reader.GetDateTime(index);
        }

        public double GetDouble(string name) {
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return 0;
            else
                return this.reader.GetDouble(index);
        }

        /// <summary>
        /// Gets an integer.
        /// </summary>
        /// <remarks>
        /// <para>This method converts the underlying value to the base type int using <see cref="Convert.ToInt32(object)"/>.</para>
        /// </remarks>
        /// <param name="name">The name of the data value to retrieve.</param>
        /// <returns>An integer value for the field, or zero (0) if the value was DBNull.</returns>
        public int GetInteger(string name) {
            // Convert.ToInt32 accepts any convertible type, such as a long or decimal column, but
            // throws OverflowException when the value is out of the int range.
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return 0;
            else
                return Convert.ToInt32(this.reader.GetValue(index));
        }

        /// <summary>
        /// Gets a string.
        /// </summary>
        /// <param name="name">The name of the data value to retrieve.</param>
        /// <returns>A string on success, otherwise an empty string.</returns>
        /// <remarks>
        /// This method will safely return a string from any underlying data type. It will return an empty string if the data could not be cast as a string. 
        /// It is safe to call <see cref="this.IsNull(string)"/> before using this function, although it is not strictly required.
        /// If the data value is available it will return a string. If the value can not be cast to a string it will ignore it and return an empty string anyway.
        /// </remarks>
        /// <seealso cref="QueryReader.IsNull(string)"/>
        public string GetString(string name) {
            // Any non-null value is turned into text with ToString, so numbers and dates follow
            // the current culture.
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return string.Empty;
            else
                return this.reader.GetValue(index).ToString();
        }

        public object GetValue(string name) {
            var index = this.GetIndex(name);

            if (this.reader.IsDBNull(index))
                return null;
            else
                return this.reader.GetValue(index);
        }

        /// <summary>
        /// The reader is read-only, so assigning through the indexer always throws.
        /// </summary>
        public object this[string name] {
            get { return this.GetValue(name); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets an IEnumerator for all columns in the reader.
        /// </summary>
        /// <returns name="IEnumerator">An interface used for iterating over all fields in the reader.</returns>
        /// <seealso cref="IEnumerator"/>
        public IEnumerator GetEnumerator() {
            // Enumerates column names, not row values.
            return this.GetNames().GetEnumerator();
        }

        #endregion

    }
}
