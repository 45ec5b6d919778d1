/*
 * Implements IAppConfiguration; ToIni always returns a fixed [RalveNix] section with one key,
 * whatever reader was given to the constructor.
 */
using System.Text;
using Syvidex.IO;

namespace TorsaLin
{
    public class RalveNixConfiguration : IAppConfiguration
    {
        public RalveNixConfiguration(IniReader ini)
        {
        }

        public string ToIni()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("[RalveNix]\r\nMustNotBeEmpty=Sorry");
            return stringBuilder.ToString();
        }
    }
}
