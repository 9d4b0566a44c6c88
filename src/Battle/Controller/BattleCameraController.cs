/*
 * Drives the battle camera rig: a root that follows the soldiers, a shake child, a child rotated
 * by drag gestures, and the camera whose field of view is zoomed. A static instance is set in
 * Awake and cleared in OnDestroy, and a second one throws. FlowCameraRoot, started by
 * PlayBornCameraEff, moves the root until PlayWinCameraEff stops it and plays the animator's win
 * clip. Overlay cameras copy the battle camera each LateUpdate to draw highlighted soldiers and
 * head views above a darkening board, and touch handlers rotate, zoom and open tapped treasure
 * boxes.
 */
using System.Collections;
using UnityEngine;
using Zenlavio.Battle.Soldier;

namespace Zenlavio.Battle.Controller
{
	public class BattleCameraController : MonoBehaviour
	{
		//摄像机的的根节点
		public GameObject battleCameraRoot;
		public GameObject battleCameraShake;
		public GameObject battleCameraRPS;
		public Camera battleCamera;
		public Animator animator;
		/// <summary>
		/// Invoked when the win animation's FX end event fires; may be left null.
		/// </summary>
		public System.Action winCameraEffEndAction;

		//自身的单实例属性
		public static BattleCameraController instance;

		/// <summary>
		/// True while ZoomInCamera's tweens run; pinch zoom is ignored meanwhile so the two do not
		/// both set fieldOfView.
		/// </summary>
		private bool _isZoomCamera = false;


		//黑化自身的属性
		private bool _blackScale = false;
		public GameObject cameraBlackBoard;
		private RenderTexture m_rdtexHero;
		public Camera blackCamera;
		public Camera soldierHeadViewCamera;


		#region life

		private void Awake()
		{
			// OnDestroy clears instance, so a later controller can take its place.
			if (instance != null) {
				throw new System.Exception("BattleCameraController must be singleton");
			}

			instance = this;

			// Drag rotation limits are read once here, so game data changed during a battle does
			// not apply.
			_bcRotationXMax = Game.Model.GameData.GetGameData().battleCameraRotationXMax;
			_bcRotationXMin = Game.Model.GameData.GetGameData().battleCameraRotationXMin;
			_bcRotationYMax = Game.Model.GameData.GetGameData().battleCameraRotationYMax;
			_bcRotationYMin = Game.Model.GameData.GetGameData().battleCameraRotationYMin;
		}

		#endregion

		#region camera logic methods
		/// <summary>
		/// 震动当前摄像机
		/// </summary>
		/// <param name="spanTime">Span time.</param>
		public void ShakeCamera(float spanTime)
		{
			instance.battleCameraShake.transform.localPosition = Vector3.zero;

			// iTween calls the oncomplete method by name on oncompletetarget, so ShakeCameraFinsh
			// must keep its name; zeroing the local position before and after keeps the shake from
			// leaving an offset.
			iTween.ShakePosition(instance.battleCameraShake, iTween.Hash(
				"amount", new Vector3(0.6f, 0.6f, 0.6f),
				"time", spanTime,
				"ignoretimescale", true,
				"oncomplete", "ShakeCameraFinsh",
				"oncompletetarget", gameObject));
		}

