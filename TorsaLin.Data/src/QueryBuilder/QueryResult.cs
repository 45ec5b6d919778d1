/*
 * Pairs SQL text with its positional arguments; the setters are internal to the assembly.
 */
namespace TorsaLin.Data.QueryBuilder
{
	public class QueryResult
	{
		public string Sql { get; internal set; }
		public object[] Arguments { get; internal set; }
	}
}
