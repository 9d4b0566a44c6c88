/*
 * Shows one soldier slot in battle: empty or occupied, hp and anger bars, a low-hp warning,
 * full-anger effects, a selection frame and buff icons. Assigning BattleSoldierInfo drives most
 * visuals and switches the box collider on only for a living soldier with full anger.
 * RestrictByBuff can shrink that collider to zero size as a separate switch. Changes that alter
 * which slots can be clicked ask battleView to rebuild the combo lines. Awake must run before
 * RestrictByBuff so the original collider size can be restored.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Battle.Model;
using Zenlavio.Game.Model;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Util;


namespace Zenlavio.Battle.View
{
    public class BattleSoldierItem : MonoBehaviour
    {

        //碰撞盒子
        public BoxCollider boxCollider;

        //没人时的状态
        public GameObject nobodyGo;

        //有人时的状态
        public GameObject haveBodyGo;

        //血量低时的状态
        public GameObject lowHpGo;

        //血量滑动条
        public UISlider hpSlider;

        //怒气滑动条
        public UISlider angerSlider;

        //怒气满时的闪亮特效对象
        public GameObject angerFullObj;

        //怒气刚满时的闪亮特效对象
        public GameObject angerArriveFullObj;

        //角色头像
        public UISprite soldierAvatar;


        //连线列表父对象
        public Transform lineParent;

        //选择框
        public UISprite selectedSprite;

        //角色数据
        private BattleSoldierInfo _battleSoldierInfo;

        //是否被选中
        private bool _selected = false;
        public bool Selected
        {
            get
            {
                return _selected;
            }

            set
            {
                if(_selected == value)
                    return;

                _selected = value;

                // The frame is activated even when deselecting so the fade-out can be seen; it is
                // hidden only after the fade ends.
                selectedSprite.gameObject.SetActive(true);
                TweenAlpha tweenAlpha = TweenAlpha.Begin(selectedSprite.gameObject, 0.2f, !_selected ? 0 : 1);
                // The tween calls SelectedTweenEnd by name when the fade finishes, and only on
                // deselection.
                if(!_selected)
                    tweenAlpha.callWhenFinished = "SelectedTweenEnd";
            }
        }


        private  void SelectedTweenEnd()
        {
            // Selection may have been set back to true during the fade, so the frame is hidden
            // only if it is still deselected.
            if(!_selected)
                selectedSprite.gameObject.SetActive(false);
        }

        public BattleView battleView;

        private List<GameObject> _buffGoList = new List<GameObject>();

        void Awake()
        {
            // The starting collider size is kept so RestrictByBuff can restore it after zeroing
            // it.
            _boxColliderRawSize = boxCollider.size;

        }

        private Vector3 _boxColliderRawSize;

        /// <summary>
        /// A null or empty list lifts the restriction and any non-empty list applies it. Icons from
        /// the previous call are always released first, so repeated calls do not stack them.
        /// </summary>
        public void RestrictByBuff(List<BuffInstance> restrictBuffList)
        {
            bool isRestricted;
            if(restrictBuffList == null
                || restrictBuffList.Count == 0)
            {
                isRestricted = false;
            }
            else
            {
                isRestricted = true;
            }

            //刷新可连击路线
            battleView.RefreshAllCanComboLine();

            //卸载所有光圈buff图片
            for(int i = 0, size = _buffGoList.Count; i < size; i++)
                BattleResMgr.instance.DestroyRescource(_buffGoList[i]);

            _buffGoList.Clear();


            //实例化所有光圈buff图片
            if(isRestricted)
            {

                //设置碰撞盒体
                boxCollider.size = Vector3.zero;

                // The collider is shrunk rather than disabled, so the enabled flag set by the
                // BattleSoldierInfo setter is left alone. Buffs with no effectResUI add no icon.
                for(int i = 0, size = restrictBuffList.Count; i < size; i++)
                {
                    BuffInstance buff = restrictBuffList[i];
                    if(!string.IsNullOrEmpty(buff.BuffData.effectResUI))
                    {
                        GameObject effGO = BattleResMgr.instance.GetResource("effui/" + buff.BuffData.effectResUI);
                        effGO.transform.SetParent(transform, false);
                        effGO.transform.localPosition = new Vector3(0, 0, -1);
                        _buffGoList.Add(effGO);
                    }



                }
            }
            else
            {

                //设置碰撞盒体
                boxCollider.size =_boxColliderRawSize;

            }
        }

        public BattleSoldierInfo BattleSoldierInfo
        {
            get
            {
                return _battleSoldierInfo;
            }

            set
            {
                // Remembers whether the slot was empty before, so filling an empty slot does not
                // trigger a combo line refresh.
                bool noBPreV = _battleSoldierInfo == null;
                _battleSoldierInfo = value;

                // An empty slot shows only the empty state and cannot be clicked; the bars and
                // effects are left as they were.
                if(_battleSoldierInfo == null)
                {
                    nobodyGo.gameObject.SetActive(true);
                    haveBodyGo.gameObject.SetActive(false);

                    boxCollider.enabled = false;
                    return;
                }
                else
                {
                    nobodyGo.gameObject.SetActive(false);
                    haveBodyGo.gameObject.SetActive(true);

                    // A dead soldier is grayed, its bars and warning are hidden, it cannot be
                    // clicked, and its scale is tweened back to one over 0.2 seconds.
                    if(_battleSoldierInfo.Hp <= 0)
                    {
                        soldierAvatar.color = UIUtil.GrayColor;

                        angerSlider.gameObject.SetActive(false);
                        hpSlider.gameObject.SetActive(false);
                        lowHpGo.gameObject.SetActive(false);

                        boxCollider.enabled = false;


                        //刷新可连击路线
                        if(!noBPreV)
                            battleView.RefreshAllCanComboLine();

                        //设置伸缩动画
                        TweenScale tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
                        tween.style = UITweener.Style.Once;

                        return;
                    }



                    //头像
                    soldierAvatar.atlas = UIMgr.instance.GetAtlas(_battleSoldierInfo.soldierAvatarAtlas);
                    soldierAvatar.spriteName = _battleSoldierInfo.soldierAvatarSprite;

                    angerSlider.gameObject.SetActive(true);
                    hpSlider.gameObject.SetActive(true);



                    // The low-hp check below reads this slider value: a ratio of 0.15 shows the
                    // warning, and exactly 0.20 does not.
                    hpSlider.value = _battleSoldierInfo.Hp / _battleSoldierInfo.propertyData.hpMax;

                    // The old value is read before it is overwritten so that crossing the full
                    // threshold can be detected. With angerMax 100, going from 80 to 100 gives 0.8
                    // then 1.0, which plays the flash, the sound and the refresh. Staying at 100
                    // only keeps angerFullObj on.
                    float preAnger = angerSlider.value;
                    angerSlider.value = _battleSoldierInfo.Anger / (float)GameData.GetGameData().angerMax;

                    //设置血量警告等级
                    if(hpSlider.value < 0.20f)
                    {
                        lowHpGo.gameObject.SetActive(true);
                    }
                    else
                    {
                        lowHpGo.gameObject.SetActive(false);
                    }


                    //开放碰撞体
                    if(angerSlider.value >= 1)
                    {
                        // Full anger is the only state in which a living soldier can be clicked.
                        boxCollider.enabled = true;
                        angerFullObj.SetActive(true);

                        if(preAnger < 1.0f)
                        {
                            angerArriveFullObj.SetActive(true);
                            // The arrival flash fades from 1 to 0 over two seconds, once per
                            // crossing.
                            TweenAlpha tweenAlpha = TweenAlpha.Begin(angerArriveFullObj, 2f, 0);
                            tweenAlpha.from = 1f;
                            

                            //播放音效
                            SoundMgr.PlayEff(gameObject, GameData.GetGameData().soundUIpower);

                            //刷新可连击路线
                            if(!noBPreV)
                                battleView.RefreshAllCanComboLine();

                        }
                    }
                    else
                    {

                        //设置伸缩动画
                        //检测上次状态是否为怒气满
                        if(preAnger >= 1.0f)
                        {
                            // Dropping below full after being full tweens the scale back to one
                            // and refreshes the combo lines once.
                            TweenScale tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
                            tween.style = UITweener.Style.Once;

                            //刷新可连击路线
                            if(!noBPreV)
                                battleView.RefreshAllCanComboLine();
                        }

                        // Below full anger the slot cannot be clicked and both anger effects are
                        // hidden.
                        boxCollider.enabled = false;
                        angerFullObj.SetActive(false);
                        angerArriveFullObj.SetActive(false);

                    }


                }
            }
        }
    }
}
