/*
 * A parser whose behaviour is tuned through a named options collection.
 */
namespace Syvidex.Barcodes
{
	public interface IBarcodeParserWithOptions : IBarcodeParser
	{
		IVariableCollection Options { get; }
	}
}
