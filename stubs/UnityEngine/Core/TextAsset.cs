// The engine's stand-in: TextAsset and ScriptableObject.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		/// <summary>
		/// Unity's TextAsset has public constructors, one of them taking text; here only an
		/// internal one takes bytes.
		/// </summary>
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
	}

	public class ScriptableObject : Object { }
}
