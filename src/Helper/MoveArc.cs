/*
 * Moves this object to toPos along an arc, then disables itself. Reset takes the start and an arc
 * centre lying adjustV3 below the midpoint; MoveTo restarts the arc from the current position.
 */
using MDebug;
using UnityEngine;

namespace Zenlavio.Helper
{
    /// <summary>
    /// 便于运动轨迹的调整
    /// </summary>
    public class MoveArc : MonoBehaviour
    {
        public Vector3 toPos = new Vector3(5, 0, 0);
        public Vector3 adjustV3 = new Vector3(0f, 1f, 0f);
        public float speed = 0.01f;
        private Vector3 _formPos;
        private float _slerp;
        private Vector3 _tmpPos;

        // Use this for initialization
        void Start()
        {
            Reset();
        }

        // Update is called once per frame
        void Update()
        {
            _slerp++;
            Vector3 fromPos = _formPos - _tmpPos;
            Vector3 resultPos = toPos - _tmpPos;
            // Progress is frame count × speed, so 0.01 arrives after 100 frames at any frame rate.
            // From (0,0,0) to (5,0,0) the centre is (2.5,-1,0) and halfway is about (2.5,1.69,0).
            transform.position = Vector3.Slerp(fromPos, resultPos, _slerp * speed) + _tmpPos;
            if (Vector3.Distance(transform.position, toPos) < 0.001f)
            {
                transform.position = toPos;
                enabled = false;
            }
        }

        private void Reset()
        {
            _formPos = transform.position;
            _tmpPos = (_formPos + toPos) * 0.5f - adjustV3;
            _slerp = 0;
            enabled = true;
        }

        public void MoveTo(Vector3 pos)
        {
            toPos = pos;
            Reset();
        }
    }
}
