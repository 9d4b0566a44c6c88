// NGUI replacement: NGUITools, NGUIMath, NGUIText and Localization helpers that the game calls.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component { return go != null ? go.GetComponentInParent<T>() : null; }
	public static T FindInParents<T>(Transform trans) where T : Component { return trans != null ? trans.GetComponentInParent<T>() : null; }

	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null) return;
		Collider[] cols = go.GetComponents<Collider>();
		if (cols.Length > 0 && !(cols[0] is BoxCollider)) return;
		BoxCollider box = cols.Length > 0 ? (BoxCollider)cols[0] : go.AddComponent<BoxCollider>();
		if (cols.Length == 0) box.isTrigger = true;
		UpdateWidgetCollider(box);
	}

	public static void UpdateWidgetCollider(GameObject go)
	{
		BoxCollider[] box = go != null ? go.GetComponents<BoxCollider>() : new BoxCollider[0];
		if (box.Length > 0) UpdateWidgetCollider(box[0]);
	}

	static void UpdateWidgetCollider(BoxCollider box)
	{
		UIWidget[] w = box.GetComponents<UIWidget>();
		Bounds b;
		if (w.Length > 0)
		{
			Vector2 po = NGUIMath.GetPivotOffset(w[0].pivot);
			b = new Bounds(new Vector3((0.5f - po.x) * w[0].width, (0.5f - po.y) * w[0].height, 0f), new Vector3(w[0].width, w[0].height, 0f));
		}
		else b = NGUIMath.CalculateRelativeWidgetBounds(box.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}

	public static Vector3[] GetWorldCorners(Camera cam)
	{
		float depth = Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f);
		return new[] { cam.ViewportToWorldPoint(new Vector3(0f, 0f, depth)), cam.ViewportToWorldPoint(new Vector3(0f, 1f, depth)), cam.ViewportToWorldPoint(new Vector3(1f, 1f, depth)), cam.ViewportToWorldPoint(new Vector3(1f, 0f, depth)) };
	}
}

public static class NGUIMath
{
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		int i = (int)pv;
		return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive = false) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }

	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive = false)
	{
		bool set = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(c);
				min = set ? Vector3.Min(min, p) : p;
				max = set ? Vector3.Max(max, p) : p;
				set = true;
			}
		}
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}

public static class NGUIText
{
	public static string EncodeColor(Color c)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f).ToString("X2") + Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f).ToString("X2") + Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f).ToString("X2");
	}
}

public static class Localization
{
	public static string[] knownLanguages;

	/// <summary>
	/// Setting the language here only stores it in PlayerPrefs, while NGUI's Localization also
	/// loads that language's text and tells localized widgets to refresh.
	/// </summary>
	public static string language { get { return PlayerPrefs.GetString("Language", "English"); } set { PlayerPrefs.SetString("Language", value); } }
}
