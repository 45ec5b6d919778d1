/*
 * Builds a parameterized SELECT for a sqlite-net row type T, and can also run it. Callers add left
 * joins, filters, ordering and paging in any order. Build then puts together the DISTINCT select,
 * join clauses, WHERE group, ORDER BY, LIMIT and OFFSET. Filters go to one WhereBuilder, whose
 * arguments come back in placeholder order. Count wraps the same select and WHERE in a COUNT
 * subquery and leaves out ordering and paging. Table names come from each type's Table attribute,
 * and column names come from the member named in each selector expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;

namespace TorsaLin.Data.QueryBuilder
{
	public class QueryBuilder<T> where T : new()
	{
		readonly string _tableName;
		readonly List<string> _joins = new List<string>();
		/// <summary>
		/// Top-level filter group whose fragments are joined with AND; a nested WhereBuilder added
		/// through Where keeps its own operator inside its parentheses.
		/// </summary>
		WhereBuilder<T> _whereBuilder = new WhereBuilder<T>(QueryOperator.And);
		List<string> _orderBy;
		List<SortOrder> _orderByDir;
		int _take;
		int _skip;

		public QueryBuilder()
		{
			// T must carry a Table attribute, or GetCustomAttribute returns null and reading Name
			// throws.
			_tableName = typeof(T).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
		}

		public void LeftJoin<TInner>(
			Expression<Func<T, object>> outerKeySelector,
			Expression<Func<TInner, object>> innerKeySelector)
		{
			var innerTableName = typeof(TInner).GetTypeInfo()
				.GetCustomAttribute<TableAttribute>().Name;
			// Each selector must be a direct member access such as x => x.CustomerNumber; under
			// Func<T, object> a value-type member is wrapped in a conversion node, and this cast
			// then throws InvalidCastException.
			var outerColumnName = ((MemberExpression)outerKeySelector.Body).Member.Name;
			var innerColumnName = ((MemberExpression)innerKeySelector.Body).Member.Name;

			// For example, joining Address on its CustomerNumber appends " LEFT JOIN Address ON
			// Address.CustomerNumber = <T table>.<outer column>".
			_joins.Add(" LEFT JOIN " + innerTableName + " ON " + innerTableName + "." + innerColumnName + " = " + _tableName + "." + outerColumnName);
		}

		public void LeftJoin<TOuter, TInner>(
			Expression<Func<TOuter, object>> outerKeySelector,
			Expression<Func<TInner, object>> innerKeySelector)
		{
			var outerTableName = typeof(TOuter).GetTypeInfo()
				.GetCustomAttribute<TableAttribute>().Name;
			var innerTableName = typeof(TInner).GetTypeInfo()
				.GetCustomAttribute<TableAttribute>().Name;
			var outerColumnName = ((MemberExpression)outerKeySelector.Body).Member.Name;
			var innerColumnName = ((MemberExpression)innerKeySelector.Body).Member.Name;

			// This overload lets the join key sit on an already joined table rather than on T.
			_joins.Add(" LEFT JOIN " + innerTableName + " ON " + innerTableName + "." + innerColumnName + " = " + outerTableName + "." + outerColumnName);
		}

		public void Where<TTable>(WhereBuilder<TTable> where){
			_whereBuilder.Where (where);
		}

		public void Where(Expression<Func<T, string>> whereExpr, string value, QueryStringCondition condition)
		{
			_whereBuilder.Where(whereExpr, value, condition);
		}

		/// <summary>
		/// Overload resolution sends this to the generic WhereBuilder.Where&lt;TTable&gt;, so the
		/// column is qualified with TTable's table name, which lets a filter target a joined table.
		/// </summary>
		public void Where<TTable>(Expression<Func<TTable, string>> whereExpr, string value, QueryStringCondition condition)
		{
			_whereBuilder.Where(whereExpr, value, condition);
		}

		internal void WhereIn(Expression<Func<T, string>> whereExpr, IEnumerable<string> values)
		{
			_whereBuilder.WhereIn(whereExpr, values);
		}

		internal void WhereNotNull(Expression<Func<T, string>> whereExpr)
		{
			_whereBuilder.WhereNotNull(whereExpr);
		}

		public void OrderBy<TValue>(Expression<Func<T, TValue>> orderExpr, SortOrder sortOrder = SortOrder.Asc)
		{
			if (_orderBy == null)
				_orderBy = new List<string>();
			if (_orderByDir == null)
				_orderByDir = new List<SortOrder>();

			// The names and directions are kept in parallel lists whose indexes match, and Build
			// reads them by the same index.
			_orderBy.Add(((MemberExpression)orderExpr.Body).Member.Name);
			_orderByDir.Add(sortOrder);
		}

		/// <summary>
		/// Returns a range of entries.
		/// </summary>
		/// <param name="take">Returns only a number of entries.</param>
		/// <param name="skip">Starting with this entry.</param>
		public void TakeSkip(int take, int skip)
		{
			if (take < 0)
				throw new ArgumentException("Value cannot be a negative", "take");
			if (skip < 0)
				throw new ArgumentException("Value cannot be a negative", "skip");
			
			_take = take;
			_skip = skip;
			// SQLite accepts OFFSET only after a LIMIT, and a negative LIMIT means no limit, so
			// TakeSkip(0, 20) yields " LIMIT -1 OFFSET 20".
			if (_skip > 0 && _take == 0)
				_take = -1;
		}

		public QueryResult Build()
		{
			var arguments = new List<object>();
			// Only T's columns are selected, so a join matching several rows would repeat a row;
			// DISTINCT removes those repeats.
			string sql = "SELECT DISTINCT " + _tableName + ".* FROM " + _tableName;
			foreach (var j in _joins)
				sql += j;

		    // A null result means no filters were added, and then no WHERE clause is written.
		    var where = _whereBuilder.Build();
            if (where != null)
            {
                sql += " WHERE " + where.Sql;
                arguments.AddRange(where.Arguments);
            }

            if (_orderBy != null && _orderBy.Count > 0)
            {
                sql += " ORDER BY ";
                // Every column except the last gets a trailing ", ". The direction enum's member
                // name is written as is, so two entries give "ORDER BY Tbl.Name Asc, Tbl.ID Asc".
                for (int i = 0; i < _orderBy.Count - 1; i++)
                    sql += string.Format("{0}.{1} {2}, ", _tableName, _orderBy[i], _orderByDir[i]);
                sql += string.Format("{0}.{1} {2}", _tableName, _orderBy[_orderBy.Count - 1], _orderByDir[_orderByDir.Count - 1]);
            }

            if (_take != 0)
                sql += string.Format(" LIMIT {0}", _take);

            if (_skip != 0)
                sql += string.Format(" OFFSET {0}", _skip);
            
			return new QueryResult{
				Sql = sql,
				Arguments = arguments.ToArray()
			};
		}

		public QueryResult Count()
		{
			var arguments = new List<object>();
			// Ordering, LIMIT and OFFSET are left out, so the count covers all matching distinct
			// rows rather than one page.
			string sql = "SELECT COUNT(*) FROM (SELECT DISTINCT " + _tableName + ".* FROM " + _tableName;
			foreach (var j in _joins)
				sql += j;

			var where = _whereBuilder.Build();
			if (where != null)
			{
				sql += " WHERE " + where.Sql;
				arguments.AddRange(where.Arguments);
			}

			sql += ")";

			return new QueryResult
			{
				Sql = sql,
				Arguments = arguments.ToArray()
			};
		}

		public IList<T> Query(SQLiteConnection db)
		{
			var r = Build();
			// Arguments are passed in the order their "?" placeholders appear in the SQL.
			return db.Query<T>(r.Sql, r.Arguments);
		}

		internal int Count(SQLiteConnection db)
		{
			var r = Count();
			return db.ExecuteScalar<int>(r.Sql, r.Arguments);
		}
	}
}
