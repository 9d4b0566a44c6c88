// LZMA SDK replacement: the Encoder and Decoder that SevenZipUtil calls hand on to SharpCompress's LZMA coder.
using System;
using System.IO;
using Lz = SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	public enum CoderPropID
	{
		DictionarySize,
		PosStateBits,
		LitContextBits,
		LitPosBits,
		NumFastBytes,
		MatchFinder,
		EndMarker
	}
}

namespace SevenZip.Compression.LZMA
{
	public class Encoder : IWriteCoderProperties
	{
		MemoryStream _packed;
		Lz.LzmaStream _lzma;

		// One coder per stream, made on first need: its 5 property bytes are the ones Code's output is read with.
		Lz.LzmaStream Lzma
		{
			get
			{
				if (_lzma == null)
				{
					_packed = new MemoryStream();
					_lzma = new Lz.LzmaStream(new Lz.LzmaEncoderProperties(false), false, _packed);
				}
				return _lzma;
			}
		}

		public void WriteCoderProperties(Stream outStream)
		{
			byte[] p = Lzma.Properties;
			outStream.Write(p, 0, p.Length);
		}

		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			Lz.LzmaStream lzma = Lzma;
			byte[] buf = new byte[1 << 16];
			long left = inSize < 0 ? long.MaxValue : inSize;
			int n;
			while (left > 0 && (n = inStream.Read(buf, 0, (int)Math.Min(buf.Length, left))) > 0)
			{
				lzma.Write(buf, 0, n);
				left -= n;
			}
			lzma.Dispose();
			_packed.WriteTo(outStream);
			_lzma = null;
			_packed = null;
		}
	}

	public class Decoder : ISetDecoderProperties
	{
		readonly Lz.Decoder _decoder = new Lz.Decoder();

		public void SetDecoderProperties(byte[] properties)
		{
			_decoder.SetDecoderProperties(properties);
		}

		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			_decoder.Code(inStream, outStream, inSize, outSize, null);
		}
	}
}
