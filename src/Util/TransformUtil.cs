/*
 * Static helpers that walk a Transform hierarchy depth-first, checking a node before its children
 * in index order, to find, relayer or destroy descendants, plus two camera conversions. Matches
 * come back in hierarchy order, starting with the root itself. ScreenDeltaToWorldDelta writes into
 * a static scratch vector shared by every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zenlavio.Util
{
	public static class TransformUtil
	{
		static Vector3 _screenDeltaToWorldDeltaTMPV3;

		/// <summary>
		/// 查询子节点，模糊查询
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="transform">Transform.</param>
		/// <param name="name">Name.</param>
		public static Transform FindChild (Transform transform, string name)
		{
			// Matches by substring and the root itself counts; a null transform gives null, but an
			// empty name returns the transform.
			if (transform == null || String.IsNullOrEmpty (name) || transform.name.IndexOf (name) >= 0) {
				return transform;
			}			
			int count = transform.childCount;
			for (int i = 0; i < count; i++) {		
				Transform t = FindChild (transform.GetChild (i), name);
				if (t != null) {
					return t;
				}
			}
			return null;
		}
		
		public static Transform FindChildAccurately (this Transform transform, string name)
		{
			// Unlike FindChild, an empty name gives null and only an exact match counts.
			if (transform == null || String.IsNullOrEmpty (name)) {
				return null;
			}
			
			if (transform.name == name) {
				return transform;
			}
			
			int count = transform.childCount;
			for (int i = 0; i < count; i++) {		
				Transform t = FindChildAccurately (transform.GetChild (i), name);
				if (t != null) {
					return t;
				}
			}
			return null;
		}
		//判断某点是否点到了UI元素
		public static bool IsHitUI (Vector2 value)
		{
			// hit nothing
			if (UICamera.currentCamera == null) {
				return false;
			}
			
			Ray ray = UICamera.currentCamera.ScreenPointToRay (value);
			// The mask has only the bit for the layer named NGUI set, and the ray has no length
			// limit.
			return Physics.Raycast (ray, float.PositiveInfinity, 1 << LayerMask.NameToLayer ("NGUI"));
		}
		
		public static List<Transform> FindChildrenAccurately (Transform transform, string name)
		{
			List<Transform> list = new List<Transform> ();
			if (transform == null || String.IsNullOrEmpty (name)) {
				return list;
			}
			
			// Matches are collected in pre-order; no match gives an empty list.
			if (transform.name == name) {
				list.Add (transform);
			}
			
			for (int i = 0; i < transform.childCount; i++) {
				list.AddRange (FindChildrenAccurately (transform.GetChild (i), name));
			}
			
			return list;
		}
		
		/// <summary>
		/// 设置资源图片朝向摄像机
		/// </summary>
		/// <param name="transform">Transform.</param>
		/// <param name="camera">Camera.</param>
		public static void LookAtCamera (Transform transform, Camera camera)
		{
			Vector3 pos = camera.WorldToScreenPoint (transform.position);
			pos.z = 0;
			// With z at zero the target lies in the camera's plane, one pixel below the object on
			// screen, so the object turns toward the camera with world up as the hint.
			pos.y = pos.y - 1;
			transform.LookAt (camera.ScreenToWorldPoint (pos), Vector3.up);	
		}
		
		public static void SetLayerRecursion (this Transform t, int layer)
		{
			t.gameObject.layer = layer;
			for (int i = 0, size = t.childCount; i < size; ++i) {
				SetLayerRecursion (t.GetChild (i), layer);
			}
		}
		
		public static void SetLayerRecursion (this Transform t, int layer, string exceptName)
		{
			//如果命名匹配的物体，直接跳过
			if (t.name == exceptName) {
				return;
			}
			t.gameObject.layer = layer;
			for (int i = 0, size = t.childCount; i < size; ++i) {
				SetLayerRecursion (t.GetChild (i), layer, exceptName);
			}
		}
		
		/// <summary>
		/// 销毁所有子物体
		/// </summary>
		public static void ClearChildren (this Transform parent, bool immediate = false)
		{
			if (parent == null) {
				return;
			}
			List<GameObject> list = new List<GameObject> ();
			// Children are gathered first because DestroyImmediate detaches them at once, which
			// would shift indices if the loop read GetChild while destroying.
			for (int i = 0, size = parent.childCount; i < size; ++i) {
				list.Add (parent.GetChild (i).gameObject);
			}
			if (immediate) {
				for (int i = 0, size = list.Count; i < size; ++i) {
					UnityEngine.Object.DestroyImmediate (list [i]);
				}
			} else {
				for (int i = 0, size = list.Count; i < size; ++i) {
					UnityEngine.Object.Destroy (list [i]);
				}
			}
		}
		
		
		/// <summary>
		/// 把屏幕偏移变换成世界偏移
		/// </summary>
		/// <returns>The delta to world delta.</returns>
		/// <param name="delta">Delta.</param>
		/// <param name="camera">Camera.</param>
		public static Vector3 ScreenDeltaToWorldDelta (Vector3 delta, Camera camera)
		{
			_screenDeltaToWorldDeltaTMPV3.x = _screenDeltaToWorldDeltaTMPV3.y = 0;
			_screenDeltaToWorldDeltaTMPV3.z = delta.z;
			// Subtracting the world point of the screen origin at the same depth leaves only the
			// offset.
			return camera.ScreenToWorldPoint (delta) - camera.ScreenToWorldPoint (_screenDeltaToWorldDeltaTMPV3);
		}

	}
}
