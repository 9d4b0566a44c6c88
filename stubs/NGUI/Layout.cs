// NGUI replacement: grids, tables, scroll views and centring; they lay out and move the transforms they hold.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Sorting sorting;
	public bool sorted;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool hideInactive;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	public bool repositionNow { set { if (value) enabled = true; } }

	protected virtual void Start() { Reposition(); enabled = false; }
	protected virtual void Update() { Reposition(); enabled = false; }

	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; i++)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted && sorting == Sorting.None) sorting = Sorting.Alphabetic;
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public void Reposition()
	{
		ResetPosition(GetChildList());
		if (onReposition != null) onReposition();
	}

	protected virtual void ResetPosition(List<Transform> list) { }
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (!list.Remove(t)) return false;
		ResetPosition(list);
		return true;
	}

	protected override void ResetPosition(List<Transform> list)
	{
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		int cols = arrangement == Arrangement.Horizontal ? maxX : maxY, rows = arrangement == Arrangement.Horizontal ? maxY : maxX;
		Vector3 shift = new Vector3(Mathf.Lerp(0f, cols * cellWidth, po.x), Mathf.Lerp(-rows * cellHeight, 0f, po.y), 0f);
		foreach (Transform t in list) t.localPosition -= shift;
	}
}

public class UITable : UIWidgetContainer
{
	public enum Direction { Down, Up }

	public int columns;
	public Direction direction;
	public Vector2 padding;

	public UITable() { hideInactive = true; }

	protected override void ResetPosition(List<Transform> list)
	{
		if (list.Count == 0) return;
		int cols = columns > 0 ? list.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : list.Count;
		Bounds[,] cell = new Bounds[cols, rows];
		Bounds[] colB = new Bounds[rows], rowB = new Bounds[cols];
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			Vector3 s = t.localScale;
			b.SetMinMax(Vector3.Scale(b.min, s), Vector3.Scale(b.max, s));
			cell[y, x] = b;
			colB[x].Encapsulate(b);
			rowB[y].Encapsulate(b);
			if (++x >= columns && columns > 0) { x = 0; ++y; }
		}
		x = 0; y = 0;
		float xOffset = 0f, yOffset = 0f;
		foreach (Transform t in list)
		{
			Bounds b = cell[y, x], bc = colB[x], br = rowB[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x + padding.x;
			pos.y = direction == Direction.Down ? -yOffset - b.extents.y - b.center.y - padding.y : yOffset + b.extents.y - b.center.y + padding.y;
			t.localPosition = pos;
			xOffset += bc.size.x + padding.x * 2f;
			if (++x >= columns && columns > 0) { x = 0; ++y; xOffset = 0f; yOffset += br.size.y + padding.y * 2f; }
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;
		Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		Vector3 shift = new Vector3(Mathf.Lerp(0f, all.size.x, po.x), Mathf.Lerp(-all.size.y, 0f, po.y), 0f);
		foreach (Transform t in list) t.localPosition -= shift;
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	UIPanel mPanel;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>(); return mPanel; } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 rel = new Vector3(canMoveHorizontally ? clip.x - ox : 0f, canMoveVertically ? clip.y - oy : 0f, 0f);
		MoveRelative(rel);
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
	}

	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector3 c = panel.CalculateConstrainOffset(b.min, b.max);
		if (!canMoveHorizontally) c.x = 0f;
		if (!canMoveVertically) c.y = 0f;
		if (c.sqrMagnitude <= 0.1f) return false;
		MoveRelative(c);
		return true;
	}

	public void UpdateScrollbars() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public Action onFinished;
	UIScrollView mScrollView;

	void OnEnable() { if (mScrollView != null) Recenter(); }
	void Start() { Recenter(); }

	Vector3 PanelCenter()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScrollView == null) return Vector3.zero;
		Vector4 cr = mScrollView.panel.finalClipRegion;
		return mScrollView.transform.TransformPoint(cr.x, cr.y, 0f);
	}

	public void Recenter()
	{
		Vector3 center = PanelCenter();
		if (mScrollView == null) return;
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			float d = (t.position - center).sqrMagnitude;
			if (t.gameObject.activeInHierarchy && d < min) { min = d; closest = t; }
		}
		CenterOn(closest, center);
	}

	public void CenterOn(Transform target) { CenterOn(target, PanelCenter()); }

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		GameObject centered = null;
		if (target != null && mScrollView != null)
		{
			Transform pt = mScrollView.transform;
			centered = target.gameObject;
			Vector3 off = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(panelCenter);
			if (!mScrollView.canMoveHorizontally) off.x = 0f;
			if (!mScrollView.canMoveVertically) off.y = 0f;
			off.z = 0f;
			mScrollView.MoveRelative(-off);
		}
		if (onCenter != null) onCenter(centered);
		if (centered != null && onFinished != null) onFinished();
	}
}
