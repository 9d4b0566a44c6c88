/*
 * Compresses and inflates byte arrays with zlib through a single shared 5 MB output buffer. Each
 * method copies the bytes actually produced into a new array of exactly that length.
 */
using System;
using ComponentAce.Compression.Libs.zlib;

namespace GameBase.Util
{
    public static class ZipUtil
    {
        /// <summary>
        /// 5 MB caps the output size of either call.
        /// </summary>
        public const int BUFFER_SIZE = 1024 * 1024 * 5;
        static private byte[] _buffer = new byte[BUFFER_SIZE];

        static public byte[] Decompress(byte[] data)
        {
            ZStream stream = new ZStream();

            stream.next_in = data;
            stream.avail_in = data.Length;

            stream.next_out = _buffer;
            stream.avail_out = _buffer.Length;

            if (stream.inflateInit() != zlibConst.Z_OK)
                return null;

            // The stream has to end within one call. Output larger than the buffer, or incomplete
            // or corrupt input, fails to reach Z_STREAM_END and gives null.
            if (stream.inflate(zlibConst.Z_FINISH) != zlibConst.Z_STREAM_END) return null;

            stream.inflateEnd();

            byte[] result = new byte[stream.total_out];
            Array.Copy(_buffer, result, stream.total_out);
            return result;
        }

        static public byte[] Compress(byte[] data)
        {
            ZStream stream = new ZStream();

            stream.next_in = data;
            stream.avail_in = data.Length;

            stream.next_out = _buffer;
            stream.avail_out = _buffer.Length;


            // Level 9 is zlib's highest compression level.
            if (stream.deflateInit(9) != zlibConst.Z_OK)
                return null;

            if (stream.deflate(zlibConst.Z_FINISH) != zlibConst.Z_STREAM_END) return null;

            stream.deflateEnd();

            byte[] result = new byte[stream.total_out];
            // Copying out is needed because the next call overwrites the shared buffer.
            Array.Copy(_buffer, result, stream.total_out);

            return result;
        }
    }
}
