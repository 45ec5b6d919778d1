/*
 * Base for app modules: each one supplies a root page, an icon and a title, and exposes busy and
 * badge state that raises PropertyChanged for bound views.
 */
using System.ComponentModel;
using TorsaLin.Helpers;
using Xamarin.Forms;

namespace TorsaLin
{
  public abstract class BaseModule : INotifyPropertyChanged
  {
    public abstract Page RootPage { get; }
    public abstract ImageSource Icon { get; }
    public abstract string Title { get; }

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private int? _badgeCount = null;
    /// <summary>
    /// The badge shows only when a count is set and the module is not busy; e.g. BadgeCount 3 with
    /// IsBusy true stays hidden until IsBusy turns false.
    /// </summary>
    public bool ShowBadge => _badgeCount.HasValue && !_isBusy;
    public int? BadgeCount
    {
      get
      {
        return _badgeCount;
      }
      set
      {
        _badgeCount = value;
        // ShowBadge is derived, so both setters that feed it also announce it; without this, a
        // binding to ShowBadge would not refresh.
        OnPropertyChanged(nameof(BadgeCount));
        OnPropertyChanged(nameof(ShowBadge));
      }
    }

    private bool _isBusy = false;
    private BadgeColor _badgeColor;
    public BadgeColor BadgeColor
    {
      get
      {
        return _badgeColor;
      }
      set
      {
        _badgeColor = value;
        OnPropertyChanged(nameof(BadgeColor));
      }
    }
    public bool IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        _isBusy = value;
        OnPropertyChanged(nameof(IsBusy));
        OnPropertyChanged(nameof(ShowBadge));
      }
    }

    /// <summary>
    /// Empty by default; an override can recompute BadgeCount or BadgeColor.
    /// </summary>
    public virtual void UpdateBadge() { }
  }
}