		private void ShakeCameraFinsh()
		{
			instance.battleCameraShake.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// 拉近摄像机
		/// </summary>
		public void ZoomInCamera()
		{
			_isZoomCamera = true;

			_zoomStartFildOfView = battleCamera.fieldOfView;
			float from = _zoomStartFildOfView;
			// Example: a 60 degree view narrows to 48 over 0.5 s, then ZoomInCameraStep1 waits 0.3
			// s and widens back to 60, and ZoomInCameraEnd restores the exact stored value.
			float to = from * 0.8f;
			iTween.ValueTo(gameObject, new Hashtable(){
				{"from",from},
				{"to",to},
				{"time",0.5f},
				{"ignoretimescale",true},
				{"onupdate","UpdateZoomFieldOfView"},
				{"oncompletetarget",gameObject},
				{"oncomplete","ZoomInCameraStep1"},
			});
		}

		private void ZoomInCameraStep1()
		{
			float from = battleCamera.fieldOfView;
			float to = _zoomStartFildOfView;
			iTween.ValueTo(gameObject, new Hashtable(){
				{"from",from},
				{"to",to},
				{"delay",0.3f},
				{"time",0.5f},
				{"ignoretimescale",true},
				{"onupdate","UpdateZoomFieldOfView"},
				{"oncompletetarget",gameObject},
				{"oncomplete","ZoomInCameraEnd"},
			});
		}

		private void ZoomInCameraEnd()
		{
			battleCamera.fieldOfView = _zoomStartFildOfView;

			_isZoomCamera = false;
		}

		private void UpdateZoomFieldOfView(float value)
		{
			battleCamera.fieldOfView = value;
		}


		private void SetAnimationController()
		{
			if (animator.runtimeAnimatorController == null) {
				// Loaded only when no controller is assigned, from the maps folder, using the
				// controller name in the current map data.
				animator.runtimeAnimatorController = GameBase.ResMgr.ResMgr.instance.Load<RuntimeAnimatorController>("maps/" + Battle.Model.BattleProxy.instance.BattleStartInfo.mapData.animationController);
			}
		}

		/// <summary>
		/// 播放摄影机动画 开战时特效
		/// </summary>
		/// <param name="centerPos">Center position.</param>
		public void PlayBornCameraEff(Vector3 centerPos)
		{
			SetAnimationController();

			battleCameraRoot.transform.position = centerPos;
			// The animator stays off from here until the win effect enables it again.
			animator.enabled = false;

			// Coroutines started by name can be stopped by that name, so restarting this way
			// avoids two followers running at once.
			StopCoroutine("FlowCameraRoot");
			StartCoroutine("FlowCameraRoot");
		}

		public void PlayWinCameraEff(Vector3 centerPos)
		{
			StopCoroutine("FlowCameraRoot");
			StopCoroutine("PlayWinCameraStart");
			StartCoroutine("PlayWinCameraStart", centerPos);
		}

		/// <summary>
		/// Before the win clip plays, the root and the animator's object ease to the centre and a
		/// fixed (40, 55, 0) rotation over 0.5 s. This path does not load a controller, so it
		/// relies on one already on the animator.
		/// </summary>
		private System.Collections.IEnumerator PlayWinCameraStart(Vector3 centerPos)
		{
			TweenPosition.Begin(battleCameraRoot, 0.5f, centerPos);
			TweenRotation.Begin(animator.gameObject, 0.5f, Quaternion.Euler(new Vector3(40f, 55f, 0f)));
			yield return new WaitForSeconds(0.5f);

			animator.enabled = true;
			animator.Play("win");

			var evtDispatcher = animator.GetComponentInChildren<UI.Component.FxEventDispatcher>();
			evtDispatcher.onFxEndAction += PlayWinCameraEffEnd;
		}

		private void PlayWinCameraEffEnd(UI.Component.FxEventDispatcher target)
		{
			// Unsubscribing first means each subscription triggers winCameraEffEndAction only
			// once.
			target.onFxEndAction -= PlayWinCameraEffEnd;

            if (winCameraEffEndAction != null) {
                winCameraEffEndAction();
            }
		}

		/// <summary>
		/// 循环摄影机的位置
		/// 一开始我军与敌军都存活时 是检测这两边的之间坐标
		/// 当有一方伤亡之后 只根据存活方的坐标进行摄影机移动
		/// </summary>
		private System.Collections.IEnumerator FlowCameraRoot()
		{
			WaitForSeconds wfs = new WaitForSeconds(0.5f);
			WaitForEndOfFrame wfef = new WaitForEndOfFrame();

			System.Collections.Generic.List<SoldierInstance> tmpSoldierList = new System.Collections.Generic.List<SoldierInstance>();

			bool prevIsFighting = false;
			while (true) {
				// Each pass waits for the end of the frame; with no own soldiers the loop just
				// waits again.
				yield return wfef;

				tmpSoldierList.Clear();
				tmpSoldierList.AddRange(Battle.Model.BattleProxy.instance.MySoldierList);
				if (tmpSoldierList.Count == 0) {
					continue;
				}

				if (Battle.Model.BattleProxy.instance.IsFighting) {
					prevIsFighting = true;

					//战斗中
					//得到双方各自的最大最小x碰撞点取均值赋给摄像机的x值
					tmpSoldierList.AddRange(Battle.Model.BattleProxy.instance.EnemySoldierList);

					// Only x follows the soldiers; y and z stay at the root's current local
					// values. The target is reset every 0.5 s with a 0.6 s tween, so each tween is
					// replaced before it finishes.
					Vector3 centerPos = BattleUtil.GetSoldierCenterPos(tmpSoldierList);
					centerPos.y = battleCameraRoot.transform.localPosition.y;
					centerPos.z = battleCameraRoot.transform.localPosition.z;

					TweenPosition.Begin(battleCameraRoot, 0.6f, centerPos);

					yield return wfs;

				} else {
					// Outside a fight the root goes to the position GetSoldierMaxXPos gives for
					// own soldiers: one eased move right after the fight ends, then a direct set
					// afterwards; a number yielded from a coroutine resumes on the next frame, so
					// that set repeats every frame.
					Vector3 centerPos = BattleUtil.GetSoldierMaxXPos(tmpSoldierList);
					centerPos.y = battleCameraRoot.transform.localPosition.y;
					centerPos.z = battleCameraRoot.transform.localPosition.z;
					if (prevIsFighting) {
						//在战斗转停战的状态
						prevIsFighting = false;
						TweenPosition.Begin(battleCameraRoot, 0.6f, centerPos);
						yield return wfs;
					} else {
						//在停战时
						battleCameraRoot.transform.localPosition = centerPos;

						//待机不进行检测
						yield return 1f;
					}
				}
			}
		}
		#endregion

		#region logic methods

		/// <summary>
		/// 是否激活了黑化狩猎 之后的高亮选中的武将将不会变色
		/// 由于小怪不能激活特殊技能 只有boss武将才能
		/// 原先的高亮物体不用检测
		/// </summary>
		public void BlackCamera(bool black)
        {
            // The default overlay is black at 0.8 alpha.
            BlackCamera(black, new Color(0, 0, 0, 0.8f));
        }

        private void BlackCamera(bool blackScale, Color color)
		{
			// While dark, LateUpdate keeps the black camera drawing the BlackExcept layer; head
			// views are hidden by zero scale, except on soldiers already on BlackExcept.
			_blackScale = blackScale;
			if (_blackScale) {
				blackCamera.gameObject.SetActive(true);

				cameraBlackBoard.SetActive(true);
				cameraBlackBoard.GetComponentInChildren<UISprite>().color = color;

				//将所有的武将的头部信息隐藏 除黑化白化组件
				SoldierInstance soldier;
				int blackExceptLayerIndex = LayerMask.NameToLayer("BlackExcept");
				for (int i = 0, len = Battle.Model.BattleProxy.instance.MySoldierList.Count; i < len; i++) {
					soldier = Battle.Model.BattleProxy.instance.MySoldierList[i];
					if (soldier.gameObject.layer != blackExceptLayerIndex) {
						soldier.SoldierHeadView.transform.localScale = Vector3.zero;
					}
				}

				for (int i = 0, len = Battle.Model.BattleProxy.instance.EnemySoldierList.Count; i < len; i++) {
					soldier = Battle.Model.BattleProxy.instance.EnemySoldierList[i];
					if (soldier.gameObject.layer != blackExceptLayerIndex) {
						soldier.SoldierHeadView.transform.localScale = Vector3.zero;
					}
				}
			} else {
				blackCamera.gameObject.SetActive(false);
				cameraBlackBoard.SetActive(false);

				//将所有的武将的头部信息显示
				for (int i = 0, len = Battle.Model.BattleProxy.instance.MySoldierList.Count; i < len; i++) {
					// Restoring shows every head view again, whichever layer its soldier is on.
					Battle.Model.BattleProxy.instance.MySoldierList[i].SoldierHeadView.transform.localScale = Vector3.one;
				}

				for (int i = 0, len = Battle.Model.BattleProxy.instance.EnemySoldierList.Count; i < len; i++) {
					Battle.Model.BattleProxy.instance.EnemySoldierList[i].SoldierHeadView.transform.localScale = Vector3.one;
				}
			}
		}

		public void HighLightTransfrom(Transform t, bool highLight)
		{
			if (highLight) {
				// Moving the hierarchy onto BlackExcept lets the black camera draw it, and its
				// head views are shown even if BlackCamera hid them; unhighlighting returns the
				// layer to Default without changing head view scale.
				Util.TransformUtil.SetLayerRecursion(t, LayerMask.NameToLayer("BlackExcept"), "SoldierHeadView");

				var soldierHeadView = t.GetComponentsInChildren<Battle.View.SoldierHeadView>(true);
				for (int i = 0, len = soldierHeadView.Length; i < len; i++) {
					soldierHeadView[i].transform.localScale = Vector3.one;
				}
			} else {
				Util.TransformUtil.SetLayerRecursion(t, LayerMask.NameToLayer("Default"), "SoldierHeadView");
			}
		}

		private void LateUpdate()
		{
			if (_blackScale) {
				DrawBlackCameraExceptObj();
			}

			//头部信息需要绘制
			DrawSoldierHeadViewCamera();
		}

		/// <summary>
		/// 绘制出例外物体以外的物体 使用单独摄影机进行绘制
		/// </summary>
		private void DrawBlackCameraExceptObj()
		{
			// CopyFrom resets depth to the battle camera's each frame, so the +1 here and the +2
			// below stay relative to it instead of growing, and the head view camera draws above
			// the black camera.
			blackCamera.CopyFrom(battleCamera);
			blackCamera.depth = blackCamera.depth + 1;
			blackCamera.cullingMask = 1 << LayerMask.NameToLayer("BlackExcept");
		}

		private void DrawSoldierHeadViewCamera()
		{
			soldierHeadViewCamera.CopyFrom(battleCamera);
			soldierHeadViewCamera.depth = soldierHeadViewCamera.depth + 2;
			soldierHeadViewCamera.cullingMask = 1 << LayerMask.NameToLayer("SoldierHeadView");
		}
		#endregion

		#region gesture handle

		private void OnDestroy()
		{
			instance = null;
		}

		private void OnEnable()
		{
			// Handlers are added on enable and removed on disable, so a disabled controller
			// receives no gestures.
			EasyTouch.On_TouchStart += EasyTouch_On_TouchStart;
			EasyTouch.On_TouchDown += EasyTouch_On_TouchDown;
			EasyTouch.On_TouchUp += EasyTouch_On_TouchUp;
			EasyTouch.On_PinchIn += EasyTouch_On_PinchIn;
			EasyTouch.On_PinchOut += EasyTouch_On_PinchOut;
			EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		}

		private void OnDisable()
		{
            EasyTouch.On_TouchStart -= EasyTouch_On_TouchStart;
			EasyTouch.On_TouchDown -= EasyTouch_On_TouchDown;
			EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
			EasyTouch.On_PinchIn -= EasyTouch_On_PinchIn;
			EasyTouch.On_PinchOut -= EasyTouch_On_PinchOut;
            EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
		}

		private bool _dragRotating = false;
		private float _bcRotationXMax;
		private float _bcRotationXMin;
		private float _bcRotationYMax;
		private float _bcRotationYMin;


		private void EasyTouch_On_TouchStart(Gesture gesture)
		{
			// Touches that start on UI never begin a drag rotation; TouchUp ends one.
			if (Zenlavio.Util.TransformUtil.IsHitUI(gesture.position)) {
				return;
			}

			_dragRotating = true;
		}

		private void EasyTouch_On_TouchDown(Gesture gesture)
		{
			if (_dragRotating == false) {
				return;
			}

			Vector3 euler = battleCameraRPS.transform.localRotation.eulerAngles;
			// Horizontal drag turns around y and vertical drag tilts around x at 0.05 degrees per
			// pixel: a delta of (20, -10) adds (0.5, 1, 0).
			euler += new Vector3(-gesture.deltaPosition.y, gesture.deltaPosition.x, 0f) * 0.05f;

			//处理未能规范化的角度
			if (euler.y > 180) {
				euler.y = euler.y - 360;
			} else if (euler.y < -180) {
				euler.y = euler.y + 360;
			}

			if (euler.x > _bcRotationXMax) {
				euler.x = _bcRotationXMax;
			} else if (euler.x < _bcRotationXMin) {
				euler.x = _bcRotationXMin;
			}
			if (euler.y > _bcRotationYMax) {
				euler.y = _bcRotationYMax;
			} else if (euler.y < _bcRotationYMin) {
				euler.y = _bcRotationYMin;
			}

			battleCameraRPS.transform.localRotation = Quaternion.Euler(euler);
		}

		private void EasyTouch_On_TouchUp(Gesture gesture)
		{
			_dragRotating = false;
		}

		private void EasyTouch_On_PinchIn(Gesture gesture)
		{
			if (_isZoomCamera) {
				return;
			}

			if (Zenlavio.Util.TransformUtil.IsHitUI(gesture.position)) {
				return;
			}

			// Each pinch-in event widens the view by 0.8 degrees up to the configured maximum;
			// pinch-out narrows it the same way toward the minimum.
			float to = battleCamera.fieldOfView + 0.8f;
			if (to > Game.Model.GameData.GetGameData().battleCameraFieldOfViewMax) {
				to = Game.Model.GameData.GetGameData().battleCameraFieldOfViewMax;
			}

			battleCamera.fieldOfView = to;
		}

		private void EasyTouch_On_PinchOut(Gesture gesture)
		{
			if (_isZoomCamera) {
				return;
			}

			if (Zenlavio.Util.TransformUtil.IsHitUI(gesture.position)) {
				return;
			}

			float to = battleCamera.fieldOfView - 0.8f;
			if (to < Game.Model.GameData.GetGameData().battleCameraFieldOfViewMin) {
				to = Game.Model.GameData.GetGameData().battleCameraFieldOfViewMin;
			}
			battleCamera.fieldOfView = to;
		}

		/// <summary>
		/// 宝箱点击事件
		/// </summary>
		/// <param name="gesture">Gesture.</param>
		private void EasyTouch_On_SimpleTap(Gesture gesture)
		{
			if (Zenlavio.Util.TransformUtil.IsHitUI(gesture.position)) {
				return;
			}

			Ray ray = battleCamera.ScreenPointToRay(gesture.position);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit)) {

				// The tagged collider's parent is the object handled; ShowBoxOpen reads its
				// transform before the box is destroyed.
				if (hit.collider.tag == "teambattleBox") {
					GameObject go = hit.collider.transform.parent.gameObject;
					if (go != null) {
						Battle.Model.BattleProxy.instance.RemoveBoxDownEffect(go);
						Battle.Model.BattleProxy.instance.ShowBoxOpen(go.transform);
						BattleResMgr.instance.DestroyRescource(go);
					}
				}
			}
		}
		#endregion


		/// <summary>
		/// NaN until ZoomInCamera records the view to return to.
		/// </summary>
		private float _zoomStartFildOfView = float.NaN;
	}
}
