/*
 * Builds a flat fan-shaped sector mesh in the local XZ plane and assigns it to the object's
 * MeshFilter each frame. The nested creator caches the last mesh and rebuilds it only when the
 * segment count changes or radius or angle move past a precision threshold. Update and the gizmo
 * drawing share that cached mesh. The static factory places a new object with this component at a
 * sector's centre and turns it to face the sector's direction.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class TestMesh : MonoBehaviour {
    /// <summary>
    /// Holds the last built mesh and the radius, angle and segment count it was built from. The
    /// precision values are not stored, so they are read fresh on each call.
    /// </summary>
    private class SectorMeshCreator {
        private float radius;
        private float angleDegree;
        private int segments;
        private Mesh cacheMesh;

        public SectorMeshCreator() { }

        /// <summary>
        /// Builds a new mesh only when checkDiff reports a change; otherwise the same cached Mesh
        /// object is returned.
        /// </summary>
        public Mesh CreateMesh(float radius, float angleDegree, int segments
            , int angleDegreePrecision, int radiusPrecision) {
            if( this.checkDiff(radius, angleDegree, segments, angleDegreePrecision, radiusPrecision) ) {
                var mesh = Create(radius, angleDegree, segments);
                if( mesh != null ) {
                    this.cacheMesh = mesh;
                    this.radius = radius;
                    this.angleDegree = angleDegree;
                    this.segments = segments;
                }
            }
            return this.cacheMesh;
        }

        /// <summary>
        /// Vertex 0 is the apex; the rest are segments+1 rim points swept from +half angle to -half
        /// angle. For 100° and 10 segments there are 12 vertices, with rim points from 50° to -50°
        /// in 10° steps. Triangle n is (0, n+1, n+2).
        /// </summary>
        private Mesh Create(float radius, float angleDegree, int segments) {
            // Clamped so that segAngle never divides by zero.
            if( segments == 0 ) {
                segments = 1;
            }
            Mesh mesh = new Mesh();
            Vector3[] vers = new Vector3[3 + segments - 1];
            vers[0] = new Vector3(0, 0, 0);
            float angle = Mathf.Deg2Rad * angleDegree;
            float angle2 = angle / 2;
            float segAngle = angle / segments;
            for( int i = 1; i < vers.Length; ++i ) {
                vers[i] = new Vector3(Mathf.Cos(angle2) * radius, 0, Mathf.Sin(angle2) * radius);
                angle2 -= segAngle;
            }

            int[] tris = new int[segments * 3];
            int k = 0;
            int curVertIndex = 1;
            while( k < tris.Length ) {
                tris[k] = 0;
                tris[k + 1] = curVertIndex;
                tris[k + 2] = curVertIndex + 1;
                k += 3;
                curVertIndex++;
            }

            mesh.vertices = vers;
            mesh.triangles = tris;

            // UVs are the raw local x and z coordinates, so their range grows with radius.
            Vector2[] uvs = new Vector2[vers.Length];
            for( int i = 0; i < uvs.Length; ++i ) {
                uvs[i] = new Vector2(vers[i].x, vers[i].z);
            }
            mesh.uv = uvs;           

            return mesh;
        }

        /// <summary>
        /// The difference is scaled and truncated. With precision 1000, a radius change of 0.0005
        /// gives 0 and is ignored, while 0.001 gives 1 and forces a rebuild.
        /// </summary>
        private bool checkDiff(float radius, float angleDegree, int segments, int angleDegreePrecision, int radiusPrecision) {
            return segments != this.segments
                 || (int)((angleDegree - this.angleDegree) * angleDegreePrecision) != 0
                 || (int)((radius - this.radius) * radiusPrecision) != 0;
        }
    }

    /// <summary>
    /// Shared by all sectors and created on first use.
    /// </summary>
    static Material _tmpM;
    public static GameObject CreateSector(Zenlavio.Battle.Sector sector) {
        GameObject obj = new GameObject("sector cxcy" + sector.cx + ":" + sector.cy + "uxuy" + sector.ux + ":" + sector.uy);
        if( _tmpM == null ) {
            _tmpM = new Material(GameBase.ResMgr.ResMgr.instance.Load<Shader>("shaders/simple_color"));
        }
        obj.AddComponent<MeshRenderer>().material = _tmpM;
        TestMesh mesh = obj.AddComponent<TestMesh>();
        mesh.transform.localPosition = new Vector3(sector.cx, 1, sector.cy);
        mesh.radius = sector.radius;
        // Doubled because the mesh spans the whole angle centred on its axis, so the sector's
        // value is taken as a half angle.
        mesh.angleDegree = sector.angleDegree * 2;

        // Converts the direction to degrees around Y. For (1,0), acos(0) is 90°, and subtracting
        // 90 gives 0, which leaves the sector along +X. For (0,1) the result is -90°, which points
        // the sector along +Z.
        float createDegree = Mathf.Acos( sector.uy / Mathf.Sqrt(sector.ux * sector.ux + sector.uy * sector.uy) ) * 180 / 3.1415927f - 90;
        // Acos only returns 0–180°, so directions with negative x are mirrored. For (-1,0) the
        // result becomes 180°.
        if( sector.ux < 0 ) {
            createDegree = 180 - createDegree;
        }
        mesh.transform.localRotation = Quaternion.Euler(new Vector3(0, createDegree, 0));
        obj.AddComponent<Zenlavio.Helper.DelayDestroy>().delayTime = 2;
        return obj;
    }

    MeshFilter meshFilter;

    public float radius = 2;
    public float angleDegree = 100;
    public int segments = 10;
    public int angleDegreePrecision = 1000;
    public int radiusPrecision = 1000;
    SectorMeshCreator creator = new SectorMeshCreator();

    [ExecuteInEditMode]
    void Awake() {
        this.meshFilter = this.GetComponent<MeshFilter>();
    }

	void Update () {
        this.meshFilter.mesh = creator.CreateMesh(this.radius, this.angleDegree, this.segments
            , this.angleDegreePrecision, this.radiusPrecision);
	}

    void OnDrawGizmos() {
        Gizmos.color = Color.gray;
        DrawMesh();
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.green;
        DrawMesh();        
    }

    /// <summary>
    /// Draws the three edges of every triangle after mapping each vertex through the transform into
    /// world space.
    /// </summary>
    void DrawMesh() {
        Mesh mesh = creator.CreateMesh(this.radius, this.angleDegree, this.segments
            , this.angleDegreePrecision, this.radiusPrecision);
        var triangles = mesh.triangles;           
        for( int i = 0; i < triangles.Length; i += 3) {
            Gizmos.DrawLine(convert2World(mesh.vertices[triangles[i]])
                , convert2World(mesh.vertices[triangles[i + 1]]));
            Gizmos.DrawLine(convert2World(mesh.vertices[triangles[i]])
                , convert2World(mesh.vertices[triangles[i + 2]]));
            Gizmos.DrawLine(convert2World(mesh.vertices[triangles[i + 1]])
                , convert2World(mesh.vertices[triangles[i + 2]]));
        }
    }

    Vector3 convert2World(Vector3 src) {
        return this.transform.TransformPoint(src);
    }
}
