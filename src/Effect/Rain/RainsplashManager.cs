/*
 * Builds one mesh of many small upright quads scattered at random over a square area centred on
 * the origin, for rain splashes. GetPreGennedMesh creates the mesh on its first call and returns
 * the same instance afterwards, so field changes made after that call do not reach it.
 */
using UnityEngine;

namespace Zenlavio.Effect.Rain
{
    public class RainsplashManager : MonoBehaviour
    {
        public int numberOfParticles = 100;
        public float areaSize = 40f;
        public float areaHeight = 15f;
        public float flakeWidth = 0.1f;
        public float flakeHeight = 0.1f;

        private Mesh _preGennedMesh;

        public Mesh GetPreGennedMesh()
        {
            if (_preGennedMesh == null)
                _preGennedMesh = CreateMesh();
            return _preGennedMesh;
        }

        // One camera-facing quad per splash, scattered over the area at ground level.
        private Mesh CreateMesh()
        {
            // Each quad owns four vertices and two triangles (six indices), so 100 particles need
            // 400 vertices and 600 indices.
            Vector3[] verts = new Vector3[4 * numberOfParticles];
            Vector2[] uvs = new Vector2[4 * numberOfParticles];
            int[] tris = new int[6 * numberOfParticles];
            for (int i = 0; i < numberOfParticles; i++)
            {
                // X and Z are drawn between -areaSize/2 and areaSize/2 (±20 for the default 40); Y
                // stays 0.
                Vector3 pos = new Vector3(Random.Range(-areaSize * 0.5f, areaSize * 0.5f), 0f, Random.Range(-areaSize * 0.5f, areaSize * 0.5f));
                int v = i * 4;
                // The quad lies in the XY plane; flakeWidth is a half-width, so the quad is twice
                // flakeWidth wide and flakeHeight tall.
                verts[v] = pos + new Vector3(-flakeWidth, 0f, 0f);
                verts[v + 1] = pos + new Vector3(flakeWidth, 0f, 0f);
                verts[v + 2] = pos + new Vector3(flakeWidth, flakeHeight, 0f);
                verts[v + 3] = pos + new Vector3(-flakeWidth, flakeHeight, 0f);
                uvs[v] = new Vector2(0f, 0f);
                uvs[v + 1] = new Vector2(1f, 0f);
                uvs[v + 2] = new Vector2(1f, 1f);
                uvs[v + 3] = new Vector2(0f, 1f);
                int t = i * 6;
                // Triangles (v, v+2, v+1) and (v, v+3, v+2) split the quad along its diagonal from
                // bottom-left to top-right.
                tris[t] = v; tris[t + 1] = v + 2; tris[t + 2] = v + 1;
                tris[t + 3] = v; tris[t + 4] = v + 3; tris[t + 5] = v + 2;
            }
            Mesh mesh = new Mesh();
            mesh.vertices = verts;
            mesh.uv = uvs;
            mesh.triangles = tris;
            // Bounds are recomputed from the scattered vertices so culling covers the whole area.
            mesh.RecalculateBounds();
            return mesh;
        }
    }
}
