/*
 * Reference-counting base. AddRef and RemoveRef adjust a counter. When RemoveRef brings it to zero
 * or below, the count is clamped to zero and Release is called, so each further RemoveRef at zero
 * calls Release again.
 */
namespace GameBase.ObjectPool
{
    public abstract class RefObject : IRefObject
    {
        int _refCount = 0;
        protected abstract void Release();

        public void AddRef()
        {
            _refCount++;
        }

        public void RemoveRef()
        {
            _refCount--;
            if( _refCount <= 0 )
            {
                _refCount = 0;
                Release();
            }
        }

        protected RefObject():base()
        {

        }
    }
}
