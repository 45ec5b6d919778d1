/*
 * Static holders for the process-wide options and the running application instance, plus the
 * option set a host fills in: feature switches, configuration text, a logging callback, a demo
 * login, login-page links, module types and page factories.
 */
using TorsaLin.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;

namespace TorsaLin
{
  public static class Application
  {
    public static ApplicationOptions Options { get; set; }
    public static IApplication Instance { get; set; }
  }

  public class ApplicationOptions
  {
    public ApplicationType ApplicationType { get; set; }
    public bool DisableUpdate { get; set; }
    public bool UseEmbeddedBrandImage { get; set; }
    public string AppConfiguration { get; set; }
    public Assembly CustomLanguageAssembly { get; set; }
    public Action<TorsaLin.Utils.LogEvent> OnLog { get; set; }
    public string DefaultTerminalConfiguration { get; set; }
    public Credentials DefaultDemoAccount { get; set; }

    public class Url
    {
      public string Label { get; set; }
      public string Link { get; set; }
    }
    
    /// <summary>
    /// Product and Version start from ProductInformation but stay settable, so a host can replace
    /// them.
    /// </summary>
    public string Product { get; set; } = ProductInformation.Product;
    public string Version { get; set; } = ProductInformation.InformationalVersion;

    public bool LicenseCheck { get; set; } = true;
    public string ScanditLicense { get; set; }
    /// <summary>
    /// Get-only collections: callers add to the same list and module set and cannot replace them.
    /// </summary>
    public List<Url> LoginPageUrlList { get; } = new List<Url>();

    public Modules Modules { get; } = new Modules();
    public Func<Page> ServerConfigurationPage;
    public Func<Page> CustomMainPage;
  }
}
