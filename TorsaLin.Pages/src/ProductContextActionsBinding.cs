/*
 * Holds the command that a context action invokes to favorite a product.
 */
using System.Windows.Input;

namespace TorsaLin.Pages {
	public class ProductContextActionsBinding : IProductContextActionsBinding {
		public ICommand OnFavorite { get; set; }
	}
}
