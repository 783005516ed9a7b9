using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// GET sends the parameters in the query, POST as a form.
	/// </summary>
	public class BackendRequest
	{
		public enum Method
		{
			Get,
			Post,
		}

		public Method method { get; private set; }

		public Uri uri { get; private set; }

		/// <summary>
		/// The request class this was made from, or null.
		/// </summary>
		public Type requestType { get; private set; }

		/// <summary>
		/// Where a successful reply's text is also written, or null.
		/// </summary>
		public string cachePath { get; private set; }

		/// <summary>
		/// 秒
		/// </summary>
		public float timeout = 30f;

		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

		public BackendRequest(string url) : this(Method.Post, url, null, null)
		{
		}

		public BackendRequest(Method method, string url, Type requestType, string cachePath)
		{
			this.method = method;
			this.uri = new Uri(url);
			this.requestType = requestType;
			this.cachePath = cachePath;
		}

		public void SetSession(string name, string session)
		{
			parameters[name] = session;
		}

		public Dictionary<string, string> GetHeaders()
		{
			return _headers;
		}

		/// <summary>
		/// Signs the method, path and parameters (sorted by name) with HMAC-SHA256: the key is the
		/// secret XORed with the mask, the salt ends the signed text. Call after every parameter is set.
		/// </summary>
		public void SetSignature(string key, string secret, string salt, string mask)
		{
			byte[] secretBytes = Encoding.UTF8.GetBytes(secret);
			byte[] maskBytes = Encoding.UTF8.GetBytes(mask);
			for (int i = 0; i < secretBytes.Length; i++)
			{
				secretBytes[i] ^= maskBytes[i % maskBytes.Length];
			}
			string text = method.ToString().ToUpperInvariant() + "\n" + uri.AbsolutePath + "\n" + ParameterText() + "\n" + salt;
			using (HMACSHA256 hmac = new HMACSHA256(secretBytes))
			{
				_headers[key] = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
			}
		}

		/// <summary>
		/// Each parameter as it goes on the wire.
		/// </summary>
		public Dictionary<string, string> GetParameterStrings()
		{
			return parameters.ToDictionary(p => p.Key, p => Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? string.Empty);
		}

		private string ParameterText()
		{
			return string.Join("&", GetParameterStrings().OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		}
	}
}
