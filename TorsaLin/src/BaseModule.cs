/*
 * Generic module base where T is the module type itself. T's namespace keys its embedded
 * resources, its INI section, its local configuration and its localised title. The constructor
 * publishes the instance and the application as static members of BaseModule<T>, so module code
 * can reach them without passing references around.
 */
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using System.IO;
using TorsaLin.Utils;
using TorsaLin.Helpers;
using Syvidex.IO;

namespace TorsaLin
{
  /// <summary>
  /// Each closed type BaseModule&lt;T&gt; has its own static Current and Application.
  /// </summary>
  public abstract class BaseModule<T> : BaseModule where T : BaseModule<T>
  {
    public static T Current { get; private set; }
    public static IApplication Application { get; private set; }

    public BaseModule(IApplication application)
    {
      // Each construction of T overwrites Current, so it points to the latest instance.
      Current = this as T;
      Application = application;
      LocalConfiguration = application.GetLocalModuleConfiguration(Namespace);
    }

    public override string Title => L10N.GetText(Namespace + ".Title");

    public virtual ImageSource GetEmbeddedImageSource(string path)
    {
      // The resource name is the namespace plus the path; e.g. namespace Shop.Orders and
      // "icon.iOS.png" give "Shop.Orders.icon.iOS.png" in T's assembly.
      return ImageSource.FromResource(Namespace + "." + path, typeof(T).GetTypeInfo().Assembly);
    }

    public virtual Stream GetStreamFromFile(string filename)
    {
      var path = Namespace + "." + filename;
      var assembly = typeof(T).GetTypeInfo().Assembly;
      // Returns null when the assembly has no resource of that name.
      return assembly.GetManifestResourceStream(path);
    }

    public override ImageSource Icon => GetEmbeddedImageSource(PlatformTools.OnPlatform("icon.iOS.png", "icon.Android.png", "icon.WinPhone.png"));

    private IConfigurationCollection configuration;
    public IConfigurationCollection Configuration
    {
      get
      {
        // Built once, on first access, from the terminal configuration as it is at that time;
        // later changes to Settings.TerminalConfiguration are not picked up.
        if (configuration == null)
        {
          var ini = IniReader.FromString(Settings.TerminalConfiguration);
          var section = ini.ReadSection(Namespace);
          // Rebuilds a one-section INI that holds only this module's lines, so lookups cannot
          // reach other sections.
          ini = IniReader.FromString($"[{Namespace}]\r\n{string.Join("\r\n", section)}");
          configuration = new ConfigurationCollection(ini, Namespace);
        }
        return configuration;
      }
    }
    public ILocalConfiguration LocalConfiguration { get; private set; }

    protected string Namespace
    {
      get
      {
        return typeof(T).Namespace;
      }
    }
  }
}
