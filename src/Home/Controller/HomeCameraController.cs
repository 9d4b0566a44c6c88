/*
 * Drives the home-scene camera and turns touch input into moves of the main player. LateUpdate
 * places the camera at its starting offset from the player, then shifts it on x when a limit
 * marker projects inside the screen's left or right edge. EasyTouch handlers change the field of
 * view on a pinch, and a tap on a Hero-tagged collider opens an NPC's view or another player's
 * info. Any other tap walks the player to the tapped ground, and a held single touch repeats that
 * ground move. Results come back through MovedToNpc or MovedToGround.
 */
namespace Zenlavio.Home.Controller
{
    using System;
    using System.Collections;
    using Zenlavio.Game.Model;
    using Zenlavio.Game;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using Zenlavio.Home.Model;
    using Zenlavio.Hero;
    using Zenlavio.Hero.Model;
    using UnityEngine;
    using Zenlavio.Battle.Soldier;

    public class HomeCameraController : MonoBehaviour
    {
        public Camera homeCamera;

        public static HomeCameraController instance;

        /// <summary>
        /// limitTXMin and limitTXMax give the local positions that Awake copies for the x clamp in
        /// LateUpdate.
        /// </summary>
        public Transform limitTXMin;
        public Transform limitTXMax;
        public Transform limitTZMin;
        public Transform limitTZMax;

        /// <summary>
        /// The camera's local position at Awake, kept as a fixed offset that is added to the
        /// player's local position every frame.
        /// </summary>
        private Vector3 _homeRawPosition;

        private Vector3 _limitV3XMin;
        private Vector3 _limitV3XMax;

        /// <summary>
        /// 该预设是上面的脚丫印
        /// </summary>
        private GameObject _moveTargetEffGo;

        /// <summary>
        /// 摄像机局部位置
        /// </summary>
        private Vector3 _cameraPos;

        /// <summary>
        /// 摄像机屏幕位置
        /// </summary>
        private Vector3 _screenPos;

        /// <summary>
        /// 当前点击的NPC
        /// </summary>
        private SoldierInstance _currentClickedNPC;

        #region 点击效果
        /// <summary>
        /// The marker is created on the first call from the effect named in GameData; if the load
        /// returns null, an empty GameObject is created instead, so later calls skip the load. pos
        /// is used as a local position under this transform, raised 0.01 on y.
        /// </summary>
        public void ShowMoveTargetEffGo(Vector3 pos)
        {
            if (_moveTargetEffGo == null)
            {

                UnityEngine.Object o = GameBase.ResMgr.ResMgr.instance.Load<UnityEngine.Object>(
                                        "eff/" + GameData.GetGameData().moveTargetEffString);
                if (o != null)
                {
                    _moveTargetEffGo = GameObject.Instantiate(o) as GameObject;
                }
                else
                {
                    _moveTargetEffGo = new GameObject();
                }

                _moveTargetEffGo.name = "moveTargetEffGo";

                _moveTargetEffGo.transform.SetParent(this.transform);
            }
            _moveTargetEffGo.SetActive(true);
            pos.y += 0.01f;
            _moveTargetEffGo.transform.localPosition = pos;
        }

        public void HideMoveTargetEffGo()
        {
            if (_moveTargetEffGo != null)
            {
                _moveTargetEffGo.SetActive(false);
            }
        }
        #endregion 点击效果

        #region 相机操作

        #region Mono
        /// <summary>
        /// 摄像机中心跟随主角移动
        /// </summary>
        void LateUpdate()
        {
            _cameraPos = _homeRawPosition + Home.Model.HomeProxy.instance.MainPlayer.transform.localPosition;

            // The unclamped position is applied first so that the marker projections below are
            // measured from it.
            homeCamera.transform.localPosition = _cameraPos;

            {
                {//防止相机向负轴移出移动地板
                    _screenPos = homeCamera.WorldToScreenPoint(_limitV3XMin);
                    // When the min marker projects to the right of the left edge, its screen x is
                    // turned into a world offset and added to the camera x.
                    if (_screenPos.x > 0)
                    {
                        _screenPos = TransformUtil.ScreenDeltaToWorldDelta(_screenPos, homeCamera);
                        _cameraPos.x += _screenPos.x;
                    }
                    else
                    {
                        _screenPos = homeCamera.WorldToScreenPoint(_limitV3XMax);
                        // Otherwise, the gap between the max marker and the right edge is
                        // converted and subtracted; for example, a 1080-pixel-wide screen with the
                        // marker at 1000 gives a gap of 80 pixels.
                        if (_screenPos.x < Screen.width)
                        {
                            _screenPos.x = Screen.width - _screenPos.x;
                            _screenPos = TransformUtil.ScreenDeltaToWorldDelta(_screenPos, homeCamera);
                            _cameraPos.x -= _screenPos.x;
                        }
                    }
                }

            }
            homeCamera.transform.localPosition = _cameraPos;
        }

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("HomeCameraController must be singleton");
            }
            instance = this;

