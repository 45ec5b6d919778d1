/*
 * Stores and reads typed settings as strings through BusinessLayer, always under the context given
 * at construction. Each setter turns its value into text before writing. Each typed getter reads
 * the raw string with a null default and hands it, together with the caller's default, to a
 * Syvidex.Function parse helper. Reads and writes for one key therefore round-trip only as far as
 * the written text matches what the parse helper accepts.
 */
using System;
using System.Globalization;
using Syvidex;

namespace TorsaLin.Data
{
	/// <summary>
	/// Local configuration provides settings per context.
	/// </summary>
    public class LocalConfiguration : ILocalConfiguration
	{
		/// <summary>
		/// Passed as the first argument to every BusinessLayer read and write made by this
		/// instance.
		/// </summary>
		private string context;

        public LocalConfiguration(string context)
		{
            this.context = context;
		}

        public void SetString(string key, string value)
        {
            BusinessLayer.SetLocalConfigurationValue(this.context, key, value);
        }

        public string GetString(string key, string defaultValue)
        {
            return BusinessLayer.GetLocalConfigurationValue(this.context, key, defaultValue);
        }

        public void SetBoolean(string key, bool value)
        {
            // bool.ToString() writes "True" or "False".
            BusinessLayer.SetLocalConfigurationValue(this.context, key, value.ToString());
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            // GetString is asked for null rather than the typed default, so a missing key reaches
            // ParseBoolean as null and the caller's default is applied there.
            return Syvidex.Function.ParseBoolean(this.GetString(key, null), defaultValue);
        }

        public void SetInteger(string key, int value)
        {
            BusinessLayer.SetLocalConfigurationValue(this.context, key, value.ToString());
        }

        public int GetInteger(string key, int defaultValue)
        {
            return Syvidex.Function.ParseInteger(this.GetString(key, null), defaultValue);
        }

        public void SetDouble(string key, double value)
        {
            // Invariant culture keeps the decimal point as "." whatever the device locale, so 1.5
            // is stored as "1.5" and not "1,5".
            BusinessLayer.SetLocalConfigurationValue(this.context, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public double GetDouble(string key, double defaultValue)
        {
            return Syvidex.Function.ParseDouble(this.GetString(key, null),defaultValue);
        }

        public void SetDateTime(string key, DateTime value)
        {
            // Dates are written as text through the ToIsoDateTime extension and read back through
            // ParseDateTime.
            BusinessLayer.SetLocalConfigurationValue(this.context,key, value.ToIsoDateTime());
        }

        public DateTime GetDateTime(string key, DateTime defaultValue)
        {
            return Syvidex.Function.ParseDateTime(this.GetString(key, null),defaultValue);
        }
 	}
}
