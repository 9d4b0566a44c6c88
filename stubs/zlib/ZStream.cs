// ComponentAce zlib replacement: ZStream's one-call deflate/inflate hand on to System.IO.Compression.ZLibStream (zlib format).
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
	public sealed class zlibConst
	{
		public const int Z_FINISH = 4;
		public const int Z_OK = 0;
		public const int Z_STREAM_END = 1;
		public const int Z_STREAM_ERROR = -2;
		public const int Z_DATA_ERROR = -3;
		public const int Z_BUF_ERROR = -5;
	}

	public sealed class ZStream
	{
		public byte[] next_in;
		public int avail_in;
		public byte[] next_out;
		public int avail_out;
		public long total_out;

		int level = -2;
		bool inflating;

		public int deflateInit(int level)
		{
			if (level < -1 || level > 9)
				return zlibConst.Z_STREAM_ERROR;
			this.level = level;
			return zlibConst.Z_OK;
		}

		/// <summary>
		/// The flush argument is ignored in this stub. All input is compressed and the stream is
		/// finished in one call, which returns Z_STREAM_END. In zlib, only Z_FINISH ends the
		/// stream, and other flush values can return Z_OK with output still pending.
		/// </summary>
		public int deflate(int flush)
		{
			if (level < -1)
				return zlibConst.Z_STREAM_ERROR;
			var ms = new MemoryStream();
			CompressionLevel cl = level == 0 ? CompressionLevel.NoCompression : level > 0 && level <= 5 ? CompressionLevel.Fastest : level == 9 ? CompressionLevel.SmallestSize : CompressionLevel.Optimal;
			using (var z = new ZLibStream(ms, cl, true))
				z.Write(next_in, 0, avail_in);
			return Output(ms);
		}

		public int deflateEnd()
		{
			level = -2;
			return zlibConst.Z_OK;
		}

		public int inflateInit()
		{
			inflating = true;
			return zlibConst.Z_OK;
		}

		public int inflate(int flush)
		{
			if (!inflating)
				return zlibConst.Z_STREAM_ERROR;
			var ms = new MemoryStream();
			try
			{
				using (var z = new ZLibStream(new MemoryStream(next_in, 0, avail_in), CompressionMode.Decompress))
					z.CopyTo(ms);
			}
			catch (InvalidDataException)
			{
				return zlibConst.Z_DATA_ERROR;
			}
			return Output(ms);
		}

		public int inflateEnd()
		{
			inflating = false;
			return zlibConst.Z_OK;
		}

		// The whole input is taken in one call; output that does not fit in next_out is a buffer error.
		int Output(MemoryStream ms)
		{
			avail_in = 0;
			int n = (int)Math.Min(ms.Length, avail_out);
			Array.Copy(ms.GetBuffer(), 0, next_out, 0, n);
			avail_out -= n;
			total_out += n;
			return n < ms.Length ? zlibConst.Z_BUF_ERROR : zlibConst.Z_STREAM_END;
		}
	}
}
