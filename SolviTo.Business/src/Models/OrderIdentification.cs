/*
 * Base class for all orders. Subclasses fix the type and level; after that the level cannot
 * change, and the type changes only through ChangeOrderType.
 */
using System;

namespace SolviTo.Business.Models
{
	public class OrderIdentification
	{
		public OrderIdentification(OrderType type, OrderLevel level)
		{
			Type = type;
			Level = level;
		}

		public int ID { get; set; }
		public OrderType Type { get; private set; }
		public OrderLevel Level { get; }
		public OrderStatus Status { get; set; }

		public override string ToString()
		{
			return $"[ ID={ID}, Type={Type}, Level={Level}, Status={Status} ]";
		}

		/// <summary>
		/// Only Sale to Picking and Production to ProductionTask are allowed. Any other change
		/// throws a plain Exception, including setting a type to itself. For example, Picking back
		/// to Sale throws.
		/// </summary>
		public void ChangeOrderType(OrderType type)
		{
			if (Type == OrderType.Sale && type == OrderType.Picking)
			{
				Type = type;
				return;
			}

			if (Type == OrderType.Production && type == OrderType.ProductionTask)
			{
				Type = type;
				return;
			}

			throw new Exception($"It's illegal to change order type from {Type} to {type}");
		}
	}
}
