/*
 * Shows the character creation screen, where the player switches between two genders, sees that
 * gender's hero art and skill text, and gets a random name to submit. The two head views are
 * filled once in Initialize from createPlayerId entries 0 and 1. Each ClickChangeHandler call then
 * reruns RefreshRoleTexture and RefreshData, and both read _curSex. The create button passes the
 * current gender and the name label's text to CreateController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Helper;
using Zenlavio.CreatePlayer.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Hero;
using Zenlavio.UI.Component;
using Zenlavio.Platform.Sdk;

namespace Zenlavio.CreatePlayer.View {
    public class CreateView : MonoBehaviour {
        public static string PrefabPath = "ui/create_player/create_player_view";
        public UILabel skillName;
        public UILabel skillDes;
        public UILabel defPlayerName;
        public UIButton createBtn;
        public UITexture roleTexture;

        public RoleHeadView[] roleHeadViews;

        public GameObject effect_nvGO;
        public GameObject effect_nanGO;

        /// <summary>
        /// Set to male in Initialize; the CurSex setter changes only this field and refreshes
        /// nothing on screen.
        /// </summary>
        private EGender _curSex;

        /// <summary>
        /// Gets or sets the current sex.
        /// </summary>
        /// <value>The current sex.</value>
        public EGender CurSex {
            get { return _curSex; }
            set { _curSex = value; }
        }

        void Awake() {
        }

        void Start() {
            KeyboardMover.Do(gameObject);
            Initialize();

            SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId={0}|Type={1}", "EVENT_NAME_ROLE_CREATE",(int)Zenlavio.Platform.Sdk.SDKEventEnum.VIEW_CREATE_ROLE));
        }

        /// <summary>
        /// Both head views must receive ResData before RefreshRoleTexture sets isChecked, because
        /// RoleHeadView builds its icon only when ResData is assigned.
        /// </summary>
        private void Initialize() {
            _curSex = EGender.Male;
            createBtn.GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(10210005);

            GameData gameData = GameData.GetGameData();
            HeroInfo heroInfo = new HeroInfo(gameData.createPlayerId[0]);
            GameResData resData = new GameResData();
            resData.eGameResType = EGameResType.HERO;
            resData.subId = heroInfo.data.id;
            roleHeadViews[0].ResData = resData;

            heroInfo = new HeroInfo(gameData.createPlayerId[1]);
            resData = new GameResData();
            resData.eGameResType = EGameResType.HERO;
            resData.subId = heroInfo.data.id;
            roleHeadViews[1].ResData = resData;

            RefreshRoleTexture();
            RefreshData();
        }

        /// <summary>
        /// The selected head is highlighted and its button disabled, while the other head stays
        /// clickable.
        /// </summary>
        private void RefreshRoleTexture() {
            bool isMale = false;
            if (_curSex == EGender.Male) {
                isMale = true;
            }

            GameData gameData = GameData.GetGameData();
            HeroInfo heroInfo = null;
            roleHeadViews[0].isChecked = isMale;
            roleHeadViews[1].isChecked = !isMale;

            roleHeadViews[0].GetComponent<UIButton>().isEnabled = !isMale;
            roleHeadViews[1].GetComponent<UIButton>().isEnabled = isMale;

            effect_nvGO.SetActive(!isMale);
            effect_nanGO.SetActive(isMale);

            if (isMale) {
                heroInfo = new HeroInfo(gameData.createPlayerId[0]);
            } else {
                heroInfo = new HeroInfo(gameData.createPlayerId[1]);
            }

            roleTexture.material = HeroUtil.LoadHeroBodyMat(heroInfo.data.halfBody);
            roleTexture.MakePixelPerfect();

            // Any earlier TweenScale is destroyed before a new one is added, so each refresh
            // restarts a pop from 0.1 to full size over 0.2 seconds.
            TweenScale ts = roleTexture.GetComponent<TweenScale>();
            if (ts) {
                Destroy(ts);
            }
            ts = roleTexture.gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(0.1f, 0.1f, 0.1f);
            ts.to = Vector3.one;
            ts.style = UITweener.Style.Once;
            ts.duration = 0.2f;
            ts.PlayForward();
            // The coroutine waits the same 0.2 seconds the pop lasts before it replaces the pop.
            StopCoroutine("PlayTweenScale");
            StartCoroutine(PlayTweenScale(0.2F));
        }

        /// <summary>
        /// Replaces the pop with a ping-pong tween that scales the art between 1 and 0.9 over 3
        /// seconds and keeps going until the next refresh replaces it.
        /// </summary>
        private IEnumerator PlayTweenScale(float delay) {
            yield return new WaitForSeconds(delay);
            TweenScale ts = roleTexture.GetComponent<TweenScale>();
            if (ts) {
                Destroy(ts);
            }
            ts = roleTexture.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(0.9f, 0.9f, 0.9f);
            ts.style = UITweener.Style.PingPong;
            ts.duration = 3f;
            ts.PlayForward();
        }

        /// <summary>
        /// Skill name and description depend only on gender; a new random name for that gender
        /// follows.
        /// </summary>
        void RefreshData() {
            switch (_curSex) {
            case EGender.Male:
                skillName.text = GameBase.Language.Language.GetLanguageById(10210001);
                skillDes.text = GameBase.Language.Language.GetLanguageById(10210002);
                break;
            case EGender.Female:
                skillName.text = GameBase.Language.Language.GetLanguageById(10210003);
                skillDes.text = GameBase.Language.Language.GetLanguageById(10210004);
                break;
            }
            RandomName();
        }

        void RandomName() {
            defPlayerName.text = RandomNameData.GetRandomName(_curSex);
        }

        /// <summary>
        /// 点击“随机名称”事件函数
        /// </summary>
        public void ClickRandomNameHandler() {
            RandomName();
        }


        /// <summary>
        /// 点击“侧换性別”事件函数
        /// </summary>
        public void ClickChangeHandler() {
            // The gender flips before the refreshes, because both of them read _curSex.
            if (_curSex == EGender.Male) {
                _curSex = EGender.Female;
            } else {
                _curSex = EGender.Male;
            }
            RefreshRoleTexture();
            RefreshData();
            RandomName();
        }

        /// <summary>
        /// 点击“创建角色”事件函数
        /// </summary>
        public void ClickCreateHandler() {
            // The label's current text is sent as the name; the length rule is enforced in
            // C2SCreateChar, not here.
            CreateController.instance.C2SCreateChar(_curSex, defPlayerName.text);
        }
    }
}
