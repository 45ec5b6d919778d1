/*
 * Holds the command that a context action invokes to delete an item.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace TorsaLin.Pages {
	public class ContextActionsBinding : IContextActionsBinding {
		public ICommand OnDelete { get; set; }
	}
}
