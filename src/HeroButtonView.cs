/*
 * Shows one hero as a button: a resource icon that is built once and grayed when the hero is not
 * owned, plus labels with the player's counts of two items tied to that hero. SetInfo fills
 * everything from a HeroData and keeps it for the HeroData property. SetHeroSoulCount later
 * refreshes only the soul label, using the same text format, without touching the icon.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.UI.Component;

public class HeroButtonView : MonoBehaviour
{
    private HeroData _heroData;

    public HeroData HeroData
    {
        get { return _heroData; }
    }

    public UILabel m_lbHeroSoulCount;
    public UILabel m_lbHeroOrdersCount;

    private GameResBigView resView;
    public Transform iconRoot;

    public void SetInfo(HeroData heroData, bool isAlreadyHave)
    {
        _heroData = heroData;

        GameResData data = new GameResData();
        data.eGameResType = EGameResType.HERO;
        data.subId = heroData.id;
        data.count = 1;

        // The icon view is created once under iconRoot and reused on later SetInfo calls; after
        // that, only its data and gray state change.
        if (resView == null)
        {
            resView = GameResUtil.GetBaseResBigView(iconRoot);
            resView.Scale = 120;
            resView.isShowName = true;
        }
        resView.GameResData = data;

        if (isAlreadyHave == false)
        {
            resView.SetGray();
        }
        else
        {
            resView.SetNormal();
        }

        // The orders label is shown only for owned heroes. Heroes listed in createPlayerId hide
        // both labels below and return before any item lookup, so their label text is left as it
        // was.
        m_lbHeroOrdersCount.gameObject.SetActive(isAlreadyHave);
        m_lbHeroSoulCount.gameObject.SetActive(true);

        GameData gameData = GameData.GetGameData();
        for (int i = 0, n = gameData.createPlayerId.Length; i < n; i++)
        {
            if (heroData.id == gameData.createPlayerId[i])
            {
                m_lbHeroSoulCount.gameObject.SetActive(false);
                m_lbHeroOrdersCount.gameObject.SetActive(false);
                return;
            }
        }

        ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(heroData.heroSoulID);
        // A missing ItemInfo counts as zero, so an item the player never held still formats as 0.
        uint heroSoulCount = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
        ItemData itemData = ItemData.GetItemData(heroData.heroSoulID);
        m_lbHeroSoulCount.text = GameBase.Language.Language.GetLanguageById(139000503, heroSoulCount, itemData.pointComItemVal);
        itemInfo = ItemProxy.instance.GetItemInfo(heroData.heroOrters);
        uint heroOrdersCount = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
        m_lbHeroOrdersCount.text = GameBase.Language.Language.GetLanguageById(139000504, heroOrdersCount);
    }

    public void SetHeroSoulCount(uint heroSoulID)
    {
        ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(heroSoulID);
        uint heroSoulCount = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
        ItemData itemData = ItemData.GetItemData(heroSoulID);
        m_lbHeroSoulCount.text = GameBase.Language.Language.GetLanguageById(139000503, heroSoulCount, itemData.pointComItemVal);
    }
}
