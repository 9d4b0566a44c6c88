/*
 * Shows a loading screen for a server war match, with a progress bar and the two opposing players
 * side by side. Loaders report work by adding to the total and completed counts through
 * SetTotalNum and SetCurrNum. Each completed-count change recomputes Progress as completed divided
 * by total. The Progress setter ignores any value lower than the current one, so the bar only
 * moves forward, and it also updates the slider and the percent label. SetData fills the left card
 * with the local player and the right card with the enemy.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using System;
using Zenlavio.Util;
using MDebug;
using UnityEngine;

namespace Zenlavio.ServerWar.View
{
    public class ServerWarLoadingView : MonoBehaviour, ILoadingView
    {
        public const string PREFAB_PATH = "ui/server_war/server_war_loading_view";


        public GameObject core;

        //进度 
        public UILabel progressLabel;
        public UISlider slider;

        //左侧角色数据
        public UILabel leftServer;
        public UILabel leftName;
        public UILabel leftPower;
        public UITexture leftAvatarFg;
        public UITexture leftAvatarBg;
        public UITexture leftBg;

        //右侧角色数据
        public UILabel rightServer;
        public UILabel rightName;
        public UILabel rightPower;
        public UITexture rightAvatarFg;
        public UITexture rightAvatarBg;
        public UITexture rightBg;

        /// <summary>
        /// The last accepted progress value. The Progress setter never lets it decrease.
        /// </summary>
        private float _progress = 0f;
        private int _totalNum = 0;//资源总数
        private int _currentNum = 0;//资源加载的数量

        public int TotalNum
        {
            get
            {
                return _totalNum;
            }
            set
            {
                this._totalNum = value;
            }
        }

        public int CurrentNum
        {
            get
            {
                return _currentNum;
            }
            set
            {
                this._currentNum = value;
                // Progress is recomputed as a float ratio on every change. For example, 3
                // completed out of 12 total gives 0.25.
                this.Progress = this._currentNum /(float) _totalNum;
            }
        }

        /// <summary>
        /// 设置总数
        /// </summary>
        public void SetTotalNum(int totalNum)
        {
            // Adds to the total instead of replacing it, so several sources can each register
            // their own count. Clear sets it back to zero.
            this._totalNum += totalNum;
        }

        /// <summary>
        /// 设置完成数
        /// </summary>
        public void SetCurrNum(int currNum)
        {
            // Adds through the CurrentNum property so that progress is recomputed on each report.
            CurrentNum += currNum;
        }

        /// <summary>
        /// 清除数值
        /// </summary>
        public void Clear()
        {
            this._totalNum = 0;
            this._currentNum = 0;
            Progress = 0;
        }

        private void Start()
        {
            Clear();
            var bgMat = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/diandiandian");
            rightBg.mainTexture = bgMat;
            leftBg.mainTexture = bgMat;
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Each photo id is mapped through HeroData to a half-body name. The loaded material is
        /// then used for both the foreground and background avatar textures on that side.
        /// </summary>
        public void SetData(string myPlayerName, string myServerName, uint myPower, uint myPhotoId, string enemyPlayerName, string enemyServerName, uint enemyPower, uint enemyPhotoId)
        {
            leftServer.text = myServerName;
            leftName.text = myPlayerName;
            leftPower.text = myPower.ToString();
            var leftHalfBody =  HeroUtil.LoadHeroBodyMat(HeroData.GetHeroData(myPhotoId).halfBody);
            leftAvatarFg.material = leftHalfBody;
            leftAvatarBg.material = leftHalfBody;

            rightServer.text = enemyServerName ;
            rightName.text = enemyPlayerName ;
            rightPower.text = enemyPower.ToString();
            var rightHalfBody = HeroUtil.LoadHeroBodyMat(HeroData.GetHeroData(enemyPhotoId).halfBody);
            rightAvatarFg.material = rightHalfBody;
            rightAvatarBg.material = rightHalfBody;
        }

        public float Progress
        {
            set
            {
                // Lower values are dropped. For example, after 0.5 a report of 0.4 leaves both the
                // bar and the label at 0.5.
                if (value < _progress)
                {
                    return;
                }

                _progress = value;

                this.slider.value = _progress;
                // The percentage is rounded up. For example, a slider value of 0.251 gives
                // CeilToInt(25.1) = 26, shown as "26%".
                progressLabel.text =( Mathf.CeilToInt(slider.value*100) )+ "%" ;
                
            }
            get
            {
                return _progress;
            }
        }
    }
}
