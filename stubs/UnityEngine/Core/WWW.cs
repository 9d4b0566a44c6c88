// The engine's stand-in: WWW. Local files are read from disk, http on this machine is fetched; anything else fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public class WWW : IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		Task<byte[]> m_Task;
		byte[] m_Bytes;
		string m_Error;
		bool m_Done;
		Texture2D m_Texture;

		public string url { get; private set; }
		public ThreadPriority threadPriority { get; set; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Uri uri;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
				if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
				else m_Error = "Couldn't open file " + path;
				m_Done = true;
			}
			else if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https") && (uri.IsLoopback || uri.Host == "localhost"))
			{
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				m_Task = Fetch(req);
			}
			else { m_Error = "Cannot resolve destination host"; m_Done = true; }
		}

		static async Task<byte[]> Fetch(HttpRequestMessage req)
		{
			using (HttpResponseMessage resp = await s_Http.SendAsync(req).ConfigureAwait(false))
			{
				if (!resp.IsSuccessStatusCode) throw new HttpRequestException((int)resp.StatusCode + " " + resp.ReasonPhrase);
				return await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		public bool isDone
		{
			get
			{
				if (!m_Done && m_Task != null && m_Task.IsCompleted)
				{
					if (m_Task.Status == TaskStatus.RanToCompletion) m_Bytes = m_Task.Result;
					else m_Error = m_Task.Exception?.GetBaseException().Message ?? "Request aborted";
					m_Done = true;
				}
				return m_Done;
			}
		}
		/// <summary>
		/// Progress jumps from 0 to 1 in this stub, while Unity reports the share downloaded so
		/// far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && isDone && m_Error == null)
				{
					byte[] b = bytes;
					bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P';
					// This texture is given only a size, read from the PNG header (else 8 by 8),
					// with no image data put into it, while Unity decodes PNG or JPG bytes.
					m_Texture = png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
				}
				return m_Texture;
			}
		}
		/// <summary>
		/// Dispose does nothing in this stub, so a running request goes on, while Unity aborts it
		/// and frees its resources.
		/// </summary>
		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
		readonly List<string> m_Files = new List<string>();
		readonly string m_Boundary = "----" + Guid.NewGuid().ToString("N");
		bool m_Multipart;

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); m_Files.Add(null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			m_Multipart = true;
			m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents ?? new byte[0]));
			m_Files.Add(fileName ?? fieldName + ".dat");
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				for (int i = 0; i < m_Fields.Count; i++)
				{
					string k = m_Fields[i].Key;
					byte[] v = m_Fields[i].Value;
					if (!m_Multipart)
					{
						string part = (i > 0 ? "&" : "") + Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(v));
						ms.Write(Encoding.UTF8.GetBytes(part));
						continue;
					}
					string head = "--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + k + "\"" +
						(m_Files[i] != null ? "; filename=\"" + m_Files[i] + "\"\r\nContent-Type: application/octet-stream" : "") + "\r\n\r\n";
					ms.Write(Encoding.UTF8.GetBytes(head));
					ms.Write(v);
					ms.Write(Encoding.UTF8.GetBytes("\r\n"));
				}
				if (m_Multipart) ms.Write(Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
				return ms.ToArray();
			}
		}
	}
}
