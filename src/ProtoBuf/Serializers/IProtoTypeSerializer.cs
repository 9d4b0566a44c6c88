/*
 * Extends the serializer contract with per-type callback checks, callback invocation and instance
 * creation from a reader, while a proxy interface exposes an underlying serializer.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
    }
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
