/*
 * Contract for objects that take and drop references through AddRef and RemoveRef.
 */
namespace GameBase.ObjectPool
{
    public interface IRefObject
    {
        void AddRef();
        void RemoveRef();
    }
}
