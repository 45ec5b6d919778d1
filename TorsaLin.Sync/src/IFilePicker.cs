/*
 * Abstracts opening a named file, optionally inside a subfolder, as either an output stream or an
 * input stream.
 */
using System.IO;

namespace TorsaLin.Sync
{
    public interface IFilePicker
    {
        Stream GetFileOutputStream(string fileName, string subfolder = null);
        Stream GetFileInputStream(string fileName, string subfolder = null);
    }
}
