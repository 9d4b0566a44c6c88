/*
 * Wobbles an object back and forth about its z axis in short bursts separated by a rest of roughly
 * 8 to 9 seconds of counted time. Begin attaches the component and records the object's local
 * rotation once; End puts that rotation back and removes the component. Update only acts on every
 * second frame.
 */
using UnityEngine;

namespace Zenlavio.Helper
{
    public class ReminderShaker : MonoBehaviour
    {
        private Vector3 rawRotation;

        private float restTime;
        private float shakeInterval;
        private bool leftShaker = true;
        private bool firstRest;

        private byte frameCount;

        public static ReminderShaker Begin(GameObject host)
        {
            if (host == null)
            {
                return null;
            }
            var rt = host.GetComponent<ReminderShaker>();
            if (rt == null)
            {
                rt = host.AddComponent<ReminderShaker>();
                rt.rawRotation = host.transform.localRotation.eulerAngles;
            }
            return rt;
        }
        public static void End(GameObject host)
        {
            if (host == null)
            {
                return;
            }
            var rt = host.GetComponent<ReminderShaker>();
            if (rt != null)
            {
                host.transform.localRotation = Quaternion.Euler(rt.rawRotation);
                Destroy(rt);
            }
        }
        private void Awake()
        {
            shakeInterval = Random.Range(8.2f, 9.2f);
        }
        private void Update()
        {
            frameCount++;
            if (frameCount < 2)
            {
                return;
            }
            frameCount = 0;
            // Only each second frame's deltaTime is added, so the timer runs at about half real
            // time: at a steady 60 fps the 0.1 burst spans about 0.2 s.
            restTime += Time.deltaTime;
            if (restTime < 0.1f)
            {//抖动
                leftShaker = !leftShaker;
                var v3 = rawRotation;
                v3.z += leftShaker ? -2f : 2f;
                this.transform.localRotation = Quaternion.Euler(v3);
                if (firstRest)
                {
                    firstRest = false;
                    shakeInterval = Random.Range(8.2f, 9.2f);
                }
            }
            else if (restTime > shakeInterval)
            {//重新休息之前的准备
                restTime = 0;
                return;
            }
            else
            {//重新归位
                if (!firstRest)
                {
                    // The flag makes the restore happen once per rest, and the next burst uses it
                    // to draw a fresh interval.
                    firstRest = true;
                    this.transform.localRotation = Quaternion.Euler(rawRotation);
                }
                return;
            }
        }
    }
}
