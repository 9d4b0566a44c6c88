using System.Collections.Generic;
using UnityEngine;

namespace GameBase.ObjectPool
{
	/// <summary>
	/// Copies of prefab kept under this object: ExitPool hands out an inactive one or a new copy,
	/// EnterPool takes it back and hides it.
	/// </summary>
	public class GameObjectPool : MonoBehaviour
	{
		public GameObject prefab;

		private readonly Stack<GameObject> _pool = new Stack<GameObject>();

		public GameObject ExitPool()
		{
			GameObject go = null;
			while (go == null && _pool.Count > 0)
				go = _pool.Pop();
			if (go == null)
			{
				go = Instantiate(prefab) as GameObject;
				go.transform.SetParent(transform, false);
			}
			go.SetActive(true);
			return go;
		}

		public void EnterPool(GameObject go)
		{
			go.SetActive(false);
			go.transform.SetParent(transform, false);
			_pool.Push(go);
		}
	}
}
