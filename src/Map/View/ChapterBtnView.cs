/*
 * Drives one button on the map, which shows either a chapter (Normal, Hard or Epic) or an activity
 * or god-challenge entry, depending on which SetTempletValue overload last filled it. The chapter
 * overload copies lock and clear flags from ChapterInfo for the chosen sub type and shows the
 * unlock level, star total and chest reminder. It then greys the button through
 * RefreshDisplayState and may scroll the list to centre on it. Start subscribes to MapProxy's
 * chapter-reward event and OnDestroy unsubscribes, so the chest reminder refreshes after a claim.
 * RefreshDisplayStateCoroutine plays the unlock wipe and then writes new lock and clear flags back
 * into ChapterInfo.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Map.Model;
using Zenlavio.Mgr;
using Zenlavio.Util;
using System.Collections;
using UnityEngine;

namespace Zenlavio.Map.View
{
  public class ChapterBtnView : MonoBehaviour
  {
    [SerializeField]
    public ChapterInfo m_ChapterInfo = (ChapterInfo) null;
    [SerializeField]
    public ActivityInfo m_ActivityInfo = (ActivityInfo) null;
    public EMapSubType m_MapSubType;
    /// <summary>
    /// Set by the chapter overload of SetTempletValue when this chapter is the one to centre on;
    /// SetCenter does nothing unless it is true.
    /// </summary>
    public bool m_bSetFocus = false;
    /// <summary>
    /// Starts locked; each SetTempletValue overload overwrites it, and RefreshDisplayState can
    /// force it back to true.
    /// </summary>
    private bool m_bIsLocked = true;
    private bool m_bIsCentered = false;
    private bool m_bIsCleared = false;
    public UITexture m_teChapterBg = (UITexture) null;
    public UISprite m_teChapterBgFrame = (UISprite) null;
    public UISprite m_spChapterNameBG = (UISprite) null;
    public UISprite m_spLock = (UISprite) null;
    public UISprite m_spClear = (UISprite) null;
    public UILabel m_lbChapterNo = (UILabel) null;
    public UILabel m_lbChapterName = (UILabel) null;
    public UILabel m_lbUnlockCondition = (UILabel) null;
    public UICenterOnChild m_CenterOnChild = (UICenterOnChild) null;
    public Transform m_tranChapterModelRoot = (Transform) null;
    public Transform m_tranLockModelRoot = (Transform) null;
    public UIWidget m_wiStarCount = (UIWidget) null;
    public UILabel m_lbStarCount = (UILabel) null;
    public UISprite m_spriteHasChestToReceiveReminder = (UISprite) null;
    public GameObject m_goGodChallengeEffNode = (GameObject) null;
    public GameObject m_goActivityEffNode = (GameObject) null;
    public UIWidget m_containerChapterInfo = (UIWidget) null;
    public UIWidget m_containerActivityInfo = (UIWidget) null;
    public UILabel m_labelActivityName1 = (UILabel) null;
    public UILabel m_labelActivityCondition = (UILabel) null;
    public UISprite m_labelActivityNameBG1 = (UISprite) null;
    public UISprite m_labelActivityNameBG2 = (UISprite) null;
    public UITexture m_texHero = (UITexture) null;
    public GameObject labelNode = (GameObject) null;
    public TweenScale m_tsChallengeScale;
    /// <summary>
    /// Together these detect rendering: curtTime is stamped in OnWillRenderObject and compared in
    /// Update with the value seen one Update earlier.
    /// </summary>
    private float lastTime;
    private float curtTime;

    public bool BSetFocus
    {
      get
      {
        return this.m_bSetFocus;
      }
      set
      {
        this.m_bSetFocus = value;
      }
    }

    public bool BIsCentered
    {
      get
      {
        return this.m_bIsCentered;
      }
      set
      {
        this.m_bIsCentered = value;
      }
    }

    public bool BIsLocked
    {
      get
      {
        return this.m_bIsLocked;
      }
      set
      {
        this.m_bIsLocked = value;
      }
    }

    public bool BIsCleared
    {
      get
      {
        return this.m_bIsCleared;
      }
    }

    private void Start()
    {
      // The clear stamp gets its localized caption once, before Register hooks the reward event.
      if ((Object) this.m_spClear != (Object) null)
        UIUtil.SetText(this.m_spClear.transform, Language.GetLanguageById(10170216U));
      this.Register();
    }

    private void OnWillRenderObject()
    {
      this.curtTime = Time.time;
    }

    private void OnDestroy()
    {
      this.Unregister();
    }

    private void Register()
    {
      MapProxy.instance.Event_GetChapterRewardSuccessHandler += new MapProxy.GetChapterRewardSuccessHandler(this.GetChapterRewardSuccessHandler);
    }

    private void Unregister()
    {
      MapProxy.instance.Event_GetChapterRewardSuccessHandler -= new MapProxy.GetChapterRewardSuccessHandler(this.GetChapterRewardSuccessHandler);
    }

    private void Update()
    {
      // Update runs before rendering, so a changed curtTime means some camera drew this object
      // since the previous Update; labelNode is shown then, and hidden one frame after rendering
      // stops.
      if ((double) this.curtTime != (double) this.lastTime)
      {
        if ((Object) this.labelNode != (Object) null)
          this.labelNode.SetActive(true);
      }
      else if ((Object) this.labelNode != (Object) null)
        this.labelNode.SetActive(false);
      this.lastTime = this.curtTime;
    }

    public void SetTempletValue(ChapterInfo ci, EMapSubType type, uint uiCenterChapterID)
    {
      // Clearing the activity reference puts the button in chapter mode; other methods test
      // m_ChapterInfo for null to tell the modes apart.
      this.m_ActivityInfo = (ActivityInfo) null;
      this.m_ChapterInfo = ci;
      this.m_MapSubType = type;
      this.m_bIsCentered = false;
      this.transform.localScale = new Vector3(1f, 1f, 1f);
      if ((int) this.m_ChapterInfo.data.chapterID == (int) uiCenterChapterID)
        this.m_bSetFocus = true;
      else
        this.m_bSetFocus = false;
      this.m_teChapterBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + this.m_ChapterInfo.data.chapterIcon);
      // The "Old" clear flags are read, so a chapter cleared just now shows no stamp until
      // RefreshUnlockedMark copies the new values over; sub types other than these three leave the
      // previous lock and clear values unchanged.
      switch (type)
      {
        case EMapSubType.Normal:
          this.m_bIsLocked = this.m_ChapterInfo.m_bNormalLock;
          this.m_bIsCleared = this.m_ChapterInfo.m_bNormalClearOld;
          break;
        case EMapSubType.Hard:
          this.m_bIsLocked = this.m_ChapterInfo.m_bHardLock;
          this.m_bIsCleared = this.m_ChapterInfo.m_bHardClearOld;
          break;
        case EMapSubType.Epic:
          this.m_bIsLocked = this.m_ChapterInfo.m_bEpicLock;
          this.m_bIsCleared = this.m_ChapterInfo.m_bEpicClearOld;
          break;
      }
      this.m_spLock.gameObject.SetActive(this.m_bIsLocked);
      this.m_tranLockModelRoot.gameObject.SetActive(this.m_bIsLocked);
      this.m_spClear.gameObject.SetActive(this.m_bIsCleared);
      uint uiRes = GameProxy.instance.GetBaseRes(EBaseResType.Level);
      uint unlockLvByType = this.m_ChapterInfo.GetUnlockLvByType(type);
      // This depends only on player level, not on m_bIsLocked; for example, level 18 against an
      // unlock level of 20 shows the label with 20, and level 20 or above hides it.
      if (uiRes < unlockLvByType)
      {
        this.m_lbUnlockCondition.gameObject.SetActive(true);
        this.m_lbUnlockCondition.text = Language.GetLanguageById(10170004U, (object) unlockLvByType);
      }
      else
        this.m_lbUnlockCondition.gameObject.SetActive(false);
      this.m_lbChapterName.text = Language.GetLanguageById(this.m_ChapterInfo.data.nameUIWordsID);
      this.m_lbChapterNo.text = Language.GetLanguageById(10170101U, (object) this.m_ChapterInfo.data.chapterID);
      this.m_lbChapterNo.gameObject.SetActive(true);
      // Star progress is only shown for chapters this sub type has unlocked.
      if (this.m_bIsLocked)
        this.m_wiStarCount.gameObject.SetActive(false);
      else
      {
        this.m_lbStarCount.text = this.GetStarCountText(ci, type);
        this.m_wiStarCount.gameObject.SetActive(true);
      }
      if ((Object) this.m_goActivityEffNode != (Object) null)
        this.m_goActivityEffNode.SetActive(false);
      if ((Object) this.m_goGodChallengeEffNode != (Object) null)
        this.m_goGodChallengeEffNode.SetActive(false);
      this.m_containerChapterInfo.gameObject.SetActive(true);
      this.m_containerActivityInfo.gameObject.SetActive(false);
      // RefreshDisplayState runs after the lock sprites are set, so any lock it adds changes only
      // the tint, not the lock sprite or star widget.
      this.RefreshDisplayState();
      this.ResetHasChestToReceiveReminder();
      this.SetCenter();
    }

    /// <summary>
    /// Activity mode. Both effect nodes and m_tsChallengeScale are used without null checks here,
    /// so they must be assigned on the prefab.
    /// </summary>
    public void SetTempletValue(ActivityInfo ai, int buttonIndex, float delayTimer)
    {
      this.m_ActivityInfo = ai;
      this.m_ChapterInfo = (ChapterInfo) null;
      if (!ai.IsChallengeInfo)
      {
        this.m_MapSubType = EMapSubType.Activity;
        this.m_goActivityEffNode.SetActive(true);
        this.m_goGodChallengeEffNode.SetActive(false);
      }
      else
      {
        this.m_MapSubType = EMapSubType.GodChallenge;
        this.m_goActivityEffNode.SetActive(false);
        this.m_goGodChallengeEffNode.SetActive(true);
      }
      this.m_bIsLocked = false;
      // Hero artwork comes from the activity data; the activity name labels and backgrounds below
      // are always shown, because m_bIsLocked was just set to false.
      this.m_texHero.material = HeroUtil.LoadHeroBodyMat(ai.data.fesIcon);
      this.m_lbUnlockCondition.gameObject.SetActive(this.m_bIsLocked);
      this.m_labelActivityCondition.gameObject.SetActive(false);
      this.m_lbChapterName.text = Language.GetLanguageById(this.m_ActivityInfo.data.notesUIWordsID);
      this.m_lbChapterNo.gameObject.SetActive(false);
      this.m_labelActivityName1.text = Language.GetLanguageById(this.m_ActivityInfo.data.notesUIWordsID);
      this.m_labelActivityName1.gameObject.SetActive(!this.m_bIsLocked);
      this.m_labelActivityNameBG1.gameObject.SetActive(!this.m_bIsLocked);
      this.m_labelActivityNameBG2.gameObject.SetActive(!this.m_bIsLocked);
      this.m_containerChapterInfo.gameObject.SetActive(false);
      this.m_containerActivityInfo.gameObject.SetActive(true);
      this.RefreshDisplayState();
      this.ResetHasChestToReceiveReminder();
      // Staggers the scale-in across buttons: index 2 with a delayTimer of 0.1 starts after 0.2
      // seconds.
      this.m_tsChallengeScale.delay = (float) buttonIndex * delayTimer;
      this.m_tsChallengeScale.ResetToBeginning();
      this.m_tsChallengeScale.PlayForward();
    }

    private void SetCenter()
    {
      // Chapters 1 to 3 are never auto-centred, and neither are activity buttons, since
      // m_ChapterInfo is null for them.
      if (!this.m_bSetFocus || this.m_ChapterInfo == null || this.m_ChapterInfo.data.chapterID <= 3U)
        return;
      this.m_CenterOnChild.enabled = true;
      this.m_CenterOnChild.onCenter += new UICenterOnChild.OnCenterCallback(this.SetCenterComplete);
      this.m_CenterOnChild.CenterOn(this.transform);
    }

    /// <summary>
    /// The handler removes itself first. If another child ended up centred, SetCenter re-subscribes
    /// and tries again; centring stops only once this object is the one centred.
    /// </summary>
    private void SetCenterComplete(GameObject centeredObject)
    {
      this.m_CenterOnChild.onCenter -= new UICenterOnChild.OnCenterCallback(this.SetCenterComplete);
      if ((Object) centeredObject == (Object) this.gameObject)
        this.m_CenterOnChild.enabled = false;
      else
        this.SetCenter();
    }

    /// <summary>
    /// Each map counts for a maximum of 3 stars; four maps with 3, 2, 0 and 1 stars give "6" of
    /// "12".
    /// </summary>
    public string GetStarCountText(ChapterInfo chapterInfo, EMapSubType mapSubType)
    {
      uint num1 = 0;
      uint num2 = 0;
      System.Collections.Generic.List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(chapterInfo.data.chapterID, mapSubType);
      int count = mapInfoList.Count;
      for (int index = 0; index < count; ++index)
      {
        num1 += mapInfoList[index].m_uiStar;
        num2 += 3U;
      }
      return Language.GetLanguageById(10171004U, (object) num1, (object) num2);
    }

    private void RefreshDisplayState()
    {
      // While MapProxy is unlocking a chapter, that chapter and every higher ID are treated as
      // locked; with UnlockingChapterID 5, chapters 5 and 6 go grey and 4 stays normal.
      if (!this.m_bIsLocked && MapProxy.instance.UnlockingChapterID > 0U && this.m_ChapterInfo != null && MapProxy.instance.UnlockingChapterID <= this.m_ChapterInfo.data.chapterID)
        this.m_bIsLocked = true;
      Color color = !this.m_bIsLocked ? UIUtil.NormalColor : UIUtil.GrayColor;
      if ((Object) this.m_teChapterBg != (Object) null)
        this.m_teChapterBg.color = color;
      this.m_spChapterNameBG.color = color;
    }

    /// <summary>
    /// Copies the current clear flags of all three sub types into the "Old" ones that
    /// SetTempletValue reads, then plays the clear stamp from scale 3 with its TweenScale.
    /// </summary>
    public void RefreshUnlockedMark()
    {
      this.m_ChapterInfo.m_bHardClearOld = this.m_ChapterInfo.m_bHardClear;
      this.m_ChapterInfo.m_bNormalClearOld = this.m_ChapterInfo.m_bNormalClear;
      this.m_ChapterInfo.m_bEpicClearOld = this.m_ChapterInfo.m_bEpicClear;
      this.m_spClear.transform.localScale = new Vector3(3f, 3f, 3f);
      this.m_spClear.gameObject.SetActive(true);
      TweenScale component = this.m_spClear.GetComponent<TweenScale>();
      component.ResetToBeginning();
      component.PlayForward();
    }

    /// <summary>
    /// Normal (and any other sub type) always reports true; Hard and Epic report true only when
    /// Normal is cleared and that difficulty is not yet cleared.
    /// </summary>
    public bool WillBeUnlocked()
    {
      switch (this.m_MapSubType)
      {
        case EMapSubType.Normal:
          return true;
        case EMapSubType.Hard:
          return this.m_ChapterInfo.m_bNormalClear && !this.m_ChapterInfo.m_bHardClear;
        case EMapSubType.Epic:
          return this.m_ChapterInfo.m_bNormalClear && !this.m_ChapterInfo.m_bEpicClear;
        default:
          return true;
      }
    }

    /// <summary>
    /// Clones the background as a vertically flipped, filled mask one depth above it, then drains
    /// it by 0.055 every 0.03 seconds, moving the effect up by 0.055 of the mask height each step.
    /// That takes about 19 steps, roughly 0.57 seconds after the first 0.2-second pause.
    /// </summary>
    public IEnumerator RefreshDisplayStateCoroutine(Transform unlockEffectTrans)
    {
      SoundMgr.PlayEff(this.gameObject, "/effect/ui_zhangjiejihuo");
      Color normalColor = UIUtil.NormalColor;
      this.m_teChapterBg.color = normalColor;
      this.m_spChapterNameBG.color = normalColor;
      UITexture teMask = Object.Instantiate((Object) this.m_teChapterBg) as UITexture;
      teMask.transform.SetParent(this.m_teChapterBg.transform.parent, false);
      teMask.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180f, -180f));
      teMask.transform.localPosition = this.m_teChapterBg.transform.localPosition;
      teMask.color = new Color(0.0f, 1f, 1f);
      teMask.type = UIBasicSprite.Type.Filled;
      teMask.flip = UIBasicSprite.Flip.Vertically;
      teMask.fillDirection = UIBasicSprite.FillDirection.Vertical;
      teMask.fillAmount = 1f;
      teMask.depth = this.m_teChapterBg.depth + 1;
      yield return (object) new WaitForSeconds(0.2f);
      WaitForSeconds wait = new WaitForSeconds(0.03f);
      float delta = 0.055f;
      Vector3 effectMoveVct = new Vector3(0.0f, delta * (float) teMask.height, 0.0f);
      while ((double) teMask.fillAmount > 0.0)
      {
        teMask.fillAmount -= delta;
        unlockEffectTrans.localPosition += effectMoveVct;
        yield return (object) wait;
      }
      // The unlock result is written to both the button and ChapterInfo: Normal becomes unlocked
      // and uncleared, while Hard and Epic stay locked unless Normal is cleared.
      switch (this.m_MapSubType)
      {
        case EMapSubType.Normal:
          this.m_bIsLocked = this.m_ChapterInfo.m_bNormalLock = false;
          this.m_bIsCleared = this.m_ChapterInfo.m_bNormalClear = false;
          break;
        case EMapSubType.Hard:
          this.m_bIsLocked = this.m_ChapterInfo.m_bHardLock = !this.m_ChapterInfo.m_bNormalClear;
          this.m_bIsCleared = this.m_ChapterInfo.m_bHardClear = false;
          break;
        case EMapSubType.Epic:
          this.m_bIsLocked = this.m_ChapterInfo.m_bEpicLock = !this.m_ChapterInfo.m_bNormalClear;
          this.m_bIsCleared = this.m_ChapterInfo.m_bEpicClear = false;
          break;
      }
    }

    /// <summary>
    /// Activity and god-challenge buttons never show the reminder, and m_ChapterInfo is not touched
    /// for them.
    /// </summary>
    private void ResetHasChestToReceiveReminder()
    {
      bool active = false;
      if (this.m_MapSubType == EMapSubType.Normal || this.m_MapSubType == EMapSubType.Hard || this.m_MapSubType == EMapSubType.Epic)
        active = this.m_ChapterInfo.HasRewardChest(this.m_MapSubType);
      this.m_spriteHasChestToReceiveReminder.gameObject.SetActive(active);
    }

    /// <summary>
    /// The chapter ID and chest index are ignored; every button re-checks its own chapter on each
    /// successful claim.
    /// </summary>
    private void GetChapterRewardSuccessHandler(uint chapterID, uint chestIndex)
    {
      this.ResetHasChestToReceiveReminder();
    }
  }
}
