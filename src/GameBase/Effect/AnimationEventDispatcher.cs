/*
 * Receives animation events. Each handler logs a fixed message through MDebug, and TestFunction
 * also logs the integer passed in. The enable and disable handlers do nothing.
 */
using UnityEngine;

namespace GameBase.Effect
{
	public class AnimationEventDispatcher :MonoBehaviour 
	{

        void OnEnable()
        {


        }

        void OnDisable()
        {

        }


        public void OnAttakTargetStart()
        {
            MDebug.Log("OnAttakTargetStart");
        }

        public void OnAttackTargetEnd()
        {
            MDebug.Log("OnAttackTargetEnd");
        }

        public void TestFunction(int value)
        {
            MDebug.Log(string.Format("AnimationEventDispatcher TestFunction:{0}", value));
        }
	}
}
