/*
 * Displays one Flight as a list row with three labels bound to Header, Details and ReportName. The
 * row background is bound to Error, and the report label is shown or hidden again each time the
 * cell's binding context changes.
 */
using TorsaLin;
using TorsaLin.ValueConverters;
using Xamarin.Forms;

namespace Module.VelvoTro.Views
{
    class FlightCell : ViewCell
    {
        private readonly Label _lblReportName;

        public FlightCell()
        {
            var stack = new StackLayout()
            {
                Padding = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 5,
                Orientation = StackOrientation.Vertical
            };

            // The converter turns an Error of true into red and false into the default color.
            stack.SetBinding(StackLayout.BackgroundColorProperty, nameof(Flight.Error), converter: new BooleanToColorConverter(Color.Default, Color.Red));

            var lblHeader = new Label() { FontSize = FontSize.Large };
            lblHeader.SetBinding(Label.TextProperty, nameof(Flight.Header));
            stack.Children.Add(lblHeader);

            var lblDetails = new Label() { FontSize = FontSize.Medium };
            lblDetails.SetBinding(Label.TextProperty, nameof(Flight.Details));
            stack.Children.Add(lblDetails);

            _lblReportName = new Label() { FontSize = FontSize.Medium };
            _lblReportName.SetBinding(Label.TextProperty, nameof(Flight.ReportName));
            stack.Children.Add(_lblReportName);

            this.View = stack;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var flight = this.BindingContext as Flight;
            // The label is hidden when the flight has no report name, so that an empty line does
            // not take up space. This runs again whenever the cell is given another flight or a
            // null context.
            _lblReportName.IsVisible = flight != null && !string.IsNullOrEmpty(flight.ReportName);
        }
    }
}
