using Syvidex.IO;
using System;
using System.IO;
using System.Collections.Generic;

namespace Syvidex.Data.Directory
{
    /// <summary>
    /// Implementation of the core database in the DirectoryDatabase class.
    /// </summary>
    internal class DirectoryTable : IDisposable
    {
        private const UInt64 RootItem = UInt64.MaxValue; // (0xFFFFFFFFFFFFFFFF) ID of the Root Item        
        private const byte deletedFlag = 0x80;           // (0x80) Flag for a item that has been deleted.

        // Fields
        private DirectoryTable.DirectoryIndex index;
        private PageStream pages;

        public DirectoryTable(string path)
        {
            // Each item occupies one 1024-byte page. Length, Seek and New below count in pages.
            this.pages = new PageStream(path, Item.Size, true, false);
            this.RebuildIndex();
        }

        /// <summary>
        /// Releases all resources used by this <see cref="DirectoryTable"/> object.
        /// </summary>
        public void Dispose()
        {
            this.pages.Dispose();
        }

        /// <summary>
        /// Gets the length of the pagestream.
        /// </summary>
        public long Length { get { return this.pages.Length; } }

        /// <summary>
        /// Reads an item at the specified index.
        /// </summary>
        /// <param name="i">The index of the item to read.</param>        
        private DirectoryTable.Item ReadAt(long i)
        {
            this.pages.Seek(i);
            byte[] buffer = this.pages.Read();
            DirectoryTable.Item item;
            // Page layout: ID at bytes 0-7, ParentID at 8-15, Flags at 16-17, TimeStamp at 18-21,
            // data length at 22-23 and data from 24. At most 1000 bytes fit.
            item.ID = BitConverter.ToUInt64(buffer, 0);
            item.ParentID = BitConverter.ToUInt64(buffer, 8);
            item.Flags = new byte[2];
            Array.Copy(buffer, 16, item.Flags, 0, item.Flags.Length);
            item.TimeStamp = BitConverter.ToUInt32(buffer, 18);
            item.Data = new byte[BitConverter.ToUInt16(buffer, 22)];
            Array.Copy(buffer, 24, item.Data, 0, item.Data.Length);
            return item;
        }

        /// <summary>
        /// Writes the specified item to the specified index overwriting what was there.
        /// </summary>
        /// <param name="item">The item to write.</param>
        /// <param name="i">The index to write to.</param>
        private void WriteAt(DirectoryTable.Item item, long i)
        {
            // Every write updates the timestamp, including the write that creates an empty item.
            item.TimeStamp = Function.ConvertToTimeStamp32(DateTime.Now);
            this.pages.Seek(i);
            byte[] buffer = new byte[Item.Size];
            BitConverter.GetBytes(item.ID).CopyTo(buffer, 0);
            BitConverter.GetBytes(item.ParentID).CopyTo(buffer, 8);
            if (item.Flags != null)
            {
                item.Flags.CopyTo(buffer, 16);
            }
            BitConverter.GetBytes(item.TimeStamp).CopyTo(buffer, 18);
            if (item.Data != null)
            {
                // The length is stored as a ushort. That is enough because callers limit data to
                // 1000 bytes.
                BitConverter.GetBytes((ushort)item.Data.Length).CopyTo(buffer, 22);
                item.Data.CopyTo(buffer, 24);
            }
            this.pages.Write(buffer);
        }

        /// <summary>
        /// Writes the specified item overwriting the old one with the same ID.
        /// </summary>
        /// <param name="item">The item to write.</param>
        public void Write(DirectoryTable.Item item)
        {
            long i = this.index.GetPageIndex(item.ID);
            if (i < 0L)
            {
                throw new Exception("Item ID does not exist.");
            }
            this.WriteAt(item, i);
        }

        /// <summary>
        /// Reads the item with the specified id.
        /// </summary>
        /// <param name="id">The ID of item to read.</param>
        public DirectoryTable.Item Read(UInt64 id)
        {
            long i = this.index.GetPageIndex(id);
            if (i < 0L)
            {
                throw new Exception("Item ID does not exist.");
            }
            return this.ReadAt(i);
        }

