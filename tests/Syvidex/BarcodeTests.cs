/*
 * Checks barcode parsing through an engine that tries its parsers in the order they were added,
 * and checks the static check-digit helpers of Barcode. Each test builds its own engine from
 * CreateEngine, so no parser state is shared between cases.
 */
using System;
using Syvidex.Barcodes;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class BarcodeTests
    {
        /// <summary>
        /// The order matters: GS1-128 comes first, then GTIN, and the default parser comes last so
        /// that text the others refuse still comes back as Product data.
        /// </summary>
        private static BarcodeParserEngine CreateEngine()
        {
            var engine = new BarcodeParserEngine();
            engine.Parsers.Add(new GS1128BarcodeParser());
            engine.Parsers.Add(new GtinBarcodeParser());
            engine.Parsers.Add(new DefaultBarcodeParser(BarcodeDataType.Product));
            return engine;
        }

        [Theory]
        [InlineData("]C1")]
        [InlineData("¨C1")]
        public void Gs1128_IsParsedThroughEngine(string aim)
        {
            // AIs 01, 17, 10 and 37 follow the symbology prefix, and the apostrophe ends the
            // variable-length batch so that 3710 is read as a count of 10.
            var data = CreateEngine().Parse(aim + "0107312345678909" + "17251231" + "10LOT42'" + "3710");

            Assert.Equal(BarcodeSymbology.GS1_128, data.BarcodeType);
            Assert.Equal("07312345678909", data.GetData(BarcodeDataType.Gtin));
            Assert.Equal(new DateTime(2025, 12, 31), data.GetData(BarcodeDataType.Durability));
            Assert.Equal("LOT42", data.GetData(BarcodeDataType.ManufacturingBatchNumber));
            Assert.Equal(10, data.GetData(BarcodeDataType.Pieces));
            // A day of 00 is the last day of the month.
            Assert.Equal(new DateTime(2024, 2, 29), CreateEngine().Parse(aim + "0107312345678909" + "17240200").GetData(BarcodeDataType.Durability));
        }

        [Fact]
        public void Gtin_WithValidCheckDigit_IsParsed_ElseFallsThrough()
        {
            var engine = CreateEngine();

            Assert.Equal("7312345678909", engine.Parse("7312345678909").GetData(BarcodeDataType.Gtin));
            // The correct last digit is 9, so the GTIN parser refuses this code and the default
            // parser takes it.
            var other = engine.Parse("7312345678908");
            Assert.False(other.Contains(BarcodeDataType.Gtin));
            Assert.Equal("7312345678908", other.GetData(BarcodeDataType.Product));
        }

        [Fact]
        public void CheckDigits()
        {
            // With weights 3 and 1 from the right these twelve digits sum to 101, so the check
            // digit is 9, and GetCheckSum returns the whole code with that digit appended.
            Assert.Equal("7312345678909", Barcode.GetCheckSum("731234567890"));
            Assert.Equal('4', Barcode.CalculateCheckSum("9638507"));
            Assert.True(Barcode.IsValidCheckSum("96385074"));
            Assert.False(Barcode.IsValidCheckSum("96385075"));
            Assert.Throws<Exception>(() => Barcode.CalculateCheckSum("12A4"));
            Assert.Equal(BarcodeSymbology.None, Barcode.Identify("]C"));
        }
    }
}
