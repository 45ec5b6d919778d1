/*
 * A typed wrapper for QueryScalar: null or DBNull gives default(T); otherwise the value is cast
 * directly, or converted with Convert.ChangeType to T or, for a Nullable<T>, to its underlying
 * type, so a long 5 requested as int? becomes 5.
 */
using System;

namespace Syvidex.Data {
  public static class IDatabaseExtensions {
    public static T QueryScalar<T>(this IDatabase database, string statement, params object[] args) {
			T result = default(T);
			object value = database.QueryScalar(statement, args);
			if (value != null && value != DBNull.Value) result = value is T ? (T)value : (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
			return result;
		}
  }

}
