/*
 * Platform self-update hook: open a named file as a stream, or run an update from one.
 */
using System.IO;

namespace TorsaLin.DependencyServices
{
    public interface ISelfUpdate
    {
        Stream OpenFile(string filename);
        void DoUpdate(string filename);
    }
}
