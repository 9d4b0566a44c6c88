/*
 * A plain value holding six floats, cx, cy, ux, uy, radius and angleDegree, which the constructor
 * stores exactly as given.
 */
using UnityEngine;

namespace Zenlavio.Battle
{
    public struct Sector
    {
        public float cx, cy;
        public float ux, uy;
        public float radius;
        public float angleDegree;
        public Sector(float cx, float cy, float ux, float uy, float radius, float angleDegree)
        {
            this.cx = cx;
            this.cy = cy;
            this.ux = ux;
            this.uy = uy;
            this.radius = radius;
            this.angleDegree = angleDegree;
        }
    }
}
