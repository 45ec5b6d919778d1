/*
 * Contract for a binding context that exposes a settable OnFavorite command.
 */
using System.Windows.Input;

namespace TorsaLin.Pages
{
    public interface IProductContextActionsBinding
    {
        ICommand OnFavorite { get; set; }
    }
}
