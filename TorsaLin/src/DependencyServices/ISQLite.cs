/*
 * Platform source of SQLite connections, either the default one or for a named file.
 */
using SQLite;

namespace TorsaLin.DependencyServices
{
   public interface ISQLite
    {
        SQLiteConnection GetConnection();

        SQLiteConnection GetConnection(string filename);
    }
}
