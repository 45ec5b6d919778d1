/*
 * Gives order line cells a Delete context action that hands the bound OrderLine to the OnDelete
 * command of the parent's ContextActionsBinding. A bindable flag can add or remove that action at
 * runtime. The single MenuItem is kept in a field so toggling reuses the same instance.
 */
using TorsaLin.Data.Objects;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TorsaLin.Pages.Elements
{
    public abstract class OrderLineContextActionsViewCell : ViewCell
    {
        readonly MenuItem _deleteAction;

        public OrderLineContextActionsViewCell()
        {
            _deleteAction = new MenuItem { Text = L10N.GetText("Delete"), IsDestructive = true };
            _deleteAction.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            _deleteAction.Clicked += (sender, e) =>
            {
                OrderLine orderLine = (OrderLine)((MenuItem)sender).CommandParameter;
                (Parent.BindingContext as ContextActionsBinding).OnDelete.Execute(orderLine);
            };
            ContextActions.Add(_deleteAction);
        }

        /// <summary>
        /// The default of true matches the constructor, which adds the action straight away; TwoWay
        /// is only the default binding mode.
        /// </summary>
        public static readonly BindableProperty DeleteActionEnabledProperty = BindableProperty.Create(
            propertyName: nameof(DeleteActionEnabled),
            returnType: typeof(bool),
            declaringType: typeof(OrderLineContextActionsViewCell),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay);

        public bool DeleteActionEnabled
        {
            get { return (bool)GetValue(DeleteActionEnabledProperty); }
            set { SetValue(DeleteActionEnabledProperty, value); }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Each branch checks Contains first, so setting the same value again never adds the
            // action twice or removes one that is absent.
            if (propertyName == DeleteActionEnabledProperty.PropertyName)
            {
                if (DeleteActionEnabled && !ContextActions.Contains(_deleteAction))
                    ContextActions.Add(_deleteAction);

                if (!DeleteActionEnabled && ContextActions.Contains(_deleteAction))
                    ContextActions.Remove(_deleteAction);
            }
        }
    }
}
