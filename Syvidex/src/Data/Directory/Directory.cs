using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Syvidex.Data.Directory
{  
    /// <summary>
    /// A structured directory database supporing both binary and string values. Structure of the database file is Direcoties of Values pairs, where a directory can have subdirs and a optional value.
    /// </summary>
    /// <remarks>An example of a usage for this class, is software configurations. This class is a simpler implementation of the Microsoft Windows registry hierarchical data structure.</remarks> 
    public class DirectoryDatabase : IDisposable
    {
        // Constants
        internal const UInt64 ID_INVALID = UInt64.MaxValue - 1;    // (0xFFFFFFFFFFFFFFFE) Invalid ID.
        /// <summary>
        /// ID_INVALID and PID_ROOT are reserved, so item IDs may not use either value.
        /// </summary>
        internal const UInt64 PID_ROOT = UInt64.MaxValue;          // (0xFFFFFFFFFFFFFFFF) Root PID; Parent ID of root directory.
        internal const byte TYPE_SYSTEM = 0;                       // (0x00) Type is System Table item.
        internal const byte TYPE_KEY = 1;                          // (0x01) Type is Key Item.
        internal const byte TYPE_VALUE = 2;                        // (0x02) Type is Value Item.
        internal const byte TYPE_DATA = 3;                         // (0x03) Type is Data Item.
        /// <summary>
        /// Deleting sets this bit in Flags[0], the type byte. A deleted item then no longer equals
        /// any TYPE_ value in the type comparisons.
        /// </summary>
        internal const byte FLAG_DELETED = 0x80;                   // (0x80) Flag for a item that has been deleted.
        internal const byte DATA_BINARY = 0;                       // (0x00) Megadata standing for binary data.
        internal const byte DATA_STRING = 1;                       // (0x01) Megadata standing for string data.
        /// <summary>
        /// Together with the 24-byte item header this fills one 1024-byte page exactly.
        /// </summary>
        internal const int MAX_ITEMDATA_SIZE = 1000;               // (1000) Maximum size in bytes for data for a directoryItem.

        // Fields
        private DirectoryTable table;
        /// <summary>
        /// Names and string values are stored as UTF-16. InternalLookupNamedItem also decodes with
        /// Unicode directly, so changing this field would stop existing names from matching.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.Unicode;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryDatabase"/> class.
        /// </summary>
        /// <param name="path">The path of the file to use.</param>
        public DirectoryDatabase(string path)
        {
            this.table = new DirectoryTable(path);
            // An empty file is set up by writing a system item under PID_ROOT. Any other file must
            // already contain one.
            if (this.table.Length == 0)
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(DDB_SIGNATURE, 0, DDB_SIGNATURE.Length);
                ms.WriteByte(DDB_VERSION);
                // The system data holds a 3-byte signature, a 1-byte version and 8 bytes of ticks:
                // 12 bytes, padded with 988 zero bytes to 1000.
                byte[] ticks = BitConverter.GetBytes(DateTime.Now.Ticks);
                ms.Write(ticks, 0, ticks.Length);

                // Pad the system item data to the maximum item data size.
                byte[] dummy = new byte[MAX_ITEMDATA_SIZE - ms.Length];
                ms.Write(dummy, 0, dummy.Length);

                InternalCreateItem(DirectoryDatabase.PID_ROOT, DirectoryDatabase.TYPE_SYSTEM, 0, ms.ToArray());
            }
            else
            {
                // Only the signature and version are checked. The stored creation ticks are not
                // read.
                DirectoryTable.Item[] items = InternalLookupItem(DirectoryDatabase.PID_ROOT, DirectoryDatabase.TYPE_SYSTEM);
                if (items.Length != 0)
                {
                    MemoryStream ms = new MemoryStream(items[0].Data);
                    byte[] buffer = new byte[DDB_SIGNATURE.Length];
                    ms.Read(buffer, 0, buffer.Length);
                    if (buffer[0] != DDB_SIGNATURE[0] || buffer[1] != DDB_SIGNATURE[1] || buffer[2] != DDB_SIGNATURE[2])
                    {
                        throw new Exception("Invalid directory database. Invalid signature.");
                    }
                    if ((byte)ms.ReadByte() != DDB_VERSION)
                    {
                        throw new Exception("Invalid directory database. Unsupported version.");
                    }
                }
                else
                {
                    throw new Exception("Invalid directory database. System page not found.");
                }
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="DirectoryDatabase"/> object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="DirectoryDatabase"/> object.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.table.Dispose();
            }
        }

        /// <summary>
        /// Creates a new key, or opens it if it already exists.
        /// </summary>
        /// <param name="path">The path of the new key.</param>
        public DirectoryKey CreateKey(string path)
        {
            string[] parsed_path = DirectoryDatabase.SplitPath(path);
            UInt64 id = this.InternalOpenKey(parsed_path, true);
            // CreateKey only fails on a lookup miss with create off, so it returns a key unless
            // creation throws.
            return id == DirectoryDatabase.ID_INVALID ? null : new DirectoryKey(this, id, parsed_path);
        }

        /// <summary>
        /// Opens an existing key.
        /// </summary>
        /// <param name="path">The path of the key to open.</param>
        public DirectoryKey OpenKey(string path)
        {
            string[] parsed_path = DirectoryDatabase.SplitPath(path);
            UInt64 id = this.InternalOpenKey(parsed_path, false);
            return id == DirectoryDatabase.ID_INVALID ? null : new DirectoryKey(this, id, parsed_path);
        }

        /// <summary>
        /// Deletes the specified key.
        /// </summary>
        /// <param name="path">The path of the key to delete.</param>
        public void DeleteKey(string path)
        {
            // Deletion is recursive through InternalDeleteItem. A missing key is silently ignored
            // here, whereas RenameKey and GetSubKeyNames throw.
            UInt64 id = this.InternalOpenKey(DirectoryDatabase.SplitPath(path), false);
            if (id != DirectoryDatabase.ID_INVALID)
            {
                this.InternalDeleteItem(id);
            }
        }

        /// <summary>
        /// Renames the specified key.
        /// </summary>
        /// <param name="path">The path of the key to rename.</param>
        /// <param name="newname">The new name of the key.</param>
        public void RenameKey(string path, string newname)
        {
            DirectoryKey dkey = this.OpenKey(path);
            if (dkey != null)
            {
                dkey.Rename(newname);
            }
            else
            {
                throw new Exception(String.Format("The key \"{0}\" does not exist.", path));
            }
        }

        /// <summary>
        /// Determines whether the specified key exists.
        /// </summary>
        /// <param name="path">The path of the key to check.</param>
        public bool KeyExists(string path)
        {
            return this.OpenKey(path) != null;
        }

        /// <summary>
        /// Returns the sorted names of the specified keys subkeys.
        /// </summary>
        /// <param name="path">The path of the parent key.</param>
        public string[] GetSubKeyNames(string path)
        {
            DirectoryKey dkey = this.OpenKey(path);
            if (dkey != null)
            {
                return dkey.GetSubKeyNames();
            }
            throw new Exception(String.Format("The key \"{0}\" does not exist.", path));
        }

        /// <summary>
        /// Gets the root key. Never returns null.
        /// </summary>
        public DirectoryKey RootKey
        {
            // A null path splits to an empty array. InternalOpenKey then returns PID_ROOT without
            // any lookup, never ID_INVALID, so this is never null.
            get { return this.OpenKey(null); }
        }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        public System.Text.Encoding Encoding
        {
            get { return this.encoding; }
        }

        /// <summary>
        /// Looks up items by specific type.
        /// </summary>
        /// <param name="pid">ID of the parent.</param>
        /// <param name="type">Type of the items to lookup.</param>
        internal DirectoryTable.Item[] InternalLookupItem(UInt64 pid, byte type)
        {
            List<DirectoryTable.Item> retVal;
            DirectoryTable.Item[] itemArray;
            lock (this.table)
            {
                retVal = new List<DirectoryTable.Item>();
                itemArray = this.table.ReadSubItems(pid);

                foreach (DirectoryTable.Item item in itemArray)
                {
                    // Deleted items have the 0x80 bit in Flags[0], so the type comparison already
                    // excludes them.
                    if (item.Flags[0] == type && item.Flags[1] != DirectoryDatabase.FLAG_DELETED)
                    {
                        retVal.Add(item);
                    }
                }
                itemArray = retVal.ToArray();
            }

            return itemArray;
        }

        /// <summary>
        /// Looks up item. Always return the actual name.
        /// </summary>        
        internal UInt64 InternalLookupNamedItem(UInt64 pid, byte type, ref string name)
        {
            // Names are matched ordinal-ignore-case. The first match wins and its stored spelling
            // is written back into name.
            lock (this.table)
            {
                foreach (DirectoryTable.Item subitem in this.table.ReadSubItems(pid))
                {
                    // Items whose type byte carries the deleted bit never match here, so deleted
                    // names can be created again.
                    if (subitem.Flags[0] == type)
                    {
                        string itemname = System.Text.Encoding.Unicode.GetString(subitem.Data);
                        if (itemname.Equals(name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            name = itemname;
                            return subitem.ID;
                        }
                    }
                }
                return DirectoryDatabase.ID_INVALID;
            }
        }

        /// <summary>
        /// Updates data of specified item.
        /// </summary>
        /// <param name="id">ID of the item to update.</param>
        /// <param name="dataType">Datatype of the data.</param>
        /// <param name="data">Byte array with data to update item with.</param>
        internal void InternalUpdateItemData(UInt64 id, byte dataType, byte[] data)
        {
            // Null data is rejected. An empty array is allowed and stores zero data bytes.
            if (data == null || data.Length > DirectoryDatabase.MAX_ITEMDATA_SIZE)
            {
                throw new System.ArgumentException("Invalid data specified, or data to long.");
            }

            lock (this.table)
            {
                DirectoryTable.Item dirItem = this.table.Read(id);
                dirItem.Flags[1] = dataType;
                dirItem.Data = data;
                this.table.Write(dirItem);
            }
        }

        /// <summary>
        /// Creates a new item.
        /// </summary>
        /// <param name="pid">ID of the parent.</param>
        /// <param name="type">Type of the item.</param>
        /// <param name="dataType">Datatype of the data.</param>
        /// <param name="data">Data of the item.</param>
        internal UInt64 InternalCreateItem(UInt64 pid, byte type, byte dataType, byte[] data)
        {
            if (data == null || data.Length > DirectoryDatabase.MAX_ITEMDATA_SIZE)
            {
                throw new System.ArgumentException("Invalid data specified, or data to long.");
            }

            lock (this.table)
            {
                // New writes an empty page first and indexes it, so Write below finds the ID.
                DirectoryTable.Item dirItem = this.table.New(pid);
                dirItem.Flags[0] = type;
                dirItem.Flags[1] = dataType;
                dirItem.Data = data;
                this.table.Write(dirItem);

                return dirItem.ID;
            }
        }

        /// <summary>
        /// Creates a new named item.
        /// </summary>        
        internal UInt64 InternalCreateNamedItem(UInt64 pid, byte type, string name)
        {
            DirectoryDatabase.CheckName(name);
            return this.InternalCreateItem(pid, type, DirectoryDatabase.DATA_STRING, this.encoding.GetBytes(name));
        }

        /// <summary>
        /// Deletes the specified item and subitems if recursive.
        /// </summary>
        /// <param name="id">The ID of the item to delete.</param>        
        internal void InternalDeleteItem(UInt64 id)
        {
            lock (this.table)
            {
                DirectoryTable.Item dirItem = this.table.Read(id);
                // Only keys and values have children. Data and system items are just marked
                // deleted.
                if (dirItem.Flags[0] == DirectoryDatabase.TYPE_KEY || dirItem.Flags[0] == DirectoryDatabase.TYPE_VALUE)
                {
                    DirectoryTable.Item[] subitems = this.table.ReadSubItems(id);
                    foreach (DirectoryTable.Item subitem in subitems)
                    {
                        this.InternalDeleteItem(subitem.ID);
                    }
                }
                // The page is kept in the file. Only the flag bit marks it deleted, and it is left
                // out when the index is rebuilt.
                dirItem.Flags[0] = (byte)(dirItem.Flags[0] | DirectoryDatabase.FLAG_DELETED);
                this.table.Write(dirItem);
            }
        }

        /// <summary>
        /// Renames the specified named item.
        /// </summary>        
        internal void InternalRenameItem(UInt64 id, string newName)
        {
            DirectoryDatabase.CheckName(newName);
            lock (this.table)
            {
                DirectoryTable.Item dirItem = this.table.Read(id);
                if (dirItem.Flags[0] == DirectoryDatabase.TYPE_KEY || dirItem.Flags[0] == DirectoryDatabase.TYPE_VALUE)
                {
                    // The name bytes are replaced only for key and value items. Other types are
                    // written back with just a new timestamp.
                    dirItem.Data = encoding.GetBytes(newName);
                }
                this.table.Write(dirItem);
            }
        }

        /// <summary>
        /// Opens the specified key.
        /// </summary>
        /// <param name="path">Path of the key to open.</param>
        /// <param name="create">Create the key if it does not exist.</param>
        internal UInt64 InternalOpenKey(string[] path, bool create)
        {
            // Walks from the root one segment at a time. When creating, each missing segment is
            // created under the ID reached so far.
            UInt64 id = DirectoryDatabase.PID_ROOT;
            for (int i = 0; i < path.Length; i++)
            {
                string name = path[i];
                UInt64 sid = this.InternalLookupNamedItem(id, DirectoryDatabase.TYPE_KEY, ref name);
                if (sid == DirectoryDatabase.ID_INVALID)
                {
                    if (create)
                    {
                        // A newly created segment keeps the caller's spelling, and path[i] stays
                        // as given.
                        id = this.InternalCreateNamedItem(id, DirectoryDatabase.TYPE_KEY, name);
                    }
                    else
                    {
                        // Failed.
                        return DirectoryDatabase.ID_INVALID;
                    }
                }
                else
                {
                    // ID found for key.
                    id = sid;
                    // Use the actual name of the key
                    path[i] = name;
                }
            }
            return id;
        }

        /// <summary>
        /// Splits the specified path into an array.
        /// </summary>
        /// <param name="path">The path to split.</param>
        internal static string[] SplitPath(string path)
        {
            if (path == null)
            {
                return new string[0];
            }
            // Backslash is the only separator. Empty segments are dropped, so "a\\\\b" and
            // "\\a\\b\\" both give { "a", "b" }.
            return path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Joins the specified path array into one string.
        /// </summary>
        /// <param name="path">The path array to join.</param>
        internal static string JoinPath(string[] path)
        {
            if (path == null || path.Length == 0)
            {
                return String.Empty;
            }
            return String.Join("\\", path);
        }

        /// <summary>
        /// Checks if name is valid, otherwise throws a exception.
        /// </summary>
        /// <param name="name">Name to check.</param>
        internal static void CheckName(string name)
        {
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new Exception("The name is null, empty or contains only white space characters.");
            }
            // A backslash in a name would split it into separate segments on the next lookup.
            if (name.Contains(@"\"))
            {
                throw new Exception("The name contains invalid characters.");
            }
        }

        /// <summary>
        /// Returns the actual name from the path array.
        /// </summary>
        /// <param name="path">The path array.</param>
        internal static string GetName(string[] path)
        {
            if (path.Length != 0)
            {
                return path[path.Length - 1];
            }
            throw new Exception("Cannot get name from an empty path.");
        }

        /// <summary>
        /// Renames the value in the array.
        /// </summary>
        /// <param name="path">The path array.</param>
        /// <param name="newname">The new name.</param>
        internal static void SetName(string[] path, string newname)
        {
            if (path.Length != 0)
            {
                path[path.Length - 1] = newname;
            }
            else
            {
                throw new Exception("Cannot name an empty path.");
            }
        }

        // Db constants
        private static readonly byte DDB_VERSION = 0x00; // Database version
        private static readonly byte[] DDB_SIGNATURE = new byte[] { 0x44, 0x44, 0x42 }; // Signature for the database        
    }

    /// <summary>
    /// A class for making it simplier to work with directory database keys.
    /// </summary>
    public class DirectoryKey
    {

        public DirectoryKey(DirectoryDatabase db, UInt64 id, string[] path)
        {
            this.db = db ?? throw new InvalidOperationException("Directory Database is not assigned.");
            this.id = id;
            this.path = path;
        }

        /// <summary>
        /// Converts a key to a string representation.
        /// </summary>
        public override string ToString()
        {
            return this.Path;
        }        

        /// <summary>
        /// Creates a new subkey.
        /// </summary>
        /// <param name="name">Name of the new element.</param>
        public DirectoryKey CreateSubKey(string name)
        {
            // The root key has an empty path, so the result starts with "\". SplitPath discards
            // the empty segment this creates.
            return db.CreateKey(DirectoryDatabase.JoinPath(this.path) + @"\" + name);
        }

        /// <summary>
        /// Opens a subkey.
        /// </summary>
        /// <param name="name">Name of the subkey.</param>
        public DirectoryKey OpenSubKey(string name)
        {
            return db.OpenKey(DirectoryDatabase.JoinPath(this.path) + @"\" + name);
        }

        /// <summary>
        /// Chunks of at most size bytes, in order. For example 2500 bytes with size 1000 gives
        /// 1000, 1000 and 500. An empty buffer gives no chunks.
        /// </summary>
        private static byte[][] SplitBuffer(byte[] buffer, int size)
        {            
            List<byte[]> list = new List<byte[]>();
            int c = 0;
            while (c < buffer.Length)
            {
                byte[] b = new byte[Math.Min(size, buffer.Length - c)];
                Array.Copy(buffer, c, b, 0, b.Length);
                list.Add(b);
                c += b.Length;
            }
            return list.ToArray();
        }

        /// <summary>
        /// Sets the string representaion of the specified value.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <param name="data">The value.</param>
        public void SetValue(string name, object data)
        {
            // A null name is stored as the empty string. CheckName rejects that, so creating an
            // unnamed value throws.
            if (name == null) name = String.Empty;
            UInt64 id = this.db.InternalLookupNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, ref name);
            if (id == DirectoryDatabase.ID_INVALID)
            {
                id = this.db.InternalCreateNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, name);
            }

            // A null value is stored as an empty string. That produces no chunks, so every
            // existing data item is deleted below.
            byte[][] stringbuffer = SplitBuffer(db.Encoding.GetBytes(data == null ? String.Empty : data.ToString()), DirectoryDatabase.MAX_ITEMDATA_SIZE); 

            // Existing chunks are overwritten in place in child order. New ones are added at the
            // end, and any extra old ones are then deleted.
            DirectoryTable.Item[] dataitems = this.db.InternalLookupItem(id, DirectoryDatabase.TYPE_DATA);
            for (int i = 0; i < stringbuffer.Length; i++)
            {
                if (i < dataitems.Length)
                {
                    //update
                    this.db.InternalUpdateItemData(dataitems[i].ID, DirectoryDatabase.DATA_STRING, stringbuffer[i]);
                }
                else
                {
                    // create
                    this.db.InternalCreateItem(id, DirectoryDatabase.TYPE_DATA, DirectoryDatabase.DATA_STRING, stringbuffer[i]);
                }
            }
            // get rid of extra data
            for (int i = stringbuffer.Length; i < dataitems.Length; i++)
            {
                this.db.InternalDeleteItem(dataitems[i].ID);
            }
        }

        /// <summary>
        /// Gets a string representaion of a value.
        /// </summary>
        /// <param name="name">Name of the value to get.</param>        
        public object GetValue(string name)
        {
            if (name == null) name = String.Empty;
            UInt64 id = this.db.InternalLookupNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, ref name);
            if (id == DirectoryDatabase.ID_INVALID)
            {
                throw new Exception(String.Format("The value \"{0}\" does not exist.", name));
            }
            DirectoryTable.Item[] dataitems = this.db.InternalLookupItem(id, DirectoryDatabase.TYPE_DATA);
            if (dataitems.Length != 0)
            {
                // Chunks are joined in the order the index lists children, which is the order they
                // were created.
                using (MemoryStream ms = new MemoryStream(dataitems.Length * DirectoryDatabase.MAX_ITEMDATA_SIZE))
                {
                    foreach (DirectoryTable.Item item in dataitems)
                    {
                        ms.Write(item.Data, 0, item.Data.Length);
                    }
                    return this.db.Encoding.GetString(ms.ToArray());
                }
            }
            // A value with no data items, such as one set to null or an empty string, reads back
            // as null and not as an empty string.
            return null;
        }

        /// <summary>
        /// Renames the specified value.
        /// </summary>
        /// <param name="name">Name of the value to rename.</param>
        /// <param name="newname">New name of the value.</param>
        public void RenameValue(string name, string newname)
        {
            // An exact, case-sensitive match means there is nothing to do. A change of case alone
            // still goes on to rename.
            if (String.Equals(name, newname))
            {
                return;
            }

            if (name == null) name = String.Empty;
            UInt64 id = this.db.InternalLookupNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, ref name);
            if (id != DirectoryDatabase.ID_INVALID)
            {
                // Checking for a clash is skipped when only the case changes, because the lookup
                // would find the value itself.
                if (!name.Equals(newname, System.StringComparison.OrdinalIgnoreCase))
                {
                    UInt64 id_temp = this.db.InternalLookupNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, ref newname);
                    if (id_temp != DirectoryDatabase.ID_INVALID)
                    {
                        throw new Exception(String.Format("The value \"{0}\" already exist.", newname));
                    }
                }
                this.db.InternalRenameItem(id, newname);
            }
            else
            {
                throw new Exception(String.Format("The value \"{0}\" does not exist.", name));
            }
        }

        /// <summary>
        /// Deletes the specified value.
        /// </summary>
        /// <param name="name"></param>
        public void DeleteValue(string name)
        {
            if (name == null) name = String.Empty;
            UInt64 id = this.db.InternalLookupNamedItem(this.id, DirectoryDatabase.TYPE_VALUE, ref name);
            if (id != DirectoryDatabase.ID_INVALID)
            {
                this.db.InternalDeleteItem(id);
            }
            else
            {
                throw new Exception(String.Format("The value \"{0}\" does not exist.", name));
            }
        }

        /// <summary>
        /// Renames the opened key (effectively moving it to a new location).
        /// </summary>
        /// <param name="newname">New name of the key.</param>
        public void Rename(string newname)
        {
            // Throws if newname is null. On the root key Name is null, and SetName below throws
            // for the empty path.
            if (newname.Equals(this.Name))
            {
                return;
            }
            // The check runs on a copy so that this key's path changes only after the rename has
            // succeeded.
            string[] s_temp = (string[])path.Clone();
            DirectoryDatabase.SetName(s_temp, newname);
            if (!newname.Equals(this.Name, System.StringComparison.OrdinalIgnoreCase))
            {
                UInt64 id = this.db.InternalOpenKey(s_temp, false);
                if (id != DirectoryDatabase.ID_INVALID)
                {
                    throw new Exception(String.Format("The key \"{0}\" already exists.", DirectoryDatabase.JoinPath(s_temp)));
                }
            }
            this.db.InternalRenameItem(this.id, newname);
            // Keeps this object's Path in step with the stored name. Other DirectoryKey objects
            // for the same key keep the old path.
            DirectoryDatabase.SetName(this.path, newname);
        }

        /// <summary>
        /// Returns a sorted list of value names of the key.
        /// </summary>
        public string[] GetValueNames()
        {
            List<string> list = new List<string>();
            foreach (DirectoryTable.Item subitem in this.db.InternalLookupItem(this.id, DirectoryDatabase.TYPE_VALUE))
            {
                list.Add(db.Encoding.GetString(subitem.Data));
            }
            list.Sort();
            return list.ToArray();
        }

        /// <summary>
        /// Returns sorted subkeys of the specified key.
        /// </summary>
        public string[] GetSubKeyNames()
        {
            List<string> list = new List<string>();
            foreach (DirectoryTable.Item subitem in this.db.InternalLookupItem(this.id, DirectoryDatabase.TYPE_KEY))
            {
                list.Add(db.Encoding.GetString(subitem.Data));
            }
            list.Sort();
            return list.ToArray();
        }

        /// <summary>
        /// Gets the name of this <see cref="DirectoryKey"/> object.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.path.Length == 0)
                {
                    return null;
                }
                return DirectoryDatabase.GetName(this.path);
            }
        }

        /// <summary>
        /// Gets the path of this <see cref="DirectoryKey"/> instance.
        /// </summary>
        public string Path
        {
            get { return DirectoryDatabase.JoinPath(this.path); }
        }
        
        private DirectoryDatabase db;
        private UInt64 id;
        private string[] path;
    }
}
