/*
 * Produces insert, update and select statement text. IDatabase.Insert and Update each take one.
 */
namespace Syvidex.Data
{
	public interface IQueryBuilder
	{
		string GetInsertStatement();
		string GetUpdateStatement();
		string GetSelectStatement();
	}
}
