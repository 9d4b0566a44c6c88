/*
 * Plays a model's next animation and sound when it is clicked. Start reads the SoldierInstance on
 * the same object and builds a sound list from its hero data, or from its monster data when there
 * is no hero. ClickBehavior first hands the click to clickModelActionHandler and returns if one is
 * set; otherwise it calls clickModelAction when set and then goes on. When the soldier is idle, it
 * advances a shared index, wraps it to the hero or enemy animation list, and plays that animation
 * together with the sound at the same index.
 */
using System;
using UnityEngine;
using GameBase;
using Zenlavio.Game;

namespace Zenlavio.Hero.View
{
    /// <summary>
    /// 此脚本挂在英雄身上，实现点击后播放当前英雄的下一个声音和动作
    /// </summary>
    public class HeroPlayAniAndRotate : ModelBehavior
    {

        /// <summary>
        /// Animation names for heroes; the sound at the same index in _aniSound plays with each
        /// one.
        /// </summary>
        private string[] _aniTestArr = { "combo_skill", "skill1", "win"};           //播放动作动画测试数据
        private string[] _aniTestArrEnemy = { "skill1", "attack1"};           //播放动作动画测试数据

        private string[] _aniSound;
        private int _aniIndex = 0;

        /// <summary>
        /// Chooses which animation list ClickBehavior cycles through; false once monster data is
        /// used.
        /// </summary>
        private bool _isHeroData = true;

        private Battle.Soldier.SoldierInstance si;

        void Start()
        {
            si = GetComponent<Battle.Soldier.SoldierInstance>();

            if (si.heroInfo != null)
            {
                var heroData = si.heroInfo.data;
                _aniSound = new string[] { heroData.soundShow, heroData.soundEx, heroData.soundBattleReady, heroData.soundBattleWin };
                _isHeroData = true;
            }
            else if(si.monsterData !=null)
            {
                _isHeroData = false;

                _aniSound = new string[] { si.monsterData.soundEx, si.monsterData.soundEx, si.monsterData.soundEx };
            }
        }

public DelegatesDefine.VOID_VOID_delegate clickModelActionHandler;

        public Action<uint> clickModelAction;
        public override void ClickBehavior()
        {
 
            if (clickModelActionHandler != null)
            {
                clickModelActionHandler();
                return;
            }
            if (clickModelAction != null)
            {
                clickModelAction(si.heroInfo.data.id);
            }
       

            // Clicks over NGUI are ignored unless isUI is set.
            if (!isUI  && UICamera.isOverUI) return;

            if (si == null) return;

            if (si.IsIdle())
            {
                // The index goes up before it is used, so the first click plays index 1. For a
                // hero, 0 becomes 1 and plays "skill1"; from 2 it becomes 3, wraps to 0 and plays
                // "combo_skill".
                _aniIndex++;

                if (_isHeroData)
                {
                    if (_aniIndex >= _aniTestArr.Length)
                    {
                        _aniIndex = 0;
                    }

                    si.PlayAni(_aniTestArr[_aniIndex]);
                    Zenlavio.Mgr.SoundMgr.PlayEff(Zenlavio.UI.UIMgr.instance.gameObject, _aniSound[_aniIndex]);
                }
                else
                {
                    
                    if (_aniIndex >= _aniTestArrEnemy.Length)
                    {
                        _aniIndex = 0;
                    }

                    si.PlayAni(_aniTestArrEnemy[_aniIndex]);
 
                    Zenlavio.Mgr.SoundMgr.PlayEff(Zenlavio.UI.UIMgr.instance.gameObject, _aniSound[_aniIndex]);
                }
                
            }
        }
    }
}
