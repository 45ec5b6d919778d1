using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace TorsaLin.Elements
{
	public class HtmlLabel : Label
	{
		/// <summary>
		/// Returns an empty string for null. Breaks may be followed by up to two whitespace
		/// characters and still collapse.
		/// </summary>
		public static string FormatHtmlBody(string htmlBody)
		{
			if (htmlBody == null)
				return "";

			// collapse repeated <br />
			var result = new Regex("(<br />[\\s]{0,2})+").Replace(htmlBody, "<br />");

			//remove html comments
			result = new Regex("<!\\-\\-(.|\\n|\\r)*?\\-\\->").Replace(result, "");

			//If a list entry is on a new line it must be in the same line as the <li> tag
			result = new Regex("<br /><li>").Replace(result, "<li>");

			return result;
		}

	}
}
