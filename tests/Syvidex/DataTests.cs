/*
 * Unit tests for the data layer. They check that a packet survives being turned into bytes and
 * back, that the query builder renders SQL text with quoting and NULL handling, and that the
 * terminal configuration parser reads a small XML document into sections, groups and variables
 * while collecting warnings.
 */
using System.IO;
using Syvidex.Data;
using Syvidex.Data.TerminalConfiguration.Parser;
using Syvidex.IO;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class DataTests
    {
        [Fact]
        public void DataPacket_RoundTrips()
        {
            var packet = new DataPacket(DataPacketType.Request) { Data = new byte[] { 1, 2, 3 } };
            packet.Parameters.Add("cmd", "login");
            packet.Parameters.Add("user", "ann");

            // ToArray followed by FromArray must restore the type, the parameters and the payload
            // bytes.
            var copy = DataPacket.FromArray(packet.ToArray());

            Assert.Equal(DataPacketType.Request, copy.Type);
            Assert.Equal("login", copy.Parameters.GetString("cmd"));
            Assert.Equal("ann", copy.Parameters.GetString("user"));
            Assert.Equal(new byte[] { 1, 2, 3 }, copy.Data);
            // A packet built with the default constructor comes back with no flags set.
            Assert.Equal(DataPacketFlags.None, DataPacket.FromArray(new DataPacket().ToArray()).Flags);
        }

        [Fact]
        public void QueryBuilder_Statements()
        {
            var select = new QueryBuilder("Customer");
            select.Wheres.Add("ID", 7);
            // A numeric where-value is rendered without quotes.
            Assert.Equal("SELECT * FROM [Customer] WHERE [ID]=7", select.GetSelectStatement());

            var insert = new QueryBuilder("Customer");
            insert.Fields.Add("Name", "O'Hara");
            insert.Fields.Add("Note", (string)null);
            insert.Fields.Add(new Field("Code", "A1"));
            // Quotes inside a string value are doubled, so O'Hara becomes 'O''Hara', and a null
            // string becomes NULL. The Field built directly is expected to appear as A1 with no
            // quotes.
            Assert.Equal("INSERT [Customer] ([Name],[Note],[Code]) VALUES ('O''Hara',NULL,A1)", insert.GetInsertStatement());

            // An insert with no fields is expected to throw.
            Assert.ThrowsAny<System.Exception>(() => new QueryBuilder("Customer").GetInsertStatement());
            // A null value is expected to read back as a DateTime of zero ticks.
            Assert.Equal(new System.DateTime(0), new Field("When") { Value = null }.DateTimeValue);
        }

        [Fact]
        public void TerminalConfigurationParser_ReadsSmallDocument()
        {
            // The third variable repeats the first id with only a change of case, and the last
            // section has a type other than System or Module. The assertions expect two variables
            // and two warnings.
            var xml = "<Root xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>" +
                "<Configuration><ModuleSectionName>Mods</ModuleSectionName></Configuration>" +
                "<Section type='System' id='System' label='System'><Group label='General'>" +
                "<Variable id='Copies' label='Copies' xsi:type='Integer' default='1'/>" +
                "<Variable id='Mode' label='Mode' xsi:type='Enum'><Value value='a' label='A'/></Variable>" +
                "<Variable id='copies' label='Again' xsi:type='Integer'/>" +
                "</Group></Section>" +
                "<Section type='Module' id='Scan' label='Scan'/>" +
                "<Section type='Bogus' id='X' label='X'/>" +
                "</Root>";
            var parser = new TerminalConfigurationParser();
            parser.Parse(new StringReader(xml));

            Assert.Equal("Mods", parser.ModuleSectionName);
            var variables = parser.SystemSections[0].Groups[0].Variables;
            Assert.Equal(2, variables.Count);
            Assert.Equal(VariableType.Integer, variables[0].Type);
            Assert.Equal("1", variables[0].Default);
            Assert.Equal("a", variables[1].EnumValues[0].Value);
            Assert.Equal("Scan", parser.Modules[0].ID);
            Assert.Equal(2, parser.Warnings.Length);
        }
    }
}
