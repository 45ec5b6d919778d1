/*
 * Contract for a binding context that exposes a settable OnDelete command.
 */
using System.Windows.Input;

namespace TorsaLin.Pages
{
    public interface IContextActionsBinding
    {
        ICommand OnDelete { get; set; }
    }
}
