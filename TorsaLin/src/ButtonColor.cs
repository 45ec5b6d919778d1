/*
 * Maps the colour presets to text and background colours for buttons, image buttons and
 * button-grid view models. Apply switches on the enum value. The named Red, Green, Gray, Blue and
 * Yellow helpers set the same colour pairs: on view models directly, on buttons through Apply.
 */
using Xamarin.Forms;
using TorsaLin.ViewModels;

namespace TorsaLin
{
  /// <summary>
  /// Button colour presets: white text, except black on yellow, gold and white.
  /// </summary>
  public static class ButtonColor
  {
    /// <summary>
    /// Backgrounds come from these fields; the text colour is picked case by case.
    /// </summary>
    private static readonly Xamarin.Forms.Color _red = Xamarin.Forms.Color.Red;
    private static readonly Xamarin.Forms.Color _green = Xamarin.Forms.Color.Green;
    private static readonly Xamarin.Forms.Color _gray = Xamarin.Forms.Color.Gray;
    private static readonly Xamarin.Forms.Color _blue = Xamarin.Forms.Color.Blue;
    private static readonly Xamarin.Forms.Color _yellow = Xamarin.Forms.Color.Yellow;
    private static readonly Xamarin.Forms.Color _orange = Xamarin.Forms.Color.Orange;
    private static readonly Xamarin.Forms.Color _gold = Xamarin.Forms.Color.Gold;
    private static readonly Xamarin.Forms.Color _white = Xamarin.Forms.Color.White;

    /// <summary>
    /// The role names share the value, and so the look, of the basic colour they stand for.
    /// </summary>
    public enum Color
    {
      /// <summary>
      /// The eight base names take values 0 to 7 in order, so Blue is 0 and White is 7; every alias
      /// below reuses one of them.
      /// </summary>
      Blue, Gray, Green, Red, Yellow, Orange, Gold, White,
      Grey = Gray, Normal = Gray, Standard = Gray, Secondary = Gray, ClearAll = Gray,
      Primary = Blue, MainTheme = Blue, Accent = Orange,
      Accept = Green, Confirmation = Green, Positive = Green, Save = Green, FlatGreen = Green,
      Cancel = Red, Delete = Red, Error = Red, Negative = Red, FlatRed = Red
    }

    /// <summary>
    /// Equal to Color.Gray through the Secondary alias.
    /// </summary>
    public const Color SecondaryButtonStyle = Color.Secondary;

    /// <summary>
    /// Sets the view model's colours directly, giving the same pair that Apply gives a Button for
    /// Red.
    /// </summary>
    public static void Red(ButtonGridButtonViewModel button)
    {
      button.TextColor = Xamarin.Forms.Color.White;
      button.BackgroundColor = _red;
    }

    public static void Red(Button button) => Apply(button, Color.Red);

    public static void Green(ButtonGridButtonViewModel button)
    {
      button.TextColor = Xamarin.Forms.Color.White;
      button.BackgroundColor = _green;
    }
    
    public static void Green(Button button) => Apply(button, Color.Green);

    public static void Gray(ButtonGridButtonViewModel button)
    {
        button.TextColor = Xamarin.Forms.Color.White;
        button.BackgroundColor = _gray;
    }

    public static void Gray(Button button) => Apply(button, Color.Gray);

    public static void Blue(ButtonGridButtonViewModel button)
    {
        button.TextColor = Xamarin.Forms.Color.White;
        button.BackgroundColor = _blue;
    }

    /// <summary>
    /// Declared with this, so it can also be called as button.Blue().
    /// </summary>
    public static void Blue(this Button button) => Apply(button, Color.Blue);

    public static void Yellow(ButtonGridButtonViewModel button)
    {
        button.TextColor = Xamarin.Forms.Color.Black;
        button.BackgroundColor = _yellow;
    }

    public static void Yellow(Button button) => Apply(button, Color.Yellow);

    /// <summary>
    /// Aliases share values with the base names, so Apply(button, Color.Cancel) takes the Red case:
    /// white text on red. A value outside 0 to 7 matches no case and leaves the button unchanged.
    /// </summary>
    public static void Apply(Button button, Color color)
    {
      switch (color)
      {
        case Color.Yellow:
          button.TextColor = Xamarin.Forms.Color.Black;
          button.BackgroundColor = _yellow;
          break;
        case Color.Blue:
          button.TextColor = Xamarin.Forms.Color.White;
          button.BackgroundColor = _blue;
          break;
        case Color.Red:
          button.TextColor = Xamarin.Forms.Color.White;
          button.BackgroundColor = _red;
          break;
        case Color.Green:
          button.TextColor = Xamarin.Forms.Color.White;
          button.BackgroundColor = _green;
          break;
        case Color.Gray:
          button.TextColor = Xamarin.Forms.Color.White;
          button.BackgroundColor = _gray;
          break;
        case Color.Orange:
          button.TextColor = Xamarin.Forms.Color.White;
          button.BackgroundColor = _orange;
          break;
        case Color.Gold:
          button.TextColor = Xamarin.Forms.Color.Black;
          button.BackgroundColor = _gold;
          break;
        case Color.White:
          button.TextColor = Xamarin.Forms.Color.Black;
          button.BackgroundColor = _white;
          break;
      }
    }

    /// <summary>
    /// Same mapping as for Button, but it sets only the background colour.
    /// </summary>
    public static void Apply(ImageButton button, Color color)
    {
      switch (color)
      {
        case Color.Yellow:
          button.BackgroundColor = _yellow;
          break;
        case Color.Blue:
          button.BackgroundColor = _blue;
          break;
        case Color.Red:
          button.BackgroundColor = _red;
          break;
        case Color.Green:
          button.BackgroundColor = _green;
          break;
        case Color.Gray:
          button.BackgroundColor = _gray;
          break;
        case Color.Orange:
          button.BackgroundColor = _orange;
          break;
        case Color.Gold:
          button.BackgroundColor = _gold;
          break;
        case Color.White:
          button.BackgroundColor = _white;
          break;
      }
    }
  }
}
