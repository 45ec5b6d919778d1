/*
 * Sends a byte buffer or an encoded string as the body of an HTTP POST to a fixed URI, with
 * optional credentials, and reports only the response status code.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Syvidex.Net
{
	public class WebPoster
	{
		private Uri _uri;
		private string userName;
		private string password;

		public WebPoster(string uri)
		{
			_uri = new Uri(uri);
		}

		public WebPoster(string uri,string userName,string password)
			: this(uri)
		{
			this.userName = userName;
			this.password = password;
		}

		public override string ToString()
		{
			return _uri.ToString();
		}

		/// <summary>
		/// Error statuses arrive as a WebException carrying the response, so their code is still
		/// returned. When no response exists, the failure falls to the outer catch and
		/// RequestTimeout is reported. Exceptions while sending the body are not caught.
		/// </summary>
		public HttpStatusCode Post(byte[] buffer, string contentType)
		{
			WebRequest request = WebRequest.Create(_uri);
			request.Method = "POST";
			request.ContentType = contentType;
			request.ContentLength = buffer.Length;

			// Credentials are attached only when a user name was given.
			if (!string.IsNullOrEmpty(userName))
				request.Credentials = new NetworkCredential(userName, password);

			using (var stream = request.GetRequestStream())
			{
				stream.Write(buffer, 0, buffer.Length);
			}

			HttpWebResponse response = null;

			try
			{
				try
				{
					response = (HttpWebResponse)request.GetResponse();

				}
				catch (WebException ex)
				{
					response = (HttpWebResponse)ex.Response;
				}

				return response.StatusCode;
			}
			catch
			{
				return HttpStatusCode.RequestTimeout;
			}
			finally
			{
				if (response != null)
					response.Close();
			}
		}

		public HttpStatusCode Post(string data, Encoding encoding, string contentType)
		{
			return Post(encoding.GetBytes(data), contentType);
		}

		/// <summary>
		/// Content type defaults to text/html, and the shortest overload also defaults to UTF-8.
		/// </summary>
		public HttpStatusCode Post(string data, Encoding encoding)
		{
			return Post(data, encoding, "text/html");
		}

		public HttpStatusCode Post(string data)
		{
			return Post(data, Encoding.UTF8);
		}
	}
}
