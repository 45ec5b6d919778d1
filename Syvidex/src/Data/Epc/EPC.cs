/*
 * Models an EPC identifier as a header (type, filter and partition) plus an ordered list of named,
 * typed members, and converts it between URI, dotted, hex and code-string forms. Parse picks a
 * parser from the shape of the input. The hex and URI paths set Type when it is still None and
 * then pass member data to the virtual ParseBits or ParseValues, which subclasses override, as
 * they do GetBits, ParseCodeString and ToCodeString. Each member carries a PartitionTable that
 * maps the shared Partition value to the bit and digit widths used for packing and formatting.
 * FromHexString and FromString build the right subclass from the type found in the input.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Syvidex.Data.Epc
{
	// -------------------------------------------------------------------------
	public class EPC
	{
		#region enums and definitions ...

		/// <summary>
		/// FromHexString casts the first 8 bits of a hex value straight to this enum. The nonzero
		/// values 48 to 53 are 0x30 to 0x35, which is why Parse treats long input starting with 3
		/// as hex.
		/// </summary>
		public enum IdentityType : byte
		{
			None = 0,
			SGTIN = 48,
			SSCC = 49,
			SGLN = 50,
			GRAI = 51,
			GIAI = 52,
			GID = 53
		}

		/// <summary>
		/// Only the three lazily created instances below can exist, because the constructor is
		/// private, so formats can be compared by reference as ToUriString does.
		/// </summary>
		public class UriFormat
		{
			private static UriFormat _raw;
			private static UriFormat _tag;
			private static UriFormat _id;

			public static UriFormat Raw
			{
				get
				{
					if (_raw == null)
						_raw = new UriFormat("Raw");
					return _raw;
				}
			}

			public static UriFormat Tag
			{
				get
				{
					if(_tag == null)
						_tag = new UriFormat("Tag");
					return _tag;
				}
			}

			public static UriFormat ID
			{
				get
				{
					if (_id == null)
						_id = new UriFormat("ID");
					return _id;
				}
			}

			public string Name { get; private set; }

			private UriFormat(string name)
			{
				Name = name;
			}


			/// <summary>
			/// Builds the URN prefix. Only the ID form with a known type inserts the lowercased
			/// type name: ID with SGTIN gives urn:epc:id:sgtin:, Tag gives urn:epc:tag:, and ID
			/// with None gives urn:epc:id:.
			/// </summary>
			public string ToString(IdentityType type)
			{
				if (this == ID && type != IdentityType.None)
					return "urn:epc:id:" + type.ToString().ToLower() + ":";
				return "urn:epc:" + Name.ToLower() + ":";
			}


			public override string ToString()
			{
				return ToString(IdentityType.None);
			}

		}

		#endregion



		#region instance properties ...

		public IdentityType Type { get; protected set; }

		public byte FilterValue { get; set; }

		/// <summary>
		/// Selects the row in each member's PartitionTable, and so the members' bit and digit
		/// widths. Subclasses read it in ParseBits, GetBits and the code-string methods, so it must
		/// be set before those run.
		/// </summary>
		public byte Partition { get; set; }

		/// <summary>
		/// Order matters: ParseCompressedString and ToString map dotted components to members by
		/// position.
		/// </summary>
		protected MemberCollection Members { get; private set; }

		#endregion



		#region construction ...

		/// <summary>
		/// A bare EPC has no members, so parsing with it can only detect Type; FromString uses it
		/// for exactly that.
		/// </summary>
		public EPC()
		{
			Type = IdentityType.None;
			Members = new MemberCollection();
		}

		public EPC(string value)
			: this()
		{
			Parse(value);
		}

		/// <summary>
		/// Reads the type from the first byte, creates the matching subclass, and then reads filter
		/// and partition before ParseBits, because subclasses look up their field widths by
		/// Partition. GID has neither field, so both reads are skipped. Any type without a case,
		/// including GIAI and None, throws NotSupportedException.
		/// </summary>
		public static EPC FromHexString(string value)
		{
			EPC epc = null;
			Bits bits = Bits.FromHex(value);
			IdentityType type = (IdentityType)bits.GetByte(0);
			bool filter = true;
			bool partition = true;

			switch (type)
			{
				case IdentityType.GRAI:
					epc = new GRAI(); break;
				case IdentityType.SGLN:
					epc = new SGLN(); break;
				case IdentityType.SSCC:
					epc = new SSCC(); break;
				case IdentityType.SGTIN:
					epc = new SGTIN(); break;
				case IdentityType.GID:
					epc = new GID(); filter = false; partition = false; break;
				default:
					throw new NotSupportedException(string.Format("The EPC Identity Type \"{0}\" is not supported.", type));
			}

			if (filter)
				epc.FilterValue = bits.GetByte(8, 3);
			if (partition)
				epc.Partition = bits.GetByte(11, 3);

			epc.ParseBits(bits);

			return epc;
		}

		/// <summary>
		/// Parses once with a memberless EPC only to learn Type, then parses the same value again
		/// with the matching subclass. Forms that leave Type at None, such as a dotted or element
		/// string, reach the default branch and throw.
		/// </summary>
		public static EPC FromString(string value)
		{
			EPC epc = new EPC(value);

			switch (epc.Type)
			{
				case IdentityType.GID:
					return new GID(value);
				case IdentityType.GRAI:
					return new GRAI(value);
				case IdentityType.SGLN:
					return new SGLN(value);
				case IdentityType.SGTIN:
					return new SGTIN(value);
				case IdentityType.SSCC:
					return new SSCC(value);
				default:
					throw new NotSupportedException(string.Format("The identity type \"{0}\" is not supported.", epc.Type));
			}
		}

		// ---------------------------------------------------------------------
		public void Parse(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Forms are tried in order and the first match wins. A value matching urn:epc:*:* is a
			// URI, one shaped like (..).. is an element string, 24 or more characters starting
			// with 3 is hex, and anything containing a dot is the dotted form. Otherwise a code
			// string is tried only if Type is already known.
			if (value.Match( "urn:epc:*:*"))
				ParseUriString(value);
			else if (value.Match("(*)*"))
				ParseElementString(value);
			else if (value.Length >= 24 && value.StartsWith("3"))
				ParseHexString(value);
			else if (value.IndexOf(".") > -1)
				ParseCompressedString(value);
			else if (Type != IdentityType.None)
				ParseCodeString(value);
			else
				throw new NotSupportedException("The value cannot be parsed without a EPC Identity Type specification.");
		}

		public virtual void ParseCodeString(string value)
		{
		}

		public void ParseUriString(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Structure: urn:epc:id:<schemeType>:<values>

			if (value.Match("urn:epc:id:*:*"))
			{
				// Splitting on ':' puts the scheme at index 3 and the dotted values at index 4.
				// For example, urn:epc:id:gid:95100000.12345.400 gives gid and 95100000.12345.400.
				// An existing Type is kept rather than overwritten, and only grai, sgtin and gid
				// are accepted here.
				var components = value.Split(':');

				if (components[3] == "grai" && components[4].Match("*.*.*"))
				{
					if (Type == IdentityType.None)
						Type = IdentityType.GRAI;
					ParseValues(components[4]);
				}
				else if (components[3] == "sgtin" && components[4].Match("*.*.*"))
				{
					if (Type == IdentityType.None)
						Type = IdentityType.SGTIN;
					ParseValues(components[4]);
				}
				else if (components[3] == "gid" && components[4].Match("*.*.*"))
				{
					if (Type == IdentityType.None)
						Type = IdentityType.GID;
					ParseValues(components[4]);
				}
				else
					throw new NotSupportedException(string.Format("The URI formatted value \"{0}\" cannot be parsed.", value));
			}
			else
				throw new FormatException(string.Format("The URI formatted value \"{0}\" is invalid.", value));
		}

		public virtual void ParseElementString(string value)
		{
		}

		public void ParseHexString(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Only the first 24 hex characters, which are 96 bits, are used; the rest are dropped.
			if (value.Length > 24)
				value = value.Substring(0, 24);

			Bits bits = Bits.FromHex(value);

			// Some values are not completely specified, so we need
			// to pull out the informaton based on the type being
			// filled.

			if (Type == IdentityType.None)
			{
				// With no Type yet, only the type and filter are read and members stay untouched;
				// this is all FromString's first pass needs.
				Type = (IdentityType)bits.GetByte(0);
				FilterValue = bits.GetByte(8, 3);
			}
			else if (Type == (IdentityType)bits.GetByte(0))
			{
				// With a matching type, the full header is read before ParseBits, since subclasses
				// look up widths by Partition.
				FilterValue = bits.GetByte(8, 3);
				Partition = bits.GetByte(11, 3);
				ParseBits(bits);
			}
			else
				throw new System.ArgumentException(string.Format("This value cannot be assigned to an EPC of type \"{0}\".", Type), "value");
		}

		public void ParseCompressedString(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Components are assigned by position and converted to the type of the member's
			// current value, so each member must already hold a typed value. A null value reports
			// TypeCode.Empty and throws. Surplus components or members are ignored: 5 components
			// for 3 members uses the first 3.
			string[] components = value.Split('.');

			for (int i = 0; i < Members.Count && i < components.Length; i++)
			{
				switch(Members[i].TypeCode)
				{
					case TypeCode.UInt64:
						Members[i].Value = Convert.ToUInt64(components[i]); break;

					case TypeCode.UInt32:
						Members[i].Value = Convert.ToUInt32(components[i]); break;

					case TypeCode.UInt16:
						Members[i].Value = Convert.ToUInt16(components[i]); break;

					case TypeCode.Byte:
						Members[i].Value = Convert.ToByte(components[i]); break;

					default:
						throw new NotSupportedException(string.Format("The type code \"{0}\" is not supported.", Members[i].TypeCode));
				}
			}
		}

		// ---------------------------------------------------------------------
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			// Joins member values with dots in member order, the order ParseCompressedString reads
			// back. With no members, the result is empty.
			for (int i = 0; i < Members.Count; i++)
			{
				result.Append(Members[i].Value);

				if (i < Members.Count - 1)
					result.Append(".");
			}

			return result.ToString();
		}

		public string ToUriString()
		{
			return ToUriString(UriFormat.ID);
		}

		public string ToUriString(UriFormat format)
		{
			if (format == UriFormat.ID)
			{
				List<string> values = new List<string>();

				foreach (Member m in Members)
				{
					if (m.Value != null)
					{
						// Each non-null member is looked up in its own table by the shared
						// Partition. Where a row exists, the value is cut by Truncate and
						// left-padded with zeros to that row's digit length, so prefix 614141
						// under a 7-digit row becomes 0614141. Members with no matching row, such
						// as serial numbers, are written as they are.
						var partition = m.PartitionTable.GetPartition(Partition);

						if (partition != null)
							values.Add(m.Value.ToString().Truncate(partition.DigitLength).PadLeft(partition.DigitLength, '0'));
						else
							values.Add(m.Value.ToString());
					}
				}

				// Any format other than ID throws; Tag and Raw are accepted only as names.
				return format.ToString(Type) + string.Join(".", values.ToArray());
			}
			else
				throw new NotSupportedException(string.Format("The URI format \"{0}\" is not supported.", format.Name));
		}

		public string ToElementString()
		{
			// The base ToCodeString returns null, so both code-string forms give null unless a
			// subclass overrides them.
			return ToCodeString(true);
		}


		public virtual string ToCodeString()
		{
			return ToCodeString(false);
		}

		public virtual string ToCodeString(bool includeApplicationIdentifier)
		{
			return null;
		}

		/// <summary>
		/// Converts an EPC structure to a string of hexadecimal numbers.
		/// </summary>
		public string ToHexString()
		{
			// Layout is 96 bits: the 8-bit type, 3 filter bits at bit 8, 3 partition bits at bit
			// 11, and then the subclass writes its members from bit 14 on in GetBits.
			Bits bits = new Bits(96);

			bits.SetValue((byte)Type, 0);
			bits.SetValue(FilterValue, 8, 3);
			bits.SetValue(Partition, 11, 3);

			GetBits(bits);

			return bits.ToHex();
		}

		#endregion



		#region instance methods ...

		// ---------------------------------------------------------------------
		public void SetMemberValue(string name, object value)
		{
			// Unknown names are ignored silently, but a null value for a known name throws. The
			// value's runtime type must equal the type of the current value: passing an int to a
			// member holding a uint throws ArgumentException, so callers must cast to the exact
			// type.
			if (!Members.Contains(name))
				return;

			if (value == null)
				throw new ArgumentNullException("value");

			Member member = Members[name];

			if (member != null)
			{
				if (member.TypeCode.Equals(System.Type.GetTypeCode(value.GetType())))
					member.Value = value;
				else
					throw new ArgumentException(string.Format("The argument \"{0}\" must be of type \"{1}\".", "value", member.TypeCode));
			}
		}

		/// <summary>
		/// Returns null both for unknown names and for members whose value is null.
		/// </summary>
		public object GetMemberValue(string name)
		{
			if (!Members.Contains(name))
				return null;

			Member member = Members[name];

			if (member != null)
				return member.Value;
			else
				return null;
		}

		/// <summary>
		/// Subclass hooks. ParseValues receives the dotted part of a URI; ParseBits and GetBits
		/// read and write the members from bit 14 on. The base versions leave members unchanged.
		/// </summary>
		protected virtual void ParseValues(string valueString)
		{
		}

		protected virtual void ParseBits(Bits bits)
		{
		}

		protected virtual void GetBits(Bits bits)
		{
		}


		#endregion



		#region helper classes ...

		protected class Member
		{
			public PartitionTable PartitionTable { get; private set; }

			public string Name { get; private set; }
			public object Value { get; set; }

			/// <summary>
			/// Derived from the current value rather than stored, so assigning Value can change it,
			/// and a null value yields Empty.
			/// </summary>
			public TypeCode TypeCode
			{
				get
				{
					if (Value != null)
						return System.Type.GetTypeCode(Value.GetType());
					else
						return TypeCode.Empty;
				}
			}

			public Member(string name, object initialValue, PartitionTable partitionTable)
			{
				Name = name;
				Value = initialValue;

				// A null table is replaced with an empty one, so partition lookups on such members
				// return null instead of failing.
				if (partitionTable != null)
					PartitionTable = partitionTable;
				else
					PartitionTable = new PartitionTable();
			}
		}

		protected class MemberCollection : List<Member>
		{
			public int IndexOf(string name)
			{
				// The first match wins if names repeat.
				for (int i = 0; i < Count; i++)
					if (this[i].Name.Equals(name))
						return i;

				return -1;
			}
			public bool Contains(string name)
			{
				return IndexOf(name) > -1;
			}

			public void Add(string name, object initialValue, PartitionTable table)
			{
				Add(new Member(name, initialValue, table));
			}

			public Member this[string name]
			{
				// An unknown name gives index -1, and the List indexer throws
				// ArgumentOutOfRangeException, which is why the Get and Set methods check Contains
				// first.
				get { return this[IndexOf(name)]; }
			}
		}

		/// <summary>
		/// Each row ties a partition value to the bit width and decimal digit width a member takes
		/// under that partition.
		/// </summary>
		protected class PartitionTable : List<PartitionTable.Item>
		{
			public class Item
			{
				public byte Value { get; internal set; }
				public int BitLength { get; private set; }
				public int DigitLength { get; private set; }


				public Item (byte value, int bitLength, int digitLength)
				{
					this.Value = value;
					this.BitLength = bitLength;
					this.DigitLength = digitLength;
				}
			}


			public void Add(byte value, int bitLength, int digitLength)
			{
				base.Add(new Item (value, bitLength, digitLength));
			}

			/// <summary>
			/// Scans rows in order and returns the first match, or null when none matches.
			/// </summary>
			public Item GetPartition(int value)
			{
				foreach (Item i in this)
					if (i.Value == value)
						return i;

				return null;
			}

			/// <summary>
			/// Reverse lookup used when parsing dotted values: the digit count of the written
			/// prefix chooses the partition.
			/// </summary>
			public Item GetPartitionByDigitLength(int digitLength)
			{
				foreach (Item i in this)
					if (i.DigitLength == digitLength)
						return i;

				return null;
			}
		}

		#endregion
	}
}
