/*
 * Builds a barcode parser engine from terminal settings. GetParserConfigurations reads on/off
 * flags and option values for the GS1-128 and GTIN parsers and turns each enabled one into a
 * configuration. CreateEngine resolves each configuration's type name against the registered
 * types, creates an instance by reflection and copies its option text into the parser. A parser
 * for the given default data type is appended last. Parsers are added in the order GS1-128, GTIN,
 * then default.
 */
using TorsaLin.Barcode;
using Syvidex.Barcodes;
using System;
using System.Collections.Generic;
using System.Text;

namespace TorsaLin.Barcode
{
	public class BarcodeParserManager
	{
		/// <summary>
		/// Registered parser types; a configuration's TypeName must equal one of their FullName
		/// values exactly, or it cannot be created.
		/// </summary>
		List<Type> types;

		public BarcodeParserManager()
		{
			types = new List<Type>();
			types.Add(typeof(Syvidex.Barcodes.DefaultBarcodeParser));
			types.Add(typeof(Syvidex.Barcodes.GS1128BarcodeParser));
			types.Add(typeof(Syvidex.Barcodes.GtinBarcodeParser));
		}

		/// <summary>
		/// Only parsers whose flag is true produce a configuration, so with no flags set the result
		/// is empty. With the defaults, GS1-128 options read
		/// "FunctionCharacter1=29\r\nRequireAim=true\r\nEnableQRCode=false\r\nMinLength=20\r\n",
		/// one Name=value pair per line.
		/// </summary>
		private ParserConfiguration[] GetParserConfigurations()
		{
			var parsers = new List<ParserConfiguration>();
			ParserConfiguration parser = null;

			// GS1-128
			if (TerminalConfiguration.System.GetBoolean("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser", false))
			{
				parser = new ParserConfiguration();
				parser.TypeName = "Syvidex.Barcodes.GS1128BarcodeParser";
				parser.Enabled = true;

				parser.Options = "FunctionCharacter1=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.FunctionCharacter1", "29") + "\r\n";
				parser.Options += "RequireAim=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.RequireAim", "true") + "\r\n";
				parser.Options += "EnableQRCode=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.EnableQRCode", "false") + "\r\n";
				parser.Options += "MinLength=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.MinLength", "20") + "\r\n";

				parsers.Add(parser);
			}

			// GTIN
			if (TerminalConfiguration.System.GetBoolean("BarcodeParser.Syvidex.Barcodes.GtinBarcodeParser", false))
			{
				parser = new ParserConfiguration();
				parser.TypeName = "Syvidex.Barcodes.GtinBarcodeParser";
				parser.Enabled = true;

				parser.Options = "EnableGtin8=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GtinBarcodeParser.EnableGtin8", "false") + "\r\n";
				parser.Options += "EnableGtin12=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GtinBarcodeParser.EnableGtin12", "false") + "\r\n";
				parser.Options += "EnableGtin13=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GtinBarcodeParser.EnableGtin13", "true") + "\r\n";
				parser.Options += "EnableGtin14=" + TerminalConfiguration.System.GetString("BarcodeParser.Syvidex.Barcodes.GtinBarcodeParser.EnableGtin14", "true") + "\r\n";

				parsers.Add(parser);
			}

			return parsers.ToArray();
		}

		/// <summary>
		/// The match is exact and case-sensitive; an unknown name throws, and CreateEngine catches
		/// that and skips the configuration.
		/// </summary>
		private Type GetBarcodeParserType(string name)
		{
			foreach (Type type in types)
				if (type.FullName.Equals(name)) return type;

			throw new Exception("The spesified barcode parser type is not defined.");
		}

		public BarcodeParserEngine CreateEngine(BarcodeDataType defaultdatatype)
		{
			BarcodeParserEngine engine = new BarcodeParserEngine();

			#region Add parsers

			foreach (ParserConfiguration configuration in GetParserConfigurations())
				if (configuration.Enabled)
				{
					// An exception ends work on this configuration only, and the loop goes on with
					// the next one. A parser that fails while its options load has already been
					// added to the engine.
					try
					{
						var parser = Activator.CreateInstance(GetBarcodeParserType(configuration.TypeName));

						if (parser is IBarcodeParser)
						{
							engine.Parsers.Add((IBarcodeParser)parser);

							// Options are copied only into parsers that accept them and only when
							// there is option text; each parsed variable's name and value becomes
							// one entry.
							if (parser is IBarcodeParserWithOptions && !string.IsNullOrEmpty(configuration.Options))
							{
								var options = Syvidex.VariableCollection.Parse(configuration.Options);

								foreach (Syvidex.Variable variable in options)
									((IBarcodeParserWithOptions)parser).Options.Add(variable.Name, variable.Value);
							}
						}
					}
					catch
					{
						// do nothing
					}
				}

			#endregion Add parsers

			#region Add default parser

			// BarcodeDataType.None means no default parser is added at all.
			if (defaultdatatype != BarcodeDataType.None)
				engine.Parsers.Add(new DefaultBarcodeParser(defaultdatatype));

			#endregion Add default parser

			return engine;
		}

		#region Classes

		/// <summary>
		/// Holds one parser's settings between reading the terminal configuration and creating the
		/// engine.
		/// </summary>
		private class ParserConfiguration
		{
			public bool Enabled;
			public string TypeName = string.Empty;
			public string Options = string.Empty;
		}

		#endregion Classes
	}

}