        /// <summary>
        /// Reads all subitems of a specified parent.
        /// </summary>
        /// <param name="parentid">The parent id of the items to read.</param>
        public DirectoryTable.Item[] ReadSubItems(UInt64 parentid)
        {
            List<DirectoryTable.Item> retVal = new List<DirectoryTable.Item>();
            foreach (long index in this.index.GetChildPageIndices(parentid))
            {
                retVal.Add(this.ReadAt(index));
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Creates a new item with the specified ParentID.
        /// </summary>
        /// <param name="parentid">The ParentID of the item to create.</param>
        public DirectoryTable.Item New(UInt64 parentid)
        {
            DirectoryTable.Item item = new DirectoryTable.Item();
            item.ID = this.index.NewID();
            item.ParentID = parentid;
            item.Flags = new byte[2];
            item.TimeStamp = 0u;

            // New items are always added after the last page. Deleted pages are never reused.
            long newIndex = this.pages.Length;
            this.WriteAt(item, newIndex);
            this.index.Add(newIndex, item.ID, item.ParentID);
            return item;
        }

        /// <summary>
        /// Rebuilds the index.
        /// </summary>
        private void RebuildIndex()
        {
            // The dictionary capacity is set to half the page count, which is only a starting
            // size.
            this.index = new DirectoryTable.DirectoryIndex(Convert.ToInt32(this.pages.Length / 2L));
            this.pages.Seek(0L);
            for (long i = 0L; i < this.pages.Length; i += 1L)
            {
                byte[] buffer = this.pages.Read();
                // Pages whose type byte has the deleted bit are left out, so deleted items stop
                // existing after a reopen.
                if ((buffer[16] & deletedFlag) == 0)
                {
                    this.index.Add(i, BitConverter.ToUInt64(buffer, 0), BitConverter.ToUInt64(buffer, 8));
                }
            }
        }

        private class DirectoryIndex
        {   
            public DirectoryIndex(int capacity)
            {
                this.items = new Dictionary<UInt64, DirectoryIndex.IndexItem>(capacity);
            }

            /// <summary>
            /// Get item from index dictionary.
            /// </summary>
            private DirectoryIndex.IndexItem GetItemFromDictionary(UInt64 id)
            {
                DirectoryIndex.IndexItem result;
                if (this.items.TryGetValue(id, out result))
                {
                    return result;
                }
                return null;
            }

            /// <summary>
            /// Adds item to index.
            /// </summary>
            /// <param name="pageIndex">Index of the page.</param>
            /// <param name="id">Item id.</param>
            /// <param name="pid">Parent item id.</param>
            public void Add(long pageIndex, UInt64 id, UInt64 pid)
            {
                lock (this.items)
                {
                    // Add this item to list
                    try
                    {
                        // A duplicate ID is ignored, and the first page seen for it is kept.
                        this.items.Add(id, new DirectoryIndex.IndexItem { PageIndex=pageIndex, ParentID = pid });
                    }
                    catch
                    {
                        return;
                    }
                    // Keep track of the highest ID known
                    if (this.highest_id == RootItem || id > this.highest_id)
                    {
                        this.highest_id = id;
                    }
                    // Add the item to the Parent list of items
                    if (pid == RootItem)
                    {
                        if (!this.rootChildIDs.Contains(id))
                        {
                            this.rootChildIDs.Add(id);
                        }
                    }
                    else
                    {
                        // A child is linked only if its parent is already indexed. Parents are
                        // written before their children, so a rebuild in page order sees them
                        // first.
                        DirectoryIndex.IndexItem indexItem = this.GetItemFromDictionary(pid);
                        if (indexItem != null && !indexItem.ChildIDs.Contains(id))
                        {
                            indexItem.ChildIDs.Add(id);
                        }
                    }
                }
            }

            /// <summary>
            /// Gets the page index of an indexed item.
            /// </summary>
            /// <param name="id">The ID of the indexed item.</param>
            public long GetPageIndex(UInt64 id)
            {
                DirectoryIndex.IndexItem indexItem;
                lock (this.items)
                {
                    indexItem = this.GetItemFromDictionary(id);
                }
                if (indexItem == null)
                {
                    return -1L;
                }
                return indexItem.PageIndex;
            }

            /// <summary>
            /// Get the page indecies of an indexed items child items.
            /// </summary>
            /// <param name="id">The ID of the indexed parent item to get items of.</param>
            public long[] GetChildPageIndices(UInt64 id)
            {
                lock (this.items)
                {
                    List<long> retVal = new List<long>();
                    DirectoryIndex.IndexItem indexItem;
                    if (id != RootItem)
                    {
                        DirectoryIndex.IndexItem parent = this.GetItemFromDictionary(id);
                        if (parent != null)
                        {
                            foreach (ulong cid in parent.ChildIDs)
                            {
                                DirectoryIndex.IndexItem child = this.GetItemFromDictionary(cid);
                                if (child != null)
                                    retVal.Add(child.PageIndex);
                            }
                        }
                    }
                    else
                    {
                        foreach (ulong cid in this.rootChildIDs)
                        {
                            indexItem = this.GetItemFromDictionary(cid);
                            if (indexItem != null)
                                retVal.Add(indexItem.PageIndex);
                        }
                    }
                    return retVal.ToArray();
                }
            }

            /// <summary>
            /// Creates a new unique ID.
            /// </summary>
            public UInt64 NewID()
            {
                UInt64 result;
                lock (this.items)
                {
                    // From the starting value RootItem, adding 1 wraps to 0, so the first ID in a
                    // new file is 0.
                    result = this.highest_id + 1UL;
                    this.highest_id = result;
                }
                return result;
            }

            private class IndexItem
            {
                public long PageIndex;
                public UInt64 ParentID;
                public List<UInt64> ChildIDs = new List<UInt64>();
            }

            private Dictionary<UInt64, DirectoryIndex.IndexItem> items;
            private List<UInt64> rootChildIDs = new List<UInt64>();
            private UInt64 highest_id = RootItem;
        }

        /// <summary>
        /// Core data structure used in directory pages.
        /// </summary>
        public struct Item
        {
            // Constants
            public const int Size = 1024;            // The total size of an item.
            public const int MaxDataSize = 1000;     // The maximum size of the Data property in the item.

            public UInt64 ID;           // The ID of the item. Can not be (0xFFFFFFFFFFFFFFFF) or (0xFFFFFFFFFFFFFFFE).            
            public UInt64 ParentID;     // The ID of the parent item. The root item's ParentID is (0xFFFFFFFFFFFFFFFF).
            public byte[] Flags;        // 2 bytes flags containing the item type, info, and other flags.
            public UInt32 TimeStamp;    // Value representing the last modified time of the item.
            public byte[] Data;         // The data stored in the item. Limited to a max of 1000 bytes (MaxDataSize).
        }
    }
}
