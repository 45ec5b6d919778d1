/*
 * Named stages, from First to Last, with which a script is tagged.
 */
namespace Syvidex.Data.Model
{
	public enum XmlScriptContext : int
	{
		None = 0,
		First,
		AfterTables,
		AfterConstraints,
		AfterTriggers,
		AfterFunctions,
		AfterProcedures,
		Last
	}
}
