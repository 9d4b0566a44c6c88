/*
 * Runs the login screen in two stages: server selection and login, then loading progress. Start
 * fills the labels and sets the background. It also starts the logo coroutine and sounds, and
 * subscribes to language-refresh and version-update events, which OnDestroy removes. The
 * CurrentServerData setter is the one place that renders the server name and state with status
 * colours. It is fed from Start, the selection popup, a language refresh and
 * LoginServerController. ClickLoginGameHandler checks SDK login and the chosen server before
 * asking LoginServerController to choose it. ShowLoading and SetLoadingProgress then drive the
 * loading stage.
 */
using UnityEngine;
using System.Collections;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.UI;
using Zenlavio.Mgr;
using Zenlavio.Util;
using Zenlavio.Platform;
using Zenlavio.Platform.Sdk;
using Zenlavio.Game.Model;
using Zenlavio.Helper;

namespace Zenlavio.Startup
{
	/// <summary>
	/// 登陆界面
	/// 登陆界面有两个阶端，
	/// 一个是登陆select，登陆区域
	/// 另一个是加载界面区域
	/// </summary>
	public class LoginView : MonoBehaviour
	{
	    /// <summary>
	    /// UIMgr opens or looks up this view by this path; LoginServerController uses it to reset
	    /// the selection.
	    /// </summary>
	    public static string PrefabPath = "ui/startup/login_view"; 
		public const string TEXTURE_BG = "login_bg";
		
		/// <summary>  
		/// 登陆时服务器状态与颜色常数
		/// </summary>  
		// 渲染顶部UILable的颜色
		private static Color LATEST_SERVER_TOP_COLOR = new Color(133f/255, 241f/255, 124f/255);
		/// <summary>
		/// Latest and Normal share the same top, bottom and effect colours; only Hot and Maintain
		/// look different.
		/// </summary>
		private static Color HOT_SERVER_TOP_COLOR = new Color(254f/255, 163f/255, 77f/255);
		private static Color NORMAL_SERVER_TOP_COLOR = new Color(133f/255, 241f/255, 124f/255);
		private static Color MAINTAIN_SERVER_TOP_COLOR = new Color(121f/255, 121f/255, 136f/255);
		
		// 渲染底部UILable的颜色
		private static Color LATEST_SERVER_BOTTOM_COLOR = new Color(13f/255, 237f/255, 133f/255);
		private static Color HOT_SERVER_BOTTOM_COLOR = new Color(255f/255, 73f/255, 28f/255);
		private static Color NORMAL_SERVER_BOTTOM_COLOR = new Color(13f/255, 237f/255, 133f/255);
		private static Color MAINTAIN_SERVER_BOTTOM_COLOR = new Color(215f/255, 216f/255, 225f/255);
  
		//外边框或者阴影
		private Color32 LATEST_SERVER__EFFECT_COLOR = new Color32(23, 65, 79, 255); //新服
		/// <summary>
		/// Unlike the static gradient colours, the effect colours are instance fields; they colour
		/// the state label's outline.
		/// </summary>
		private Color32 HOT_SERVER_EFFECT_COLOR = new Color32(48, 2, 2, 255);// 火热
		private Color32 NORMAL_SERVER_EFFECT_COLOR = new Color32(23, 65, 79, 255);// 正常
		private Color32 MAINTAIN_SERVER_EFFECT_COLOR = new Color32(26, 26, 27, 255);// 维护
		
#region 组件成员
		public UITexture logoTexture;
		public GameObject loadingAniGo;
		public UITexture bgTexture;
		//登录选区部份
		public UILabel clickSelect; //文本 "请选择"
		//slectbtn的title  serversName归属于selectbtngo
		public UILabel serversName;
		public UISprite loginSprite;
		//登陆loading部份
		public GameObject loadingGo;
		public UIButton loginBtn;
		public GameObject switchAccountBtn;
		public GameObject moreGameBtn;
		public GameObject selectServerGO;
		public GameObject loginGo;
		
