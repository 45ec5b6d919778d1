/*
 * Contracts for the host application. It shows the main page and exposes a read-only configuration
 * collection plus local configurations, one general and one per module context. The collection has
 * typed getters with defaults. The local configuration pairs each typed setter with a getter that
 * takes a default.
 */
using System;

namespace TorsaLin
{
    /// <summary>
    /// Application variants; Standard is first and so is the default value.
    /// </summary>
    public enum ApplicationType
    {
        Standard,
        Custom,
        GroundService,
        TMA,
        FT
    }

    public interface IApplication
    {
        void ShowMainPage();
        IConfigurationCollection Configuration { get; }
        ILocalConfiguration LocalConfiguration { get; }
        ILocalConfiguration GetLocalModuleConfiguration(string context);
    }

    /// <summary>
    /// Read-only typed settings; every getter takes a default value for when the name gives none.
    /// The defaults are false, 0, default(DateTime), an empty string and 0.
    /// </summary>
    public interface IConfigurationCollection
    {
        bool GetBoolean(string name, bool defaultvalue = false);

        double GetDouble(string name, double defaultvalue = 0);

        DateTime GetDateTime(string name, DateTime defaultvalue = default(DateTime));

        string GetString(string name, string defaultvalue = "");

        int GetInteger(string name, int defaultvalue = 0);
    }

    /// <summary>
    /// Local settings as key pairs, with a setter and a getter for each type: string, boolean,
    /// integer, double and date-time.
    /// </summary>
    public interface ILocalConfiguration
    {
        void SetString(string key, string value);
        string GetString(string key, string defaultValue);
        void SetBoolean(string key, bool value);
        bool GetBoolean(string key, bool defaultValue);
        void SetInteger(string key, int value);
        int GetInteger(string key, int defaultValue);
        void SetDouble(string key, double value);
        double GetDouble(string key, double defaultValue);
        void SetDateTime(string key, DateTime value);
        DateTime GetDateTime(string key, DateTime defaultValue);
    }

    public interface IAppConfiguration
    {
        string ToIni();
    }
}
