/*
 * Relays three points of an effect's playback to optional callbacks. Each callback gets the
 * dispatcher itself, so a listener can tell which dispatcher fired and read the object stored in
 * data. A callback left null is skipped, so raising an event with no listener does nothing.
 */
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public class FxEventDispatcher : MonoBehaviour
    {
        public System.Action<FxEventDispatcher> onFxEndAction;

        public System.Action<FxEventDispatcher> onFxWillEndAction;

        public System.Action<FxEventDispatcher> onFxMiddleAction;

        public object data;

        //渲染最后一帧调用
        public void OnFxEnd()
        {
            if( onFxEndAction != null )
            {
                onFxEndAction( this );
            }
        }

        //渲染倒数第二帧调用
        public void OnFxWillEnd()
        {
            if( onFxWillEndAction != null )
            {
                onFxWillEndAction( this );
            }
        }

        //自己决定的中间
        public void OnFxMiddleAction()
        {
            if( onFxMiddleAction != null )
            {
                onFxMiddleAction( this );
            }
        }
    }
}
