/*
 * Exercises the text helpers: quote-aware tokenizing, key/value parsing, INI reading and two
 * template scripts, with each test using fresh instances.
 */
using Syvidex;
using Syvidex.IO;
using Syvidex.Scripting;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class TextTests
    {
        [Fact]
        public void StringTokenizer_KeepsQuotedSeparators()
        {
            // The quotes are stripped but the comma inside them is kept, and the two adjacent
            // commas yield an empty token.
            var tk = new StringTokenizer("\"a, b\",c,,\"d\"", ",", '"');

            Assert.Equal("a, b", tk.GetNext());
            Assert.Equal("c", tk.GetNext());
            Assert.Equal("", tk.GetNext());
            Assert.Equal("d", tk.GetNext());
            Assert.True(tk.EndReached);
        }

        [Fact]
        public void VariableCollection_Parse()
        {
            // Key lookups ignore case, and spaces around the equals sign are trimmed.
            var vc = VariableCollection.Parse("RequireAim=false\r\nMinLength = 12\r\nFunctionCharacter1=29");
            Assert.False(vc.GetBoolean("requireaim"));
            Assert.Equal(12, vc.GetInteger("MinLength"));
            Assert.Equal("29", vc.GetString("FunctionCharacter1"));

            // Only the first equals sign splits a pair; removing an absent key does nothing, and
            // removing A drops a, which leaves only b.
            var pairs = VariableCollection.Parse("a=1;b=x=y", ";", "=");
            Assert.Equal("x=y", pairs.GetString("b"));
            pairs.Remove("missing");
            pairs.Remove("A");
            Assert.Equal(1, pairs.Count);
        }

        [Fact]
        public void IniReader_SectionsAndTypedReads()
        {
            var ini = IniReader.FromString("; comment\r\n[System]\r\nCount = 5\r\nRate=2,5\r\nOn=true\r\nWhen=2024-03-04T10:20:30\r\n# note\r\n[Other]\r\nName=x");

            // The comment before the first header belongs to no section, while the hash line comes
            // back as a raw line of System.
            Assert.Equal(new[] { "Count = 5", "Rate=2,5", "On=true", "When=2024-03-04T10:20:30", "# note" }, ini.ReadSection("system"));
            Assert.Equal(5, ini.ReadInt32("System", "count"));
            // The value is written with a comma, yet it reads as 2.5.
            Assert.Equal(2.5, ini.ReadDouble("System", "Rate"));
            Assert.True(ini.ReadBoolean("System", "On"));
            Assert.Equal(new System.DateTime(2024, 3, 4, 10, 20, 30), ini.ReadDateTime("System", "When"));
            Assert.Equal("x", ini.ReadString("Other", "Name"));
            Assert.Equal("", ini.ReadString("Other", "Missing"));
            Assert.Equal(7, ini.ReadInt32("None", "Count", 7));
            Assert.Empty(ini.ReadSection("None"));
        }

        [Fact]
        public void LineScript_VariablesAndMacros()
        {
            var script = new LineScript(true);
            script.Variables.Add("name", "ann");

            // Arguments are split by semicolons: PADLEFT pads 7 to width 3 with 0, and IF picks x
            // because name equals ann.
            Assert.Equal("ANN 007 x", script.Parse("@UPPER($name) @PADLEFT(7;3;0) @IF($name;ann;x;y)"));
            Assert.Equal("#ERR#", script.Parse("@FDATE(;d)"));
        }

        [Fact]
        public void SimpleScript_ReplacesIdentifiers()
        {
            var script = new SimpleScript(new Variable("name", "Ann"), new Variable("n", 5));
            script.UnknownIdentifier += (s, e) => e.Value = "?" + e.Identifier;

            // A doubled opening brace is written as a single brace, and the unknown name is filled
            // in by the UnknownIdentifier handler.
            Assert.Equal("Ann has 005 {x} ?other", script.Parse("{name} has {n:000} {{x} {other}"));
        }
    }
}
