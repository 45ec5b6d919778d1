/*
 * A field definition that also carries its current value as a string.
 */
namespace Syvidex.Data
{
    public interface IField : IFieldDefinition
    {
		string Value { get; set; }
    }
}
