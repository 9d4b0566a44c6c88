/*
 * Draws a soldier's overhead UI: an HP bar, name, level and job icon, stars, a talk line, buff
 * icons and queued floating combat text. GetSoldierHeadView builds the view from a prefab and
 * binds the soldier, whose z position sets the panel depth every frame. Fly methods turn values
 * into text and route it through PlayEffA to PlayEffL into twelve queues, each tied to an object
 * pool on BattleProxy. Update drains each queue at most once per 0.1 s of unscaled time. Each
 * shown effect goes back to its pool through ClearEff when its FxEventDispatcher reports the end.
 */
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using GameBase.ObjectPool;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Zenlavio.Battle.View
{
    public class SoldierHeadView: MonoBehaviour
    {
        private const string PrefabPath = "ui/battle/soldier_head_view";

        /// <summary>
        /// UpdateDepth reads this soldier every frame, so views should come from
        /// GetSoldierHeadView, which sets it.
        /// </summary>
        private SoldierInstance _si;

        /// <summary>
        /// Loads the prefab, clones it and sets _si. Awake runs during Instantiate, before _si is
        /// set, and Awake does not read it. The prefab must carry a SoldierHeadView component.
        /// </summary>
        public static SoldierHeadView GetSoldierHeadView(SoldierInstance si)
        {
            GameObject headPrefab = GameBase.ResMgr.ResMgr.instance.Load<GameObject>(PrefabPath);
            GameObject headGo = UnityEngine.Object.Instantiate(headPrefab) as GameObject;
            headGo.name = "SoldierHeadView";
            SoldierHeadView shv = headGo.GetComponent<SoldierHeadView>();
            shv._si = si;
            return shv;
        }
        
        /// <summary>
        /// Parent under which each floating text object is placed.
        /// </summary>
        public Transform flyRoot;
        
        /// <summary>
        /// When set, Update copies this transform's rotation onto the view each frame.
        /// </summary>
        public Transform targetTransfrom;
        
        public UIPanel rootPanel;
        public UISlider hpBar;
        public GameObject hpBarBossIcon;
        public UILabel nameLabel;
        public UILabel nameLabelForNpc;
        public UILabel levelLabel;
        public UISprite jobIconSpirte;
        public StarView starView;
        public UITable itemTabel;
        public UILabelWithUISprite talkLabel;
        public UIGrid buffRootUIGrid;
        public GameObjectPool buffGOPool;
        /// <summary>
        /// Maps a buff id to its icon object; stays null until the first buff with an icon atlas.
        /// </summary>
        private Dictionary<uint, GameObject> _buffDic;

        void UpdateDepth()
        {
            if (this.rootPanel != null)
            {
                // Depth is z times -1000, truncated: z 2.5 gives -2500 and z -0.3 gives 300. A
                // smaller z therefore gives a higher depth, and z values within 0.001 of each
                // other can share a depth.
                this.rootPanel.depth = (int)(this._si.transform.position.z * -1000);
            }
        }

        void Awake()
        {
            // Every item starts hidden until the owner turns it on.
            this.ShowHpBar(false, false, false);
            this.ShowNameLabel(false);
            this.ShowTalkLabel(false);
            this.ShowStarView(false);
            this.ShowLevelLabel(false);
            // Order matters: index 0 is queue A and index 11 is queue L, and _effQueueDelayArr
            // uses the same index for each queue's cooldown. The field initializers have already
            // created the queues by the time Awake runs.
            this._effQueueList = new List<Queue<QueuedEffect>>()
            {
                _effAQueue,
                _effBQueue,
                _effCQueue,
                _effDQueue,
                _effEQueue,
                _effFQueue,
                _effGQueue,
                _effHQueue,
                _effIQueue,
                _effJQueue,
                _effKQueue,
                _effLQueue
            };
            this._effQueueListCount = this._effQueueList.Count;
            this._effQueueDelayArr = new float[this._effQueueListCount];
            for (int i = 0, len = this._effQueueDelayArr.Length; i < len; i += 1)
            {
                this._effQueueDelayArr[i] = 0;
            }
        }

        public void AddBuff(BuffData buffData)
        {
            // 显示在 血条下面的
            if (!string.IsNullOrEmpty(buffData.iconAtlas))
            {
                if (this._buffDic == null)
                {
                    this._buffDic = new Dictionary<uint, GameObject>();
                }
                // The icon object comes from buffGOPool and goes back there in RemoveBuff.
                GameObject golObj = this.buffGOPool.ExitPool();
                
                UISprite sprite = golObj.GetComponent<UISprite>();
                sprite.atlas = UIMgr.instance.GetAtlas(buffData.iconAtlas);
                sprite.spriteName = buffData.icon;

                // An id already in the dictionary makes Dictionary.Add throw, so each buff id must
                // be removed before it is added again.
                this._buffDic.Add(buffData.id, golObj);
                Vector3 _pos = this.hpBar.transform.localPosition;
                // The grid is placed under the HP bar, lowered by the bar background's height plus
                // 5: a bar at y 40 with height 10 puts the grid at y 25.
                _pos.y -= (this.hpBar.backgroundWidget.height + 5);
                // repositionNow asks the grid to lay out its children again, including the new
                // icon.
                this.buffRootUIGrid.repositionNow = true;
                this.buffRootUIGrid.transform.localPosition = _pos;
            }
            
            // 飘字
            string effStr = GameBase.Language.Language.GetLanguageById(buffData.flyWordsId);
            // Buffs and debuffs get different colors. The same color is passed for top and bottom,
            // so the text has no visible gradient.
            if (!string.IsNullOrEmpty(effStr))
            {
                this.PlayEffJ(effStr,(!buffData.isDeBuff ? new Color(0.93725490196078431372549019607843f, 0.96862745098039215686274509803922f, 0.97647058823529411764705882352941f, 1f) : new Color(0.99607843137254901960784313725490f, 0.21960784313725490196078431372549f, 0.38431372549019607843137254901961f, 1f)), (!buffData.isDeBuff ? new Color(0.93725490196078431372549019607843f, 0.96862745098039215686274509803922f, 0.97647058823529411764705882352941f, 1f) : new Color(0.99607843137254901960784313725490f, 0.21960784313725490196078431372549f, 0.38431372549019607843137254901961f, 1f)));

            }
        }
        
        public void RemoveBuff(uint buffId)
        {
            // Unknown ids are ignored, and so is any call made before the first icon buff.
            if (this._buffDic == null || !this._buffDic.ContainsKey(buffId))
            {
                return;
            }
            GameObject golObj = this._buffDic[buffId];
            this._buffDic.Remove(buffId);
            // The icon returns to the pool, and the grid lays out the icons that remain.
            this.buffGOPool.EnterPool(golObj);
            this.buffRootUIGrid.repositionNow = true;
        }
        
        public void ClearBuff()
        {
            if (this._buffDic == null)
            {
                return;
            }
            // Every icon object is destroyed and the map is emptied, so buff ids can then be added
            // afresh.
            foreach (var item in this._buffDic)
            {
                GameObject.Destroy(item.Value);
            }
            this._buffDic.Clear();
        }

        public void EnableRootPanel()
        {
            // A UIPanel is added only when none is assigned, which gives UpdateDepth a panel to
            // set.
            if (this.rootPanel == null)
            {
                this.rootPanel = gameObject.AddComponent<UIPanel>();
                this.rootPanel.generateNormals = true;
            }
        }

        public void ShowHpBar(bool show, bool isEnemy, bool isBoss)
        {
            // The boss icon and bar sprite change only when the bar is shown; hiding the bar
            // leaves them as they were.
            this.hpBar.gameObject.SetActive(show);
            if (show)
            {
                this.hpBarBossIcon.SetActive(isBoss);
                UISprite uiSprite = this.hpBar.foregroundWidget as UISprite;
                if (uiSprite != null)
                {
                    // The foreground sprite name comes from UIUtil and depends on whether the
                    // soldier is an enemy. A foreground that is not a UISprite is left unchanged.
                    uiSprite.spriteName = UIUtil.GetBattleSolderHPBar(isEnemy);
                }
            }
            // Every visibility, text or size change in this view ends with itemTabel.Reposition,
            // so the table recomputes its stacked layout.
            this.itemTabel.Reposition();
        }

        public void ShowNameLabel(bool show)
        {
            this.nameLabel.gameObject.SetActive(show);
            this.itemTabel.Reposition();
        }

        void ShowTalkLabel(bool show)
        {
            this.talkLabel.gameObject.SetActive(show);
            this.itemTabel.Reposition();
        }

        public int NameLabelSize
        {
            set
            {
                this.nameLabel.fontSize = value;
                this.itemTabel.Reposition();
            }
        }

        public void ShowLevelLabel(bool show)
        {
            // Hides the label's parent, so everything grouped under it disappears along with the
            // label.
            this.levelLabel.transform.parent.gameObject.SetActive(show);
            this.itemTabel.Reposition();
        }
        
        public void ShowStarView(bool show)
        {
            this.starView.gameObject.SetActive(show);
            this.itemTabel.Reposition();
        }
        
        public byte StarNum
        {
            set
            {
                this.starView.StarNum = value;
                this.itemTabel.Reposition();
            }
        }

        public float SoldierHp
        {
            set
            {
                // UISlider values run from 0 to 1, so this expects the fraction of the bar to
                // fill.
                this.hpBar.value = value;
            }
        }

        public void SetSoldierLevel(string levelStr, string jobIcon)
        {
            this.levelLabel.text = levelStr;
            this.jobIconSpirte.spriteName = jobIcon;
            this.itemTabel.Reposition();
        }

        public string SoldierName
        {
            set
            {
                this.nameLabel.text = value;
                this.itemTabel.Reposition();
            }
        }

        /** 战斗角色说的话 */
        public void Talk(string talkContent)
        {
            // Null or empty text hides the talk line instead of showing a blank one.
            if (string.IsNullOrEmpty(talkContent))
            {
                this.ShowTalkLabel(false);
            }
            else
            {
                this.talkLabel.text = talkContent;
                this.ShowTalkLabel(true);
            }
        }

        #region Fly

        /// <summary>
        /// Returns the magnitude without its sign, rounded away from zero, or null near 0: 12.2
        /// gives "13", and -12.2 floors to -13 and also gives "13". FlyHp and FlyAnger read the
        /// sign from the original value to pick the queue.
        /// </summary>
        private static string GetFlyStringByFloat(float value)
        {
            if (Mathf.Approximately(value, 0.0f))
            {
                return null;
            }
            if (value > 0)
            {
                int intValue = Mathf.CeilToInt(value);
                return intValue.ToString();
            }
            else
            {
                return (0 - Mathf.FloorToInt(value)).ToString();
            }
        }

        public void FlyHp(float hpValue, bool crit, bool isFatal, bool isPhyReduce, bool isMagReduce, bool isTakeoffEquip)
        {
            // A value near zero shows nothing.
            string message = GetFlyStringByFloat(hpValue);
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            
            // Crit, fatal and equipment-removal hits wrap the number in a localized text. Fatal is
            // checked after crit, so it wins when both are set, and equipment removal alone keeps
            // the default text.
            if (crit || isFatal || isTakeoffEquip)
            {
                uint tmpWordID = 10310058;
                
                if (crit)
                {
                    tmpWordID = 10310051;
                }
                if (isFatal)
                {
                    tmpWordID = 10310055;
                }

                message = GameBase.Language.Language.GetLanguageById(tmpWordID, message);
                
                // Physical reduction wins over magic reduction, so at most one suffix is added.
                if (isPhyReduce)
                {
                    message += "(" + GameBase.Language.Language.GetLanguageById(10310056u) + ")";
                }
                else if (isMagReduce)
                {
                    message += "(" + GameBase.Language.Language.GetLanguageById(10310057u) + ")";
                }

                // Positive values go to queue D and negative ones to queue B. For example, hpValue
                // -57.4 with crit gives "58" wrapped in the crit text, played on queue B.
                if (hpValue > 0)
                {
                    this.PlayEffD(message);
                }
                else
                {
                    this.PlayEffB(message);
                }
            }
            else
            {
                // Plain hits use the same suffix rule; positive values go to queue C and negative
                // ones to queue A.
                if (isPhyReduce)
                {
                    message += "(" + GameBase.Language.Language.GetLanguageById(10310056u) + ")";
                }
                else if (isMagReduce)
                {
                    message += "(" + GameBase.Language.Language.GetLanguageById(10310057u) + ")";
                }
                if (hpValue > 0)
                {
                    this.PlayEffC(message);
                }
                else
                {
                    this.PlayEffA(message);
                }
            }
        }

        /** 飘字系统 怒气 */
        public void FlyAnger(float angerValue, bool isKill)
        {
            string message = GetFlyStringByFloat(angerValue);
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            else
            {
                // A kill wraps the number in a localized text. Negative values go to queue F and
                // positive ones to queue E.
                if (isKill)
                {
                    message = GameBase.Language.Language.GetLanguageById(10310052, message);
                }
                if (angerValue < 0)
                {
                    this.PlayEffF(message);
                }
                else
                {
                    this.PlayEffE(message);
                }
            }
        }

        public void FlyDodgeSender()
        {
            // The sender and receiver dodge texts share queue G, so they are paced together.
            this.PlayEffG(GameBase.Language.Language.GetLanguageById(10310053));
        }

        public void FlyDodgeReceiver()
        {
            this.PlayEffG(GameBase.Language.Language.GetLanguageById(10310054));
        }

        public void FlyExp(uint addExp)
        {
            this.PlayEffI(string.Empty);
        }

        public void FlyLevel(uint addLevel)
        {
            this.PlayEffH(string.Empty);
        }

        /** 飘字系统 合体 */
        public void FlyComboSkill(string value)
        {
            this.PlayEffK(value);
        }
        
        /** 飘字系统 大招 */
        public void FlyDaZhaoSkill(string value)
        {
            this.PlayEffL(value);
        }
        
        #region FlyImpl

        void PlayEffA(string msg)
        {
            // Each PlayEff method pairs the message with its queue's pool from BattleProxy, fixed
            // at enqueue time. Only PlayEffJ sets colors; the others keep Color.clear and leave
            // the label's gradient as it is.
            Queue<QueuedEffect> queue = this._effAQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolA;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffB(string msg)
        {
            Queue<QueuedEffect> queue = this._effBQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolB;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffC(string msg)
        {
            Queue<QueuedEffect> queue = this._effCQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolC;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }
        
        void PlayEffD(string msg)
        {
            Queue<QueuedEffect> queue = this._effDQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolD;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffE(string msg)
        {
            Queue<QueuedEffect> queue = this._effEQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolE;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }
        
        void PlayEffF(string msg)
        {
            Queue<QueuedEffect> queue = this._effFQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolF;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffG(string msg)
        {
            Queue<QueuedEffect> queue = this._effGQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolG;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffH(string msg)
        {
            Queue<QueuedEffect> queue = this._effHQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolH;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }

        void PlayEffI(string msg)
        {
            Queue<QueuedEffect> queue = this._effIQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolI;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }
        
        void PlayEffJ(string msg, Color colorTop, Color colorBottom)
        {
            Queue<QueuedEffect> queue = this._effJQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolJ;
            queuedEffect.msg = msg;
            queuedEffect.colorTop = colorTop;
            queuedEffect.colorBottom = colorBottom;
            queue.Enqueue(queuedEffect);
        }
        
        void PlayEffK(string msg)
        {
            Queue<QueuedEffect> queue = this._effKQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolK;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }
        
        void PlayEffL(string msg)
        {
            Queue<QueuedEffect> queue = this._effLQueue;
            QueuedEffect queuedEffect = new QueuedEffect();
            queuedEffect.pool = BattleProxy.instance.poolL;
            queuedEffect.msg = msg;
            queue.Enqueue(queuedEffect);
        }
        
       
        private Queue<QueuedEffect> _effAQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effBQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effCQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effDQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effEQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effFQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effGQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effHQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effIQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effJQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effKQueue = new Queue<QueuedEffect>();
        private Queue<QueuedEffect> _effLQueue = new Queue<QueuedEffect>();

        private List<Queue<QueuedEffect>> _effQueueList;
        private float[] _effQueueDelayArr;
        private int _effQueueListCount;

        /// <summary>
        /// One pending or playing floating text. The pool and the object taken from it are kept
        /// together so ClearEff can return the object to the same pool.
        /// </summary>
        private class QueuedEffect
        {
            public GameObjectPool pool;
            public GameObject go;
            public string msg;
            /// <summary>
            /// Color.clear marks no color override; PlayEff checks only colorTop.
            /// </summary>
            public Color colorTop = Color.clear;
            public Color colorBottom = Color.clear;
        }

        void Update()
        {
            this.UpdateDepth();
            // The rotation is written only when it differs.
            if (this.targetTransfrom != null && this.transform.rotation != this.targetTransfrom.rotation)
            {
                this.transform.rotation = this.targetTransfrom.rotation;
            }
            int i = this._effQueueListCount;
            // Walks the queues from L down to A. Each queue has its own cooldown, so different
            // queues can each play one text in the same frame.
            while (--i >= 0)
            {
                Queue<QueuedEffect> queue = this._effQueueList[i];
                // The cooldown counts down only while positive and uses unscaled time, so texts
                // keep their pacing while the game is slowed or paused.
                if (this._effQueueDelayArr[i] > 0f)
                {
                    this._effQueueDelayArr[i] -= Time.unscaledDeltaTime;
                }
                // One text per queue plays, then that queue waits 0.1 s: three texts queued
                // together in A play now, about 0.1 s later and about 0.2 s later.
                if (queue.Count > 0 && this._effQueueDelayArr[i] <= 0f)
                {
                    this._effQueueDelayArr[i] = 0.1f;
                    QueuedEffect queuedEffect = queue.Peek();
                    queue.Dequeue();
                    this.PlayEff(queuedEffect);
                }
            }
        }

        void PlayEff(QueuedEffect queuedEffect)
        {
            GameObject go = queuedEffect.pool.ExitPool();
            // The object is parented under flyRoot with its local transform kept.
            go.transform.SetParent(this.flyRoot, false);
            // Switching the object off and then on makes Unity run OnDisable and OnEnable, so a
            // reused pooled object restarts its components even if it came out active.
            go.SetActive(false);
            go.SetActive(true);
            UILabel label = go.GetComponentInChildren<UILabel>();
            FxEventDispatcher fxEventDispatcher = go.GetComponentInChildren<FxEventDispatcher>();
            queuedEffect.go = go;
            // The dispatcher carries the QueuedEffect, so ClearEff can find the pool and the
            // object when the effect ends.
            fxEventDispatcher.data = queuedEffect;
            fxEventDispatcher.onFxEndAction += this.ClearEff;
            label.text = queuedEffect.msg;
            // Only entries with colorTop set, which come from PlayEffJ, override the label
            // gradient.
            if (queuedEffect.colorTop != Color.clear)
            {
                label.gradientTop = queuedEffect.colorTop;
                label.gradientBottom = queuedEffect.colorBottom;
            }
        }

        void ClearEff(FxEventDispatcher target)
        {
            // Unsubscribes first, so a dispatcher reused from the pool does not keep calling this
            // view's ClearEff for later effects.
            target.onFxEndAction -= this.ClearEff;
            QueuedEffect queuedEffect = target.data as QueuedEffect;
            queuedEffect.pool.EnterPool(queuedEffect.go);
        }

        #endregion

        #endregion
    }
}
