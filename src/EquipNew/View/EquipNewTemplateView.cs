/*
 * Shows one equipment slot on a hero's panel. Init resets the slot to its empty look for its
 * equipType: the slot background, the add marker, the tip and soltState. SetInfo then fills the
 * slot with an equipped item. It shows the item's icon and its name in quality colour, and a red
 * point when EquipNewUtil.IsHavePerfect is true. The icon view is created once under equipIconRoot
 * and is only rebound on later calls. soltState records which of these looks is current: Null,
 * HaveBag, Have or HaveBagPerfect.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;


namespace Zenlavio.EquipNew.View
{
    public class EquipNewTemplateView : MonoBehaviour
    {
        public UISprite bg;

        public UISprite add;

        public Transform equipIconRoot;
        private GameResBigView resBigView;

        public UILabel equipName;

        public UILabel tip;

        public EEquipNewType equipType;

        public EEquipSoltType soltState;

        public Zenlavio.EquipNew.Model.EquipNewInfo info;
        
        public EquipNewSuitEffect effectEquipFrame;

        void Awake()
        {
            soltState = EEquipSoltType.Null;
        }

        public void Init()
        {
            effectEquipFrame.Init();

            add.gameObject.SetActive(false);
            soltState = EEquipSoltType.Null;
            bg.gameObject.SetActive(true);
            equipIconRoot.gameObject.SetActive(false);

            // Backgrounds come from the equipslot atlas. Horse and Jewel slots use the shoushi_
            // sprites and the four gear parts use zhuangbei_. Any other type keeps the spriteName
            // it already had.
            bg.atlas = UIMgr.instance.GetAtlas("equipslot");

            if (equipType == EEquipNewType.Horse || equipType == EEquipNewType.Jewel)
            {
                bg.spriteName = "shoushi_0";
            }
            else if (equipType == EEquipNewType.Boot || equipType == EEquipNewType.Armor || equipType == EEquipNewType.Helmet || equipType == EEquipNewType.Weapon)
            {
                bg.spriteName = "zhuangbei_0";
            }
            
			tip.text = Language.GetLanguageById(10100580);
            tip.gameObject.SetActive(true);
            // equipType is used as a 1-based index into defaultEquipNewIdArr, so a type with value
            // 1 reads element 0.
            uint itemId = Zenlavio.Game.Model.GameData.GetGameData().defaultEquipNewIdArr[((uint)equipType - 1)];

            if (EquipNewUtil.IsHaveEquip(equipType))
            {
                add.gameObject.SetActive(true);
                tip.gameObject.SetActive(false);
                soltState = EEquipSoltType.HaveBag;
            }
            // Tip visibility is settled here, last, by whether the slot's default id is non-zero.
            // This overrides the hide in the branch above.
            tip.gameObject.SetActive(itemId != 0);
            equipName.text = string.Empty;
        }

        public void SetInfo(Zenlavio.EquipNew.Model.EquipNewInfo equipInfo)
        {
            if (equipInfo.Data.quality > EQuality.Blue)
            {
                effectEquipFrame.Show(equipInfo.Data.quality);
            }

            this.info = equipInfo;
            if (equipType == EEquipNewType.Boot || equipType == EEquipNewType.Armor || equipType == EEquipNewType.Helmet || equipType == EEquipNewType.Weapon)
            {
                bg.gameObject.SetActive(false);
            }
            else
            {
                // Horse and Jewel slots keep their background and switch to a sprite numbered by
                // quality. For example, a quality value of 3 gives shoushi_2.
                bg.spriteName = "shoushi_" + ((int)info.Data.quality - 1);
            }
            
            add.gameObject.SetActive(false);
            tip.gameObject.SetActive(false);
            equipIconRoot.gameObject.SetActive(true);

            // The icon is loaded before the red point is set, because resBigView may only be
            // created during this call.
            LoadGameResBigView();

            soltState = EEquipSoltType.Have;
            if (EquipNewUtil.IsHavePerfect(equipType, info))
            {
                resBigView.IsShowRedPoint = true;
                soltState = EEquipSoltType.HaveBagPerfect;
            }
            else
            {
                resBigView.IsShowRedPoint = false;
            }

            equipName.text = Language.GetLanguageById(equipInfo.Data.equipName);
            equipName.color = GameUtil.GetColorByQuality(equipInfo.Data.quality);
        }

        private void LoadGameResBigView()
        {
            // The icon view is created only once. ClearChildren empties the root first so the new
            // view is its only child, and the local transform is reset so it sits at the root's
            // origin at unit scale.
            if (resBigView == null)
            {
                Zenlavio.Util.TransformUtil.ClearChildren(equipIconRoot, true);
                resBigView = GameResUtil.GetGameResBigView();
                resBigView.transform.parent = equipIconRoot;
                resBigView.transform.localPosition = Vector3.zero;
                resBigView.transform.localRotation = Quaternion.identity;
                resBigView.transform.localScale = Vector3.one;
                resBigView.IsShowDetail = true;
                resBigView.equip = info;
                resBigView.equipNewRes.isSwitch = true;
                resBigView.Scale = 90;
                
                resBigView.equipNewRes.isSwitch = false;
            }
            // Each call builds fresh display data (one EQUIP item with this item's config id and
            // guid) and sets equip before GameResData.
            RecycleResData resData = new RecycleResData();
            resData.count = 1;
            resData.eGameResType = EGameResType.EQUIP;
            resData.subId = info.Data.newEquipID;
            resData.guid = info.Guid;
            resBigView.equip = info;
            resBigView.GameResData = resData;
        }
    }
}
