/*
 * Adds a SelectAllOnFocus flag to Entry; nothing here acts on it.
 */
using Xamarin.Forms;

namespace TorsaLin.Elements
{
    public class ExtendedEntry : Entry
    {
        public bool SelectAllOnFocus { get; set; }
    }
}
