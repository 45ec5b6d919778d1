/*
 * Database access contracts. IDatabaseOperations covers statements, inserts and updates from an
 * IQueryBuilder, queries returning an IQueryReader, IDataReader, DataTable or scalar, and
 * transactions.
 */
using System.Data;

namespace Syvidex.Data
{
	/// <summary>
	/// Adds Open and Close, and redeclares every IDatabaseOperations member, so one set of methods
	/// in an implementation satisfies both interfaces.
	/// </summary>
	public interface IDatabase : IDatabaseOperations
	{
		void Open();
		void Close();

		void Execute(string statement, params object[] args);
		void Insert(IQueryBuilder queryBuilder);
		void Update(IQueryBuilder queryBuilder);

		IQueryReader Query(string statement, params object[] args);
		IDataReader QueryReader(string statement, params object[] args);
		DataTable QueryTable(string statement, params object[] args);

		object QueryScalar(string statement, params object[] args);

		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
	}

	public interface IDatabaseOperations
	{
		void Execute(string statement, params object[] args);
		void Insert(IQueryBuilder queryBuilder);
		void Update(IQueryBuilder queryBuilder);

		IQueryReader Query(string statement, params object[] args);
		IDataReader QueryReader(string statement, params object[] args);
		DataTable QueryTable(string statement, params object[] args);

		object QueryScalar(string statement, params object[] args);

		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
	};
}
