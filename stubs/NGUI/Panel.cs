// NGUI replacement: UIPanel, UIRoot and UICamera as state; UICamera.Tap sends what a tap on an object sends.
using UnityEngine;

public class UIPanel : UIRect
{
	public float alpha = 1f;
	public int depth;
	public int sortingOrder;
	public bool generateNormals;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, size.x, size.y);
		}
	}

	public Vector2 GetViewSize()
	{
		return baseClipRegion.z > 0f && baseClipRegion.w > 0f ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(Screen.width, Screen.height);
	}

	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f), maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
		Vector3 offset = Vector3.zero;
		for (int i = 0; i < 2; i++)
		{
			float over = (max[i] - min[i]) - (maxArea[i] - minArea[i]);
			if (over > 0f) { minArea[i] -= over; maxArea[i] += over; }
			if (min[i] < minArea[i]) offset[i] += minArea[i] - min[i];
			if (max[i] > maxArea[i]) offset[i] -= max[i] - maxArea[i];
		}
		return offset;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public static bool isOverUI;
	static GameObject mSelected;

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject prev = mSelected;
			mSelected = value;
			Notify(prev, "OnSelect", false);
			Notify(value, "OnSelect", true);
		}
	}

	public new Camera camera { get { return GetComponent<Camera>(); } }

	void Awake() { if (currentCamera == null) currentCamera = camera; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Unlike a real tap, nothing is raycast. The object is given the press, select, release and
	/// click messages directly, in that order. An inactive object, or one with a disabled collider,
	/// gives false and receives nothing.
	/// </summary>
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return false;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}
}
