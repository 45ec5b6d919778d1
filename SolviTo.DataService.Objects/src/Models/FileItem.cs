/*
 * Directory-listing entry that callers can only create through NewDirectory or NewFile. These set
 * Type to "D" or "F" and format the timestamp as text, and the private constructor keeps outside
 * code from bypassing them.
 */
namespace SolviTo.DataService.Models
{
    public class FileItem
    {
        private FileItem()
        {
        }

        public static FileItem NewDirectory(string name, System.DateTime lastWriteTime)
        {
            // Directories always report Size 0. The quoted colons stay literal under any culture,
            // so the text always has the fixed pattern shown beside Date, with no fraction or
            // offset.
            return new FileItem { Name = name, Type = "D", Size = 0, Date = lastWriteTime.ToString("yyyy-MM-ddTHH':'mm':'ss") };
        }

        public static FileItem NewFile(string name, long length, System.DateTime lastWriteTime)
        {
            return new FileItem { Name = name, Type = "F", Size = length, Date = lastWriteTime.ToString("yyyy-MM-ddTHH':'mm':'ss") };
        }

        public string Name { get; set; }
        public string Type { get; set; } // D = DIRECTORY, F = FILE
        public long Size { get; set; }
        public string Date { get; set; } // yyyy-MM-ddTHH:mm:ss
    }
}
