/*
 * Gives each order cell a destructive Delete context action that passes the cell's bound Order to
 * the OnDelete command of the parent's ContextActionsBinding.
 */
using TorsaLin.Data.Objects;
using Xamarin.Forms;

namespace TorsaLin.Pages.Elements
{
    public abstract class OrderContextActionsViewCell : ViewCell
    {
        public OrderContextActionsViewCell()
        {
            var deleteAction = new MenuItem { Text = L10N.GetText("Delete"), IsDestructive = true };
            // Binding to "." makes the command parameter the cell's own binding context, which is
            // how the Clicked handler recovers the row's Order.
            deleteAction.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            deleteAction.Clicked += (sender, e) =>
            {
                Order order = (Order)((MenuItem)sender).CommandParameter;
                (Parent.BindingContext as ContextActionsBinding).OnDelete.Execute(order);
            };
            ContextActions.Add(deleteAction);
        }
    }
}
