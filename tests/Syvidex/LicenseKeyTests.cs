/*
 * Checks that LicenseKey.Parse throws a plain Exception whose message separates a checksum failure
 * from a wrong number of groups.
 */
using System;
using Syvidex.Licensing;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class LicenseKeyTests
    {
        [Theory]
        [InlineData("LXT1-0000-0001-ABCD-0000", "Invalid licence key check sum.")]
        [InlineData("LXT1-0000-0001-ABCD", "Invalid licence key format.")]
        public void Parse_RefusesBadKey(string key, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => LicenseKey.Parse(key)).Message);
        }
    }
}
