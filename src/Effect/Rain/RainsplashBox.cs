/*
 * Each box is one tile of a rain splash area under a RainsplashManager parent. Start takes the
 * manager's pre-generated shared mesh and disables the component, and the visibility callbacks
 * then switch it on and off. In the editor, the gizmo draws the manager's area as a wire box whose
 * base sits at the tile's position.
 */
using UnityEngine;

namespace Zenlavio.Effect.Rain
{
    public class RainsplashBox: MonoBehaviour
    {
        MeshFilter mf;
        RainsplashManager manager;

        // Use this for initialization
        void Start () 
		{
            transform.localRotation = Quaternion.identity;
            manager = transform.parent.GetComponent<RainsplashManager>();
            mf = GetComponent<MeshFilter>();
            mf.sharedMesh = manager.GetPreGennedMesh();
            enabled = false;
        }

        void OnBecameVisible() 
		{
            enabled = true; 
        }

        void OnBecameInvisible()
		{
            enabled = false;
        }

        void OnDrawGizmos() 
		{
            if (transform.parent) 
			{
                manager = transform.parent.GetComponent<RainsplashManager>();
                Gizmos.color = new Color(0.5f, 0.5f, 0.65f, 0.5f);
                if (manager)
				{
					// The centre is raised by half the area height along the tile's up axis, so
					// the box extends upward from the tile.
					Gizmos.DrawWireCube (transform.position + transform.up * manager.areaHeight * 0.5f, new Vector3 (manager.areaSize, manager.areaHeight, manager.areaSize));
				}
            }
        }
    }
}