		public UILabel loadingDescLabel;//加载返回的提示文本
		
		public UILabel loadingProgressLabelA;//实时的加载进度文本
		public UISlider loadingSliderA;//实时的进度条Slider
		
		public UILabel loadingProgressLabelB;//文件加载进度文本
		public UISlider loadingSliderB;//文件进度条Slider
		
		public UILabel versionLabel;
		public UILabel intoGameLabel; //文本 "进入游戏"
		public UILabel serversState;
		public UILabel labelSelectServer; //文本 "选择服务器"
		public UILabel lableClickSelect; //文本 "点击选择"
		public UISprite spLogo;

		public RenderChanger renderChanger;
		//为了从其它层进入游戏的障眼法
		public UITexture mainBG;
		public GameObject effect;
		public GameObject caocaoPiFeng;
		public GameObject loginEffect;
		Texture2D logo1 = null;
		Texture2D logo2 = null;
		public GameObject logo_1;
		public GameObject logo_2;
		
#endregion
		/// <summary>
		/// Highest real-time progress shown for the current file, kept so bar A never moves
		/// backwards.
		/// </summary>
		private float _oldProgress = 0f;
		/// <summary>
		/// Number of the file last shown; any change restarts bar A and updates bar B.
		/// </summary>
		private float _oldCurrentNum = 0f;
		private ServerData _currentServerData;

		/// <summary>
		/// The login group and the loading group are always shown one at a time.
		/// </summary>
		public void ShowLoading(bool show)
		{
			loginGo.gameObject.SetActive(!show);
			loadingGo.gameObject.SetActive(show);
		}
		/// <summary>
		/// A totalNum of 0 returns before anything changes, which also keeps the later currentNum /
		/// totalNum from dividing by zero.
		/// </summary>
		public void SetLoadingProgress(float progress, int totalNum, int currentNum)
		{
			if(totalNum == 0)
				return;
			// Bar A only moves forward: a value of 0.6 arriving after 0.7 leaves the bar and label
			// at 70%.
			if (progress >= this._oldProgress)
			{
				this._oldProgress = progress;
				loadingSliderA.value = progress;
				loadingProgressLabelA.text = Language.GetLanguageById(10220104, (int)(progress*100));
			}
			if (this._oldCurrentNum != currentNum)
			{
				this._oldCurrentNum = currentNum;
				// Reset after each new file, so the next file's progress, which starts low again,
				// is accepted by the check above.
				this._oldProgress = 0; //防止tween回跳
				this.loadingDescLabel.text = Language.GetLanguageById(10220102, currentNum, totalNum);
				// progress is reused for bar B only, since bar A was already updated. For 0 of 200
				// the slider gets 0, but the label is raised to 0.015 and shows (int)1.5, which is
				// 1%. For 3 of 200 the value is exactly 0.015 and the label also shows 1%.
				progress = (float)currentNum / totalNum;
				//加载进度与滚动条需要特一下，当进度为0时，进_old度条和进度1%都会截断为0，不美观
				this.loadingSliderB.value = progress;
				if(progress < 0.015f)
					progress = 0.015f;
				loadingProgressLabelB.text = Language.GetLanguageById(10220105, (int)(progress*100));
			}
		}
		
