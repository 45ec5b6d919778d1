/*
 * Moves focus through entries and pickers in the order they were added. When one completes, focus
 * goes to the next enabled, visible element; after the last one, the Completed callback runs
 * instead. The "Keyboard.Hide" setting in the application configuration can hide the keyboard
 * after each move.
 */
using TorsaLin.DependencyServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin
{
  public class AutomaticNextInput
  {
    public Action Completed;

    List<VisualElement> _elements = new List<VisualElement>();

    public void Add(Entry entry)
    {
      _elements.Add(entry);
      entry.Completed += Input_Completed;
    }

    public void Add(Picker picker, bool skipIfSelectedIndexIsZero = false)
    {
      _elements.Add(picker);
      picker.SelectedIndexChanged += (s, e) =>
      {
        // With skipIfSelectedIndexIsZero set, a change to index 0 or to -1 does not advance;
        // otherwise any selection change does.
        if (picker.SelectedIndex > 0 || !skipIfSelectedIndexIsZero)
        {
          Input_Completed(s, e);
        }
      };
    }

    private async void Input_Completed(object sender, EventArgs e)
    {
      if (sender is VisualElement element)
      {
        int currentIndex = _elements.IndexOf(element);
        // Senders that were never added here are ignored.
        if (currentIndex < 0) return;
        
        // Disabled or hidden elements after the sender are skipped; e.g. with A, B (hidden), C in
        // that order, completing A focuses C, and completing C fires Completed.
        VisualElement next = _elements.Skip(currentIndex + 1).FirstOrDefault(x => x.IsEnabled && x.IsVisible);
        if (next != null)
        {
          await Task.Delay(150);
          next.Focus();
          if (Application.Instance.Configuration.GetBoolean("Keyboard.Hide", false))
          {
            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();
          }
        }
        else
        {
          Completed?.Invoke();
        }
      }
    }
    
    /// <summary>
    /// Null when no enabled, visible element has focus.
    /// </summary>
    public VisualElement FocusedElement => _elements.FirstOrDefault(x => x.IsEnabled && x.IsVisible && x.IsFocused);

    public void Focus() => _elements.FirstOrDefault(x => x.IsEnabled && x.IsVisible)?.Focus();
  }
}
