/*
 * Shows another player's profile: header fields (portrait, level, name, id, VIP digits, combat
 * power) and a row of 3D hero models, one per formation slot. CreateFormationHeros has two
 * overloads for two server message types. Each converts every hero into a HeroInfo through the
 * matching SetOtherHeroInfo overload, spawns a SoldierInstance for it under the container with the
 * same index, and keeps the resulting list in formation. Clicking a model calls ClickModel, which
 * looks up the hero in that list and opens FriendHeroInfoView with it and the whole formation.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Soldier;
using GameBase.Language;
using Zenlavio.Helper;
using Zenlavio.Hero.View;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Map.View;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;

namespace Zenlavio.Friend.View
{
    public class FriendDetailInfoView : MonoBehaviour
    {
        public const string TEXTURE_BG = "main_bg_2";
        public const string m_strPrefabPath = "ui/friend/friend_detail_info_view";
        public GameObject core;                          //自身物体
        public UISprite m_photoSprite;                  //头像
        public UILabel m_lvLabel;                       //等级
        public UILabel m_nameLabel;                     //名字
        public UISprite m_vipSprite;                   //VIP标记
        public UISprite vipLevelUnit;                   // VIP等级个位数
        public UISprite vipLevelDecade;                 // VIP等级百位数
        public UILabel m_powerEffect;                   //战斗力
        /// <summary>
        /// Indexed in step with the message's hero list, so it needs at least as many containers as
        /// heroes shown.
        /// </summary>
        public List<GameObject> m_modelContainerList;           //模型容器列表
        public UILabel m_comboTitle;                      //组合技能的标题key
        public UILabel m_comboSkill;                  // 羁绊技能
        public UILabel m_activatedFateTitle;            //缘分文本
        public UILabel m_activatedFate;                  //缘分key
        public UILabel m_noCombo;                       //没有组合技能的字样
        public UILabel m_idLabel;                       //角色ID
        public UITexture bg;                           //背景图片
        public UISprite nameBg;                     // 名字背景
        /// <summary>
        /// Filled at the end of CreateFormationHeros and read by ClickModel; null until a formation
        /// has been created.
        /// </summary>
        private List<HeroInfo> formation;       //阵型信息列表
        private List<ClientHeroInfo> supporFormation;
        void Start()
        {
            // Loads the background by joining the texture folder with TEXTURE_BG.
            bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
        }

        void OnDestroy()
        {
        }
        /// <summary>
        /// 添加其他人英雄
        /// </summary>
        /// <param name="clientHero"></param>
        /// <param name="hi"></param>
        private void SetOtherHeroInfo(ClientHeroInfo clientHero, out HeroInfo hi)
        {
            // Null equipment entries and entries with a template id of 0 or less are dropped, so
            // EquipNewList keeps only real equipment, in message order.
            List<EquipNewInfo> equipNewList = new List<EquipNewInfo>();
            hi = new HeroInfo(clientHero.templateId);
            for (int i = 0; i < clientHero.equipNewList.Count; i++)
            {
                Protocol.HeroEquipNew info = clientHero.equipNewList[i];
                if (info == null)
                {
                    continue;
                }
                if (info.templateId <= 0)
                {
                    continue;
                }
                EquipNewInfo einfo = new EquipNewInfo(info.templateId, info.strengLevel, info.refineLevel);
                equipNewList.Add(einfo);
            }
            // guid is set to the template id, which is the value ClickModel compares against when
            // a model is clicked.
            hi.guid = clientHero.templateId;
            hi.EquipNewList = equipNewList;
            // Message numbers are narrowed to the HeroInfo field types: ushort for level and
            // strengthen level, byte for star level.
            hi.level = (ushort)clientHero.level;
            hi.StarLevel = (byte)clientHero.evolutionLevel;
            hi.StrengthenLevel = (ushort)clientHero.forceLevel;
        }

        /// <summary>
        /// Same conversion as the overload above, for the other hero message type, reading its
        /// equipNew list instead of equipNewList.
        /// </summary>
        private void SetOtherHeroInfo(ClientBattleHero clientHero, out HeroInfo hi)
        {
            List<EquipNewInfo> equipNewList = new List<EquipNewInfo>();
            hi = new HeroInfo(clientHero.templateId);
            for (int i = 0; i < clientHero.equipNew.Count; i++)
            {
                Protocol.HeroEquipNew info = clientHero.equipNew[i];
                if (info == null)
                {
                    continue;
                }
                if (info.templateId <= 0)
                {
                    continue;
                }
                EquipNewInfo einfo = new EquipNewInfo(info.templateId, info.strengLevel, info.refineLevel);
                equipNewList.Add(einfo);
            }
            hi.guid = clientHero.templateId;
            hi.EquipNewList = equipNewList;
            hi.level = (ushort)clientHero.level;
            hi.StarLevel = (byte)clientHero.evolutionLevel;
            hi.StrengthenLevel = (ushort)clientHero.forceLevel;
        }

        /// <summary>
        /// 创建阵型的英雄
        /// </summary>
        /// <param name="msg"></param>
        public void CreateFormationHeros(ClientServerWarPlayer msg)
        {
            m_comboTitle.text = Language.GetLanguageById(10170018);
            m_activatedFateTitle.text = Language.GetLanguageById(13380009);

            m_noCombo.text = Language.GetLanguageById(10170208);
            m_idLabel.text = Language.GetLanguageById(134000047, msg.battle_player.charId.ToString());
            UIUtil.SetHeroPhoto(m_photoSprite, msg.battle_player.photo);
            m_lvLabel.text = msg.battle_player.charLevel.ToString();
            m_nameLabel.text = msg.battle_player.charName.ToString();
            // The name background is sized to the wider of the id and name labels plus 20. For
            // example, an id label 150 wide and a name label 120 wide give 170.
            nameBg.width = m_idLabel.width <= m_nameLabel.width ? m_nameLabel.width + 20 : m_idLabel.width + 20;
            // The VIP badge appears only when the VIP level is above 0 and GameProxy allows VIP
            // display; the digit sprites are set either way.
            m_vipSprite.gameObject.SetActive(msg.battle_player.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite(msg.battle_player.vipLevel, vipLevelDecade, vipLevelUnit);
            List<HeroInfo> infos = new List<HeroInfo>();
            m_powerEffect.text = Language.GetLanguageById(134000043, msg.battle_player.effect);
            //创建阵型的英雄
            for (int i = 0, cnt = msg.battle_player.hero.Count; i < cnt; ++i)
            {
                // SetOtherHeroInfo assigns info through its out parameter, so the value built by
                // this constructor is replaced on the next line.
                HeroInfo info = new HeroInfo(msg.battle_player.hero[i]);
                SetOtherHeroInfo(msg.battle_player.hero[i], out info);
                infos.Add(info);
                SoldierInstance instance = SoldierInstance.CreateSoldierInstance(info, "show");
                // The level text combines the hero's level with the maximum hero level that
                // PlayerExpData gives for the player's character level, along with the job icon.
                instance.SoldierHeadView.SetSoldierLevel(Language.GetLanguageById(10100528, info.level, PlayerExpData.GetPlayerExpData(msg.battle_player.charLevel).heroLvMax), info.data.jobIcon);
                instance.SoldierHeadView.ShowLevelLabel(true);

                string name = info.data.NameWithColor;
                // For the main hero, the model shows the player's name and the header name label
                // takes that hero's star color. Other heroes get a prefix chosen from their
                // strengthen level.
                if (info.data.id == GameUtil.GetMainHeroId())
                {
                    name = msg.battle_player.charName.ToString();
                    m_nameLabel.color = Color.clear;
                    m_nameLabel.color = GameUtil.GetColorByHeroStar(info.StarLevel);
                }
                else
                {
                    name = UIUtil.GetHeroPrefixByStrengthenLevel(info.StrengthenLevel) + name;
                }

                // A positive strengthen level is appended as " +N": level 3 turns "Name" into
                // "Name +3", while 0 adds nothing. The final name is then wrapped in the
                // star-level color.
                name += info.StrengthenLevel <= 0 ? string.Empty : " +" + info.StrengthenLevel.ToString();
                instance.SoldierHeadView.SoldierName = UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(info.StarLevel), name);
                instance.SoldierHeadView.ShowNameLabel(true);
                instance.SoldierHeadView.ShowStarView(true);
                TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));
                // SetParent with worldPositionStays false keeps the model's local transform
                // relative to the slot container.
                instance.transform.SetParent(m_modelContainerList[i].transform, false);
                var p = gameObject.GetComponent<UIPanel>();
                instance.ShowWeaponEff = true;
                ParticleSystemScaler.SetParticleSystemScale(instance.gameObject, 10);
                HeroPlayAniAndRotate model = instance.gameObject.AddComponent<HeroPlayAniAndRotate>();
                model.isDrag = true;
                model.isUI = true;
                instance.ShowCapsuleCollider(true);
                instance.ShowFootShadow(true);
                TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));
                // The model is given a sorting order one above this view's UIPanel. The view's
                // GameObject must carry a UIPanel, because p is used without a null check.
                instance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(p.sortingOrder + 1);
                // 点击模型
                model.clickModelAction += ClickModel;
            }
            // Saved for ClickModel; a later call replaces the list.
            formation = infos;
        }
        /// <summary>
        /// 创建阵型的英雄
        /// </summary>
        /// <param name="msg"></param>
        public void CreateFormationHeros(LOBBY2CLIENTGetTargetUserInfoRet msg)
        {
            m_comboTitle.text = Language.GetLanguageById(10170018);
            m_activatedFateTitle.text = Language.GetLanguageById(13380009);

            m_noCombo.text = Language.GetLanguageById(10170208);
            // Same layout as the other overload, except the name arrives as UTF-8 bytes and is
            // decoded here and again for the main hero.
            m_idLabel.text = Language.GetLanguageById(134000047, msg.dstcharid.ToString());
            UIUtil.SetHeroPhoto(m_photoSprite, msg.photo);
            m_lvLabel.text = msg.charLevel.ToString();
            m_nameLabel.text = Encoding.UTF8.GetString(msg.charName);
            nameBg.width = m_idLabel.width <= m_nameLabel.width ? m_nameLabel.width + 20 : m_idLabel.width + 20;
            m_vipSprite.gameObject.SetActive(msg.vipLevel > 0 && GameProxy.instance.ShowVip());
            SetVIPLevelSprite(msg.vipLevel, vipLevelDecade, vipLevelUnit);
            List<HeroInfo> infos = new List<HeroInfo>();
            m_powerEffect.text = Language.GetLanguageById(134000043, msg.effect);
            //创建阵型的英雄
            for (int i = 0, cnt = msg.formationHero.Count; i < cnt; ++i)
            {
                HeroInfo info = new HeroInfo(msg.formationHero[i]);
                SetOtherHeroInfo(msg.formationHero[i], out info);
                infos.Add(info);
                SoldierInstance instance = SoldierInstance.CreateSoldierInstance(info, "show");
                instance.SoldierHeadView.SetSoldierLevel(Language.GetLanguageById(10100528, info.level, PlayerExpData.GetPlayerExpData(msg.charLevel).heroLvMax),info.data.jobIcon);
                instance.SoldierHeadView.ShowLevelLabel(true);
                instance.ShowWeaponEff = true;
                ParticleSystemScaler.SetParticleSystemScale(instance.gameObject, 10);
                string name = info.data.NameWithColor;
                if (info.data.id == GameUtil.GetMainHeroId())
                {
                    name = Encoding.UTF8.GetString(msg.charName);
                    m_nameLabel.color = Color.clear;
                    m_nameLabel.color = GameUtil.GetColorByHeroStar(info.StarLevel);
                }
                else
                {
                    name = UIUtil.GetHeroPrefixByStrengthenLevel(info.StrengthenLevel) + name;
                }
                

                name += info.StrengthenLevel <= 0 ? string.Empty : " +" + info.StrengthenLevel.ToString();
                instance.SoldierHeadView.SoldierName = UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(info.StarLevel), name);
                instance.SoldierHeadView.ShowNameLabel(true);
                instance.SoldierHeadView.ShowStarView(true);
                TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));
                instance.transform.SetParent(m_modelContainerList[i].transform, false);
                var p = gameObject.GetComponent<UIPanel>();
                ParticleSystemScaler.SetParticleSystemScale(instance.gameObject, 0.3f);
                HeroPlayAniAndRotate model = instance.gameObject.AddComponent<HeroPlayAniAndRotate>();
                model.isDrag = true;
                model.isUI = true;
                instance.ShowCapsuleCollider(true);
                instance.ShowFootShadow(true);
                TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));
                instance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(p.sortingOrder + 1);
                // 点击模型
                model.clickModelAction += ClickModel;
            }
            formation = infos;
        }
        private void ClickModel(uint id)
        {
            // The hero info view opens before the search, so when no hero's guid matches id the
            // view stays open without SetInfo being called.
            var view = UIMgr.instance.Open<FriendHeroInfoView>(FriendHeroInfoView.PrefabPath);
            HeroInfo target = null; ;
            for (int i = 0; i < formation.Count; ++i)
            {
                // Linear search by guid; the first match wins.
                if (formation[i].guid == id)
                {
                    target = formation[i];
                    break;
                }
            }
            if (target != null)
            {
                view.SetInfo(target,formation);
            }
        }
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            // Levels below 10 use only the decade sprite, for the single digit, and hide the unit
            // sprite; the decade sprite's active state is left as it was.
            if (level < 10)
            {
                unitSprite.gameObject.SetActive(false);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                // Two-digit levels show a fixed 1 in the decade sprite and level % 10 in the unit
                // sprite; level 12 shows the 1 and 2 icons.
                decadeSprite.gameObject.SetActive(true);
                unitSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon((uint)1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
        }
        /// <summary>
        /// FriendDetailInfoView真正关闭
        /// </summary>
        public void RealClose()
        {
            // Closes through UIMgr using the same prefab path that opens the view.
            UIMgr.instance.Close(m_strPrefabPath);
        }

        /// <summary>
        /// 关闭FriendDetailInfoView
        /// </summary>
        public void ClickClick()
        {
            // Plays the close animation and passes "RealClose" by name as the step to run
            // afterwards, so that string has to keep matching the method name.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }
    }
}
