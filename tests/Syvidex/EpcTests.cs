/*
 * Decodes EPC tag data from hex, checks its identity type and URN form, and requires ToHexString
 * to return the exact input.
 */
using Syvidex.Data.Epc;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class EpcTests
    {
        [Theory]
        [InlineData("3074257BF7194E4000001A85", EPC.IdentityType.SGTIN, "urn:epc:id:sgtin:0614141.812345.6789")]
        [InlineData("3114257BF400BC614E000000", EPC.IdentityType.SSCC, "urn:epc:id:sscc:0614141.0012345678")]
        public void HexString_RoundTrips(string hex, EPC.IdentityType type, string uri)
        {
            var epc = EPC.FromHexString(hex);

            Assert.Equal(type, epc.Type);
            Assert.Equal(uri, epc.ToUriString());
            Assert.Equal(hex, epc.ToHexString());
        }
    }
}