            // The field of view starts from the GameData default; pinches then move it within the
            // GameData min and max.
            homeCamera.fieldOfView = GameData.GetGameData().homeCameraFieldOfViewDefault;

            _homeRawPosition = homeCamera.transform.localPosition;

            _limitV3XMin = limitTXMin.localPosition;
            _limitV3XMax = limitTXMax.localPosition;
        }

        void OnEnable()
        {
            // Handlers are attached only while the component is enabled and are removed in
            // OnDisable.
            EasyTouch.On_PinchIn += EasyTouch_On_PinchIn;
            EasyTouch.On_PinchOut += EasyTouch_On_PinchOut;
            EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;

            EasyTouch.On_TouchStart += EasyTouch_On_TouchStart;
            EasyTouch.On_TouchUp += EasyTouch_On_TouchUp;
        }

        void OnDisable()
        {
            EasyTouch.On_PinchIn -= EasyTouch_On_PinchIn;
            EasyTouch.On_PinchOut -= EasyTouch_On_PinchOut;
            EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;

            EasyTouch.On_TouchStart -= EasyTouch_On_TouchStart;
            EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
        }
        #endregion Mono

        #region 注册Easytouch
        void EasyTouch_On_TouchStart(Gesture gesture)
        {
            // A second finger stops the press loop so that a pinch does not also walk the player.
            if (Input.touchCount > 1)
            {
                StopCoroutine("PressGroundCoroutine");
                return;
            }
            if (TransformUtil.IsHitUI(gesture.position))
            {
                return;
            }

            // The coroutine is started by name so that StopCoroutine with the same name can end
            // it; stopping it first keeps only one loop running.
            StopCoroutine("PressGroundCoroutine");
            StartCoroutine("PressGroundCoroutine");
        }

        void EasyTouch_On_TouchUp(Gesture gesture)
        {
            StopCoroutine("PressGroundCoroutine");
        }

        /// <summary>
        /// Every 0.5 seconds, this casts a ray from the current pointer position against the
        /// Default layer and walks the player to the hit point, until the touch ends or is
        /// restarted.
        /// </summary>
        IEnumerator PressGroundCoroutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                Ray ray = homeCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default")))
                {
                    ClickGround(hit.point);
                }
            }
        }

        void EasyTouch_On_PinchIn(Gesture gesture)
        {
            if (TransformUtil.IsHitUI(gesture.position))
            {
                return;
            }

            // Each pinch-in event widens the view by 0.8 degrees, capped at the maximum; for
            // example, 59.5 with a maximum of 60 gives 60, and pinch-out mirrors this down to the
            // minimum.
            float newFieldOfView = homeCamera.fieldOfView + 0.8f;
            if (newFieldOfView > GameData.GetGameData().homeCameraFieldOfViewMax)
            {
                newFieldOfView = GameData.GetGameData().homeCameraFieldOfViewMax;
            }
            homeCamera.fieldOfView = newFieldOfView;
        }

        void EasyTouch_On_PinchOut(Gesture gesture)
        {
            if (TransformUtil.IsHitUI(gesture.position))
            {
                return;
            }

            float newFieldOfView = homeCamera.fieldOfView - 0.8f;
            if (newFieldOfView < GameData.GetGameData().homeCameraFieldOfViewMin)
            {
                newFieldOfView = GameData.GetGameData().homeCameraFieldOfViewMin;
            }
            homeCamera.fieldOfView = newFieldOfView;
        }

        void EasyTouch_On_SimpleTap(Gesture gesture)
        {
            if (TransformUtil.IsHitUI(gesture.position))
            {
                return;
            }

            Ray ray = homeCamera.ScreenPointToRay(gesture.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default")))
            {
                // A Hero-tagged hit is resolved to the SoldierInstance in its parents: NPC data
                // takes the NPC path, player info opens the player panel, and neither does
                // nothing. Any other hit is a ground move.
                if (hit.collider.tag == "Hero")
                {
                    SoldierInstance si = NGUITools.FindInParents<SoldierInstance>(hit.collider.gameObject);
                    if (si != null)
                    {
                        if (si.npcData != null)
                        {
                            ClickNpc(si, true);
                        }
                        else if (si.homePlayerInfo != null)
                        {//点击到其他玩家
                            ClickPlayer(si);
                        }
                    }
                }
                else
                {
                    ClickGround(hit.point);
                }
            }
        }
        #endregion 注册Easytouch
        #region 相机移动
        /// <summary>
        /// Returns false only when no NPC has this id; once the NPC is found it returns true,
        /// whatever the move itself reports.
        /// </summary>
        public bool MoveToNpc(uint npcId, params object[] values)
        {
            SoldierInstance si = Home.Model.HomeProxy.instance.GetNpcById(npcId);

            if (si == null)
            {
                return false;
            }
            ClickNpc(si, false, values);

            return true;
        }

        private void ClickNpc(SoldierInstance si, bool fromClickGround, params object[] values)
        {
            // Remembered so that MovedToNpc knows which NPC's view to open; a later NPC click
            // overwrites it.
            _currentClickedNPC = si;
            // Tap input passes true and hides the auto-path indicator; calls from MoveToNpc pass
            // false and show it until MovedToNpc hides it.
            if (fromClickGround)
            {
                Util.Alert.ShowAutoFindPathView(false);
            }
            else
            {
                Util.Alert.ShowAutoFindPathView(true);
            }
            float moveSpan = Home.Model.HomeProxy.NpcMoveSpan(si.npcData.id);
            HomeProxy.instance.MainPlayer.MoveTo(si.transform.localPosition, moveSpan,
                                                 MovedToNpc, values);
            HideMoveTargetEffGo();
        }

        /// <summary>
        /// A failed move opens nothing. On success, the NPC id picks the view to open, ids outside
        /// 1 to 7 open nothing, and the values from MoveToNpc are passed through to that view.
        /// </summary>
        private void MovedToNpc(bool succ, params object[] values)
        {
            Util.Alert.ShowAutoFindPathView(false);
            if (!succ)
            {
                return;
            }
            if (_currentClickedNPC == null)
            {
                return;
            }
            switch (_currentClickedNPC.npcData.id)
            {
                case 1: //商店
                    Shop.Controller.ShopController.OpenShopViewDirect(values);
                    break;
                case 2: //装备
                    UIUtil.OpenEquipNewSystemStrengViewDirect(values);
                    break;
                case 3: // 活动
                    UIUtil.OpenActivityViewDirect(values);
                    break;
                case 4: // 排行
                    UIUtil.OpenRankViewDirect(values);
                    break;
                case 5: // 挑战
                    UIUtil.OpenSelectBattleTypeViewDirect(null, values);
                    break;
                case 6: // 福利
                    UIUtil.OpenLotteryViewDirect(values);
                    break;
                case 7: // 公会
                    UIUtil.OpenGuildViewDirect(values);
                    break;
            }
        }

        private void ClickPlayer(SoldierInstance si)
        {
            if (si.homePlayerInfo == null || si == HomeProxy.instance.MainPlayer.SoldierInstance)
            {
                return;
            }
            Friend.View.FriendInfoView fiv = UIMgr.instance.Open<Friend.View.FriendInfoView>(Friend.View.FriendInfoView.m_strPrefabPath);
            fiv.SetData(si.homePlayerInfo);
        }

        private void ClickGround(Vector3 pos)
        {
            Util.Alert.ShowAutoFindPathView(false);

            // A span of 0 asks for the exact point; the marker is shown only when MoveTo returns
            // true, so it does not appear when the path fails or the player is already there.
            bool canMove = HomeProxy.instance.MainPlayer.MoveTo(pos, 0, MovedToGround);
            if (canMove)
            {
                ShowMoveTargetEffGo(pos);
            }
        }
        private void MovedToGround(bool succ, params object[] values)
        {
            HideMoveTargetEffGo();
        }
        #endregion 相机移动
        #endregion 相机操作
    }
}
