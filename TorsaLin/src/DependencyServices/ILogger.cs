/*
 * Platform logging hook that takes one LogEvent from TorsaLin.Utils.
 */
using TorsaLin.Utils;

namespace TorsaLin.DependencyServices
{
    public interface ILogger
    {
        void Log(TorsaLin.Utils.LogEvent e);
    }
}