		/// <summary>
		/// Waits two frames, then tries login_logo_03. If it loads, _02 is loaded too, and only
		/// when both have textures do they go to the effect objects with the logo sound. Otherwise
		/// login_logo.png goes into logoTexture. If that also fails, the effect is shown without a
		/// texture logo. If 03 loads but 02 fails, nothing visible changes.
		/// </summary>
		private IEnumerator LogoLoadCoroutine()
		{
			yield return null;
			yield return null;
			string dataPath = Application.streamingAssetsPath;
			string filePath = dataPath + "/" + Language.instance.GetI18nPath("login_logo_03.png");
			WWW www1 = new WWW(filePath);
			yield return www1;
			if (FileExists(www1, filePath))
			{
				filePath = dataPath + "/" + Language.instance.GetI18nPath("login_logo_02.png");
				WWW www2 = new WWW(filePath);
				yield return www2;
				if (string.IsNullOrEmpty(www1.error) && www1.texture != null&&string.IsNullOrEmpty(www2.error) && www2.texture != null)
				{
					logo_2.renderer.material.mainTexture = www2.texture;
					logo_1.renderer.material.mainTexture = www1.texture;
					
					loginEffect.SetActive (true);
					logoTexture.gameObject.SetActive(false);
					StartCoroutine("PlayShowLogoSound");
				}
				
			}
			else
			{
				filePath = dataPath + "/" + Language.instance.GetI18nPath("login_logo.png");
				WWW www = new WWW(filePath);
				
				yield return www;
				if (FileExists(www, filePath))
				{
					logoTexture.gameObject.SetActive(true);
					loginEffect.SetActive (false);
					logoTexture.mainTexture = www.texture;
				}
				else
				{
					logoTexture.gameObject.SetActive (false);
					loginEffect.SetActive (true);
					StartCoroutine("PlayShowLogoSound");
				}
			}
		}
		/// <summary>
		/// True only when the request reported no error and produced a texture; filePath is not
		/// read.
		/// </summary>
		private static bool FileExists(WWW www, string filePath)
		{
			return string.IsNullOrEmpty(www.error) && www.texture != null;
		}
		
