/*
 * Whenever the component is enabled, including in edit mode, it logs the local positions of its
 * direct children as one string. Each child is written as x:y:z and ended by a semicolon.
 */
using UnityEngine;
using System.Text;

[ExecuteInEditMode]
public class HomeRandomPosCreater : MonoBehaviour {

	void OnEnable () {

        StringBuilder sb = new StringBuilder();

        for(int i = 0; i < transform.childCount; i++)
        {
            Transform tran = transform.GetChild(i);
            sb.Append(tran.localPosition.x);
            sb.Append(":");
            sb.Append(tran.localPosition.y);
            sb.Append(":");
            sb.Append(tran.localPosition.z);
            sb.Append(";");
        }
        Debug.Log(sb.ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
