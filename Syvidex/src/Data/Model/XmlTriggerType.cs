/*
 * Data operation a trigger fires on: insert, update or delete.
 */
namespace Syvidex.Data.Model
{
	public enum XmlTriggerType : int
	{
		None = 0,
		Insert,
		Update,
		Delete
	}
}
