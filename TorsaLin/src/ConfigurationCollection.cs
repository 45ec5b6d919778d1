/*
 * Typed reads from one INI section: each getter reads the named key from the section fixed at
 * construction and passes the caller's default on to the reader.
 */
using Syvidex.IO;
using System;

namespace TorsaLin
{
  public class ConfigurationCollection : IConfigurationCollection
  {
    private IniReader ini;
    private string section;

    public ConfigurationCollection(IniReader ini, string section)
    {
      this.ini = ini;
      this.section = section;
    }

    /// <summary>
    /// The defaults are an empty string, 0, false, 0.0 and DateTime.MinValue.
    /// </summary>
    public string GetString(string name, string defaultvalue = "") => ini.ReadString(section, name, defaultvalue);
    public int GetInteger(string name, int defaultvalue = 0) => ini.ReadInt32(section, name, defaultvalue);
    public bool GetBoolean(string name, bool defaultvalue = false) => ini.ReadBoolean(section, name, defaultvalue);
    public double GetDouble(string name, double defaultvalue = 0) => ini.ReadDouble(section, name, defaultvalue);
    public DateTime GetDateTime(string name, DateTime defaultvalue = default(DateTime)) => ini.ReadDateTime(section, name, defaultvalue);
  }
}
