// The engine's stand-in: Random (fixed start seed so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(0);
        static int s_Seed;
        public static int seed { get { return s_Seed; } set { s_Seed = value; s_Rng = new System.Random(value); } }
        /// <summary>
        /// The numbers come from System.Random. A given seed therefore gives a different sequence
        /// here than it does in Unity, which uses its own generator.
        /// </summary>
        public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static int Range(int min, int max) { return min < max ? s_Rng.Next(min, max) : min; }
        public static Vector3 insideUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z) * Mathf.Pow(value, 1f / 3f);
            }
        }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); }
        }
    }
}
