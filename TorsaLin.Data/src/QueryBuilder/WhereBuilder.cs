/*
 * Collects filter fragments on one or more tables and joins them into one parenthesized group
 * using the operator given at construction. Each Where call turns a member selector into
 * "Table.Column", takes the table name from the Table attribute, and adds a fragment with "?"
 * placeholders and its arguments. A nested builder can be added as a single fragment, which lets
 * AND and OR groups be mixed. Build returns null when nothing was added, and otherwise returns the
 * combined SQL with the arguments in fragment order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;

namespace TorsaLin.Data.QueryBuilder
{
	public class WhereBuilder<T>
	{
		readonly QueryOperator _operator;
        List<QueryResult> _where = new List<QueryResult>();

		public WhereBuilder(QueryOperator queryOperator)
		{
			_operator = queryOperator;
		}

		public void Where(Expression<Func<T, string>> whereExpr, string value, QueryStringCondition condition)
		{
			this.Where<T>(whereExpr, value, condition);
		}

		public void Where<TTable>(Expression<Func<TTable, bool>> whereExpr, bool value)
		{
			var tableName = typeof(TTable).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
			var fieldName = ((MemberExpression)whereExpr.Body).Member.Name;

			// The flag is matched as the string "1" or "0" with exact equality.
			this.Where(tableName, fieldName, value ? "1" : "0", QueryStringCondition.Equals);
		}

		public void Where<TTable>(Expression<Func<TTable, string>> whereExpr, string value, QueryStringCondition condition)
		{
			// A null value adds no fragment, so unset criteria impose no filter, while an empty
			// string still filters for equality with "".
			if (value == null)
				return;

			var tableName = typeof(TTable).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
			var fieldName = ((MemberExpression)whereExpr.Body).Member.Name;

			this.Where(tableName, fieldName, value, condition);
		}

		private void Where(string tableName, string fieldName, string value, QueryStringCondition condition)
		{
			if (value == null)
				return;

			string sql = tableName + "." + fieldName;

			switch (condition)
			{
				case QueryStringCondition.Contains:
					// The value's own "%" and "_" still act as LIKE wildcards, and SQLite's LIKE
					// ignores ASCII case by default, while "=" does not.
					sql += " LIKE ('%' || ? || '%')";
					break;
				case QueryStringCondition.EndsWith:
					sql += " LIKE ('%' || ?)";
					break;
				case QueryStringCondition.Equals:
					sql += " = ?";
					break;
				case QueryStringCondition.StartsWith:
					sql += " LIKE (? || '%')";
					break;
                // The last character of the value becomes a one-character wildcard: "12345"
                // becomes pattern "1234_", which matches "12349" but not "1234" or "123456". An
                // empty value stays empty and matches any one-character column value.
                case QueryStringCondition.IgnoreLast:
                    sql += " LIKE (? || '_')";
                    if (value.Length > 0)
                        value = value.Substring(0, value.Length - 1);
                    break;
                // A value made only of zeros trims to empty, so "0", "000" and an empty column
                // value all match each other.
                case QueryStringCondition.ExactMatchIgnoringZeros:
                    // Leading zeros are ignored on both sides: "00123" matches "123".
                    sql = "LTRIM(" + sql + ", '0') = LTRIM(?, '0')";
                    break;
				default:
					throw new ArgumentException(string.Format("Unknown query string condition: {0}", condition), "condition");
			}

			_where.Add(new QueryResult { Sql = sql, Arguments = new object[] { value } });
		}

		internal void WhereIn<TTable>(Expression<Func<TTable, string>> whereExpr, IEnumerable<string> values)
		{
			if (values == null)
				return;

			// A null list adds nothing, but an empty list throws.
			if (values.Count() == 0)
				throw new ArgumentException("List of values is empty", "values");

			var tableName = typeof(TTable).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
			var fieldName = ((MemberExpression)whereExpr.Body).Member.Name;
			// One "?" per value, so three values give "IN (?,?,?)"; values is enumerated three
			// times and must yield the same items each time.
			var placeholders = string.Join(",", Enumerable.Range(0, values.Count()).Select(x => '?'));

			var result = new QueryResult {
				Sql = tableName + "." + fieldName + " IN (" + placeholders + ")",
				Arguments = values.ToArray()
			};
			_where.Add(result);
		}
        internal void WhereNotNull<TTable>(Expression<Func<TTable, string>> whereExpr)
        {
            var tableName = typeof(TTable).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
            var fieldName = ((MemberExpression)whereExpr.Body).Member.Name;
            var result = tableName + "." + fieldName + " NOT NULL";
            // An empty argument array keeps Build's AddRange working for a fragment with no
            // placeholders.
            _where.Add(new QueryResult { Sql = result, Arguments = new object[0]});
        }

        public void Where<TTable>(WhereBuilder<TTable> where)
        {
            var result = where.Build();
            // An inner builder with no fragments returns null and is skipped, so no "()" is
            // written.
            if (result != null)
                _where.Add(result);
        }

		public QueryResult Build()
		{
            if (_where.Count == 0)
                return null;

			string sql = string.Empty;
            List<object> arguments = new List<object>();
            // Two fragments under OR give "(A.x = ?) OR (A.y LIKE (? || '%'))", and every fragment
            // is wrapped so its own operators keep their grouping.
            string seperator = _operator == QueryOperator.And ? ") AND (" : ") OR (";
			sql = "(" + string.Join(seperator, _where.Select(x => x.Sql)) + ")";
            foreach (var where in _where)
                arguments.AddRange(where.Arguments);
            return new QueryResult { Sql = sql, Arguments = arguments.ToArray()};
		}
	}
}
