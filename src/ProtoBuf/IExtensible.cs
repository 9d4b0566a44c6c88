/*
 * Declares how an extensible object exposes its extension data, which is read and appended through
 * streams from Begin calls paired with matching End calls.
 */
using System.IO;
using ProtoBuf.Meta;

namespace ProtoBuf
{
    public interface IExtensible
    {
        ProtoBuf.IExtension GetExtensionObject(bool createIfMissing);
    }
    public interface IExtension
    {
        Stream BeginAppend();
        void EndAppend(Stream stream, bool commit);
        Stream BeginQuery();
        void EndQuery(Stream stream);
        int GetLength();
    }
}