		/// <summary>
		/// The first sound plays at 0.1 s and again at 0.4 s, and the second at 1.1 s, because the
		/// waits add up. The coroutine is started by name, so it can be stopped by name.
		/// </summary>
		IEnumerator PlayShowLogoSound()
		{
			yield return new WaitForSeconds(0.1f);
			SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().SoundUIlogo1);
			yield return new WaitForSeconds(0.3f);
			SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().SoundUIlogo1);
			yield return new WaitForSeconds(0.7f);
			SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().SoundUIlogo2);
			StopCoroutine("PlayShowLogoSound");
		}
		
		/// <summary>
		/// 预先编译字符串完成
		/// </summary>
		private void InitPreCompileLanguageCompleteHandler()
		{
			//初始化选择服务器文本 "点击选择"
			this.clickSelect.text = Language.GetLanguageById(10220002); 
			//初始化进入游戏文本 "进入游戏"
			this.intoGameLabel.text = Language.GetLanguageById(10040402);
			//初始化切换账号
			this.switchAccountBtn.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10220016);
			//初始化更多游戏
			this.moreGameBtn.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10220018);
			// Self-assignment reruns the setter so the server labels are rebuilt with the strings
			// of the newly compiled language.
			CurrentServerData = CurrentServerData;
		}
		
		void Start()
		{
			// Asks the name label's font to render the characters "AB" at size 500 into its
			// texture before any server name is set.
			serversName.trueTypeFont.RequestCharactersInTexture("AB",500);
			StartCoroutine("LogoLoadCoroutine");
			Language.instance.initPreCompileLanguageCompleteHandler += InitPreCompileLanguageCompleteHandler;
			// The more-games button is shown only when sdkSign equals 797.
			if(GameProxy.instance.baseConfigVO.sdkSign == 797)
			{
				//该渠道 更多游戏打开
				moreGameBtn.SetActive(true);
			}
			else
			{
				//其他渠道 更多游戏关闭
				moreGameBtn.SetActive(false);
			}
			loadingAniGo.SetActive(false);
			bgTexture.mainTexture = ResMgr.instance.Load<Texture>("texture_embed/"+TEXTURE_BG);
			//播放背景音
			SoundMgr.PlayBG(GameData.GetGameData().soundBgLogin, true);
			// The login animation sound plays 0.3 s after Start, through Invoke by method name.
			Invoke("PlaySound", 0.3f);
			this.clickSelect.text = Language.GetLanguageById(10220002); 
			this.intoGameLabel.text = Language.GetLanguageById(10040402);
			this.switchAccountBtn.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10220016);
			this.moreGameBtn.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10220018);
			// Starts with no server; the setter's null branch shows only the select prompt.
			CurrentServerData = null;
			// The version label is refreshed whenever GameProxy raises the update event, and once
			// right away.
			GameProxy.instance.updateGameVersionHandler += UpdateVersionDesc;
			UpdateVersionDesc();
			
			ShowLoginBtn();
			
			selectServerGO.SetActive(true);

			effect.gameObject.SetActive(true);
			caocaoPiFeng.gameObject.SetActive(true);
		}

		void PlaySound()
		{
			SoundMgr.PlayEff(UIMgr.instance.gameObject,
					GameData.GetGameData().soundUILoginAnim);
		}

		void OnDestroy()
		{
			if(Language.instance != null)
				Language.instance.initPreCompileLanguageCompleteHandler -= InitPreCompileLanguageCompleteHandler;
			GameProxy.instance.updateGameVersionHandler -= UpdateVersionDesc;
		}
		
		void UpdateVersionDesc()
		{
			// The second value is the string stored in PlayerPrefs, or "0" when none is stored.
			versionLabel.text = Language.GetLanguageById(10220017, GameProxy.instance.baseConfigVO.clientVerString, PlayerPrefs.GetString("ZENLAVIO_RES_VER_FAN","0"));
		}
		
		//点击选择服务器按钮响应
		public void ClickSelectServersHandler()
		{
			//创建服务器容器
			var selectServerView = UIMgr.instance.Open<SelectServerView>(SelectServerView.PrefabPath);
			// The popup passes the picked server to SelectedServerAction, so the choice goes
			// through the same setter.
			selectServerView.selectedServerAction += SelectedServerAction;
			PlatformController.instance.TalkingUmengDataEvent("Choose_Designated_Server");
		}
		
		private void SelectedServerAction(ServerData serverData)
		{
			//选择的服务器
			CurrentServerData = serverData;
		}

		/// <summary>
		/// The setter first blanks all four labels, so no text from an earlier server remains. null
		/// shows only the prompt; a server fills the name, state and status colours.
		/// </summary>
		public ServerData CurrentServerData
		{
			get {return _currentServerData;}
			set
			{
				_currentServerData = value;
				serversName.text = string.Empty;
				serversState.text = string.Empty;
				labelSelectServer.text = string.Empty;
				lableClickSelect.text = string.Empty;

				if(_currentServerData == null)
				{
					//流程1.2  没有选择服务器显示特别文本
					labelSelectServer.text = Language.GetLanguageById(10220001);
				}
				else
				{
					string server_name = _currentServerData.serverName;
					lableClickSelect.text = Language.GetLanguageById(10220019);
					serversName.text = server_name;
					// The state label is placed right after the name, at the name's x plus its
					// width, so a longer name pushes the state further right.
					serversState.transform.localPosition = new Vector3(serversName.transform.localPosition.x + serversName.localSize.x, 0, 0);
					//状态
					serversState.text = _currentServerData.StatusName;
					
					serversState.effectStyle = UILabel.Effect.Outline8;
					serversState.applyGradient = true;
					//设定区域显示背景颜色，依服务器状态而变化
					serversState.gradientBottom = GetServerBottomColor();
					serversState.gradientTop = GetServerTopColor();
					serversState.effectColor = GetServerEffectColor();
				}
			}
			
		}

		/// <summary>
		/// These three colour lookups read _currentServerData without a null check; the setter
		/// calls them only in its non-null branch. Unknown statuses fall back to the Normal
		/// colours.
		/// </summary>
		private Color GetServerEffectColor()
		{
			switch(_currentServerData.eServerStatus)
			{
			case EServerStatus.Hot:
				return HOT_SERVER_EFFECT_COLOR;
			case EServerStatus.Latest:
				return LATEST_SERVER__EFFECT_COLOR;
			case EServerStatus.Maintain:
				return MAINTAIN_SERVER_EFFECT_COLOR;
			case EServerStatus.Normal:
				return NORMAL_SERVER_EFFECT_COLOR;
			default:
				return NORMAL_SERVER_EFFECT_COLOR;
			}
		}
		private Color GetServerBottomColor()
		{
			switch(_currentServerData.eServerStatus)
			{
				case EServerStatus.Hot:
					return HOT_SERVER_BOTTOM_COLOR;
				case EServerStatus.Latest:
					return LATEST_SERVER_BOTTOM_COLOR;
				case EServerStatus.Maintain:
					return MAINTAIN_SERVER_BOTTOM_COLOR;
				case EServerStatus.Normal:
					return NORMAL_SERVER_BOTTOM_COLOR;
				default:
					return NORMAL_SERVER_BOTTOM_COLOR;
			}
		}

		private Color GetServerTopColor()
		{
			switch(_currentServerData.eServerStatus)
			{
				case EServerStatus.Hot:
					return HOT_SERVER_TOP_COLOR;
				case EServerStatus.Latest:
					return LATEST_SERVER_TOP_COLOR;
				case EServerStatus.Maintain:
					return MAINTAIN_SERVER_TOP_COLOR;
				case EServerStatus.Normal:
					return NORMAL_SERVER_TOP_COLOR;
				default:
					return NORMAL_SERVER_TOP_COLOR;
			}
		}
		
		//登录游戏按钮响应
		public void ClickLoginGameHandler()
		{
			// If the SDK login has not succeeded, this click only retries the SDK login.
			if(!SdkBase.instance.LoginSucced)
			{
				//登陆失败，重新登陆
				SdkBase.instance.Login();
				return;
			}
			//点击登入点击量统计
			PlatformController.instance.TalkingUmengDataEvent("Click_Enter_Game");
			// With no server chosen, or a server under maintenance, an error is shown and the list
			// is requested again instead of choosing.
			if(_currentServerData == null)
			{
				//也没有默认的fanserver和user，就不能登陆游戏了
				Alert.FlyWordErr(Language.GetLanguageById(10220014));
				LoginServerController.instance.ReqServerList();
				return;
			}
			if(_currentServerData.eServerStatus == EServerStatus.Maintain)
			{
				Alert.FlyWordErr(Language.GetLanguageById(10220015));
				LoginServerController.instance.ReqServerList();
				return;
			}
			//点击登陆游戏，发送连接游戏服务器
			if(LoginServerController.instance != null)
			{
				//显示加载视图
				loadingAniGo.SetActive(true);
				// Shows the loading animation and sends the choose request; the reply is handled
				// in LoginServerController.ChooseServerComplete.
				LoginServerController.instance.ChooseServer(_currentServerData);
			}
		
		}
		
		public void ShowLoginBtn()
		{
			loginBtn.gameObject.SetActive(true);
			switchAccountBtn.SetActive(true);
		}

		public void ClickSwitchAccount(){
			SdkBase.instance.SwitchAccount();
		}

		public void ClickMoreGame()
		{
			SdkBase.instance.MoreGame();
		}
		
		/// <summary>
		/// Removes any existing TweenScale so repeated calls don't stack tweens. The new one
		/// ping-pongs the sprite between scale 1 and 0.9, one second each way, after a 0.2 s delay.
		/// </summary>
		public void ShowLoginSpriteScale()
		{
			TweenScale tweenScale = loginSprite.GetComponent<TweenScale>();
			if(tweenScale)
				Destroy(tweenScale);
			tweenScale = loginSprite.gameObject.AddComponent<TweenScale>();
			tweenScale.style = UITweener.Style.PingPong;
			tweenScale.from = Vector3.one;
			tweenScale.to = new Vector3(0.9f, 0.9f, 0.9f);
			tweenScale.duration = 1;
			tweenScale.delay = 0.2f;
            tweenScale.PlayForward();
			
			selectServerGO.SetActive(true);
		}
	}
}
