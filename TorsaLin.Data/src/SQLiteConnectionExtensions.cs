/*
 * Loads a product by ID with its VAT group and image info attached, and adds string filter and
 * paging helpers to sqlite-net TableQuery. Where and WhereWildcard each build an expression tree
 * that calls a string method on the selected member, wrap it in a lambda over the selector's own
 * parameter, and pass it to TableQuery.Where. Where takes an explicit QueryStringCondition, while
 * WhereWildcard reads the condition from "*", "%" and "!" markers in the value itself. TakeSkip
 * applies only positive limits.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using TorsaLin.Data.Objects;
using SQLite;

namespace TorsaLin.Data
{

    internal static class SQLiteConnectionExtensions
    {
        internal static Product GetProductByID(this SQLiteConnection db, string id)
        {
            var product = db.Find<Product>(id);

            // The VAT group is looked up only when the product exists and has a VAT group ID, so
            // it can stay null.
            if (product?.VatGroupID != null)
                product.VatGroup = db.Find<VatGroup>(product.VatGroupID);

            if (product != null)
                product.ImageInfo = db.Find<ProductImageInfo>(product.ID) ?? ProductImageInfo.Empty;

            return product;
        }
    }

    internal static class TableQueryExtensions
    {
        internal static TableQuery<TSource> Where<TSource>(this TableQuery<TSource> source, Expression<Func<TSource, string>> keySelector, string filterValue, QueryStringCondition filterCondition)
        {
            // A null filter returns the query unchanged, while an empty string is still applied.
            if (filterValue == null)
                return source;

            Expression right = null;
            var valueConstant = Expression.Constant(filterValue);

            switch (filterCondition)
            {
                case QueryStringCondition.Contains:
                    right = Expression.Call(keySelector.Body, "Contains", null, valueConstant);
                    break;
                case QueryStringCondition.StartsWith:
                    right = Expression.Call(keySelector.Body, "StartsWith", null, valueConstant);
                    break;
                case QueryStringCondition.EndsWith:
                    right = Expression.Call(keySelector.Body, "EndsWith", null, valueConstant);
                    break;
                case QueryStringCondition.Equals:
                // Every other condition, including IgnoreLast and ExactMatchIgnoringZeros, falls
                // back to exact equality here, unlike WhereBuilder, which handles IgnoreLast and
                // ExactMatchIgnoringZeros itself and throws on an unknown condition.
                default:
                    right = Expression.Call(keySelector.Body, typeof(string).GetRuntimeMethod("Equals", new[] { typeof(object) }), valueConstant);
                    break;
            }

            var lambda = Expression.Lambda<Func<TSource, bool>>(right, keySelector.Parameters);
            return source.Where(lambda);
        }


        internal static TableQuery<TSource> WhereWildcard<TSource>(this TableQuery<TSource> source, Expression<Func<TSource, string>> keySelector, string filterValue)
        {
            Expression body;
            
            // filterValue must not be null, because StartsWith is called on it directly.
            if (filterValue.StartsWith("%"))
			{
				//use wildcard
				filterValue = "*" + filterValue.Substring(1);
			}
			
			if (filterValue.EndsWith("%"))
			{
				//use wildcard
				filterValue = filterValue.Substring(0, filterValue.Length - 1) + "*";
			}
			
            // "%abc%" is first rewritten to "*abc*" and then matched with Contains("abc"). A lone
            // "*" fails the length test and falls through to EndsWith(""), and "**" becomes
            // EndsWith("*").
            if (filterValue.StartsWith("*") && filterValue.EndsWith("*") && filterValue.Length >2)
            {
                //perform search of the contain
                Expression valueConstant = Expression.Constant(filterValue.Substring(1, filterValue.Length - 2));
                body = Expression.Call(keySelector.Body, "Contains", null, valueConstant);
            }
            else if (filterValue.StartsWith("*"))
            {
                Expression valueConstant = Expression.Constant(filterValue.Substring(1));
                body = Expression.Call(keySelector.Body, "EndsWith", null, valueConstant);
            }
            else if (filterValue.EndsWith("*"))
            {

                Expression valueConstant = Expression.Constant(filterValue.Substring(0, filterValue.Length - 1));
                body = Expression.Call(keySelector.Body, "StartsWith", null, valueConstant);
            }
            else if (filterValue.StartsWith("!"))
            {
                Expression valueConstant = Expression.Constant(filterValue.Substring(1));
                body = Expression.Call(keySelector.Body, "Contains", null, valueConstant);
                body = Expression.NotEqual(body, Expression.Constant(true));
            }
            else
            {
                Expression valueConstant = Expression.Constant(filterValue);
                body = Expression.Call(keySelector.Body, typeof(string).GetRuntimeMethod("Equals", new[] { typeof(object) }), valueConstant);
            }

            var lambda = Expression.Lambda<Func<TSource, bool>>(body, keySelector.Parameters);
            return source.Where(lambda);
        }

        internal static TableQuery<T> TakeSkip<T>(this TableQuery<T> query, int take, int skip)
        {
            // Zero or negative take and skip are ignored here, whereas QueryBuilder.TakeSkip
            // throws on negatives.
            if (take > 0)
                query = query.Take(take);

            if (skip > 0)
                query = query.Skip(skip);

            return query;
        }
    }
}
