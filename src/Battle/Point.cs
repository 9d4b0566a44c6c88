/*
 * A plain 2D value holding the float coordinates x and y.
 */
using UnityEngine;

namespace Zenlavio.Battle
{
    public struct Point
    {
        public float x, y;
        public Point(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
