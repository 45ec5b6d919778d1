/*
 * Sales order header plus its lines; Lines starts as an empty list.
 */
using System.Collections.Generic;

namespace SolviTo.Business.Models
{
	public class SalesOrder : SalesOrderHead
	{
		public IList<OrderLine> Lines { get; set; } = new List<OrderLine>();
	}
}
