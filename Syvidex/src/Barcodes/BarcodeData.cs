/*
 * Holds the fields read from one barcode as an ordered list of typed items, plus the detected
 * symbology. Parsers fill it with Add, and callers read it with Contains and GetData.
 */
using System;
using System.Collections.Generic;

namespace Syvidex.Barcodes
{
	public class BarcodeData
	{
		public BarcodeData()
		{
			Items = new List<BarcodeData.Item>();
		}

		/// <summary>
		/// Linear search that returns the position of the first item of the given type, or -1. When
		/// a type appears more than once, later items of that type are never found here.
		/// </summary>
		private int IntexOf(BarcodeDataType type)
		{
			for (int index = 0; index < Items.Count; ++index)
			{
				if (Items[index].Type == type)
				{
					return index;
				}
			}
			return -1;
		}

		public bool Contains(BarcodeDataType type)
		{
			return IntexOf(type) > -1;
		}

		/// <summary>
		/// Returns null both when no item matches and when the matching item holds null, so use
		/// Contains to tell these cases apart.
		/// </summary>
		public object GetData(BarcodeDataType type)
		{
			int index = IntexOf(type);
			if (index > -1)
			{
				return Items[index].Data;
			}
			return null;
		}

		public void Add(BarcodeDataType type, object data)
		{
			Items.Add(new Item(type, data));
		}

		public BarcodeSymbology BarcodeType { get; set; }

		public class Item
		{
			public Item(BarcodeDataType type, object data)
			{
				Type = type;
				Data = data;
			}

			public object Data { get; set; }
			public BarcodeDataType Type { get; set; }
		}

		public List<Item> Items { get; private set; }
	}
}
