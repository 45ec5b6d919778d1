/*
 * Remeasures the picker whenever its selection changes, so the layout can resize it for the newly
 * shown item.
 */
using Xamarin.Forms;

namespace TorsaLin.Elements
{
    public class ExtendedPicker : Picker
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if(propertyName == SelectedIndexProperty.PropertyName)
            {
                InvalidateMeasure();
            }
        }
    }
}
