/*
 * Fixed-layout identity with three members and no filter or partition: a 28-bit manager number, a
 * 24-bit object class and a 36-bit serial, packed right after the 8-bit type byte.
 */
using System;

namespace Syvidex.Data.Epc
{
	public class GID : EPC
	{
		// ---------------------------------------------------------------------
		public GID()
		{
			Type = IdentityType.GID;

			Members.Add("GeneralManagerNumber", (uint)0, null);

			Members.Add("ObjectClass", (uint)0, null);

			Members.Add("SerialNumber", (ulong)0, null);
		}

		public GID(string value)
			: this()
		{
			Parse(value);
		}

		// ---------------------------------------------------------------------
		public uint GeneralManagerNumber
		{
			get { return (uint)Members["GeneralManagerNumber"].Value; }
			set { Members["GeneralManagerNumber"].Value = value; }
		}

		public uint ObjectClass
		{
			get { return (uint)Members["ObjectClass"].Value; }
			set { Members["ObjectClass"].Value = value; }
		}

		public ulong SerialNumber
		{
			get { return (ulong)Members["SerialNumber"].Value; }
			set { Members["SerialNumber"].Value = value; }
		}

		// ---------------------------------------------------------------------
		protected override void ParseBits(Bits bits)
		{
			Member gm = Members["GeneralManagerNumber"], oc = Members["ObjectClass"], sn = Members["SerialNumber"];

			// Fields start at bit 8 with no filter or partition bits: 8+28 gives 36, 36+24 gives
			// 60, and 60+36 ends at bit 96.
			gm.Value = bits.GetUInt32(8, 28);
			oc.Value = bits.GetUInt32(36, 24);
			sn.Value = bits.GetUInt64(60, 36);

			// Both are cleared because GID carries neither field.
			Partition = 0;
			FilterValue = 0;
		}


		protected override void GetBits(Bits bits)
		{
			Member gm = Members["GeneralManagerNumber"], oc = Members["ObjectClass"], sn = Members["SerialNumber"];

			bits.SetValue((uint)gm.Value, 8, 28);
			bits.SetValue((uint)oc.Value, 36, 24);
			bits.SetValue((ulong)sn.Value, 60, 36);
		}
		
		// ---------------------------------------------------------------------
		protected override void ParseValues(string valueString)
		{
			// Expects three dotted parts in order. Fewer parts throw IndexOutOfRangeException, and
			// non-numeric parts throw from Convert.
			string[] values = valueString.Split('.');

			Members["GeneralManagerNumber"].Value = Convert.ToUInt32(values[0]);

			Members["ObjectClass"].Value = Convert.ToUInt32(values[1]);

			Members["SerialNumber"].Value = Convert.ToUInt64(values[2]);

			Partition = 0;
			FilterValue = 0;
		}
	}
}
