/*
 * Read-only name, description and DataType describing one field.
 */
namespace Syvidex.Data
{
    public interface IFieldDefinition
    {
		string Name { get; }
		string Description { get; }
		DataType DataType { get; }
    }
}
