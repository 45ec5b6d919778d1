/*
 * List cell that displays a SynchronizeTask: a narrow color strip on the left, the title and
 * message stacked in the middle, and an activity spinner on the right. Each view binds by property
 * name to the cell's binding context. The row item must therefore expose StatusColor, IsRunning,
 * Title and Message for the cell to update.
 */
using Xamarin.Forms;

namespace TorsaLin.Synchronize {
    internal class SynchronizeTaskCell : ViewCell {
        public SynchronizeTaskCell ()
        {
            // Red shows only until a binding context supplies StatusColor.
            var statusIndicator = new BoxView {
                Color = Color.Red,
                WidthRequest = 12
            };
            // Binding paths are plain strings, so renaming a property on the task breaks the
            // binding silently rather than at compile time.
            statusIndicator.SetBinding (BoxView.ColorProperty, "StatusColor");

            var activityIndicator = new ActivityIndicator {
                WidthRequest = 40,
                HeightRequest = 40
            };
            activityIndicator.SetBinding (ActivityIndicator.IsRunningProperty, "IsRunning");

            var title = new Label {
                FontSize = Device.GetNamedSize (NamedSize.Medium, typeof (Label)),
                FontAttributes = FontAttributes.Bold
            };
            title.SetBinding (Label.TextProperty, "Title");

            var message = new Label {
                FontSize = Device.GetNamedSize (NamedSize.Default, typeof (Label))
            };
            message.SetBinding (Label.TextProperty, "Message");



            View = new StackLayout {
                Padding = 0,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children = {
					statusIndicator,
                    new StackLayout {
                        Padding = 5,
                        Spacing = 5,
                        Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = {
                            new StackLayout {
								// Fill-and-expand gives the text column the spare width and pushes
								// the spinner to the right edge.
								HorizontalOptions = LayoutOptions.FillAndExpand,
                                Children = {
                                    title,
                                    message,
                                }
                            },
                            activityIndicator,
                        }
                    }
                }
            };
        }
    }
}
