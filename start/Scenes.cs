// The start's scenes: what each Unity scene of the game holds that nothing in src/ creates, built when the game loads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Start
{
	public static class Scenes
	{
		public const string StartupScene = "startup", HomeScene = "home_02";

		// The first type of each scene sits on the scene's root object, the others on children of it named after them.
		// The startup scene: the singletons that set their own instance and that nobody creates, under MainRoot,
		// which GameProxy keeps through scene loads.
		public static readonly Type[] Startup =
		{
			typeof(Zenlavio.Startup.Startup), typeof(Zenlavio.Platform.PlatformController), typeof(Zenlavio.Game.Model.GameProxy),
			typeof(Zenlavio.UI.UIMgr), typeof(GameBase.Language.Language), typeof(Zenlavio.Platform.Sdk.SdkBase),
			typeof(GameBase.Protocol.ProtocolConf), typeof(Zenlavio.Game.GameController), typeof(Zenlavio.Mgr.SoundMgr),
			typeof(Zenlavio.Mgr.EffMgr), typeof(Zenlavio.Chat.ChatMgr), typeof(Zenlavio.Setting.Model.SettingProxy),
			typeof(Zenlavio.NewHand.Model.NewHandProxy), typeof(Zenlavio.NewHand.Controller.NewHandController),
			typeof(Zenlavio.CreatePlayer.Controller.CreateController), typeof(Zenlavio.Battle.BattleResMgr),
			typeof(Zenlavio.Helper.CacheProxy), typeof(Zenlavio.PK.PKController),
			typeof(Zenlavio.Activity.Controller.ActivityController), typeof(Zenlavio.Activity.Model.ActivityProxy),
			typeof(Zenlavio.Arena.Controller.ArenaController), typeof(Zenlavio.Arena.Model.ArenaProxy),
			typeof(Zenlavio.Chat.Controller.ChatController), typeof(Zenlavio.Chat.Model.ChatProxy),
			typeof(Zenlavio.Crusade.Controller.CrusadeController), typeof(Zenlavio.Crusade.Model.CrusadeProxy),
			typeof(Zenlavio.Equip.Controller.EquipController), typeof(Zenlavio.Equip.Model.EquipProxy),
			typeof(Zenlavio.EquipNew.Controller.EquipNewController), typeof(Zenlavio.EquipNew.EquipNewProxy),
			typeof(Zenlavio.FirstRecharge.Controller.FirstRechargeController), typeof(Zenlavio.FirstRecharge.Model.FirstRechargeProxy),
			typeof(Zenlavio.Friend.Controller.FriendController), typeof(Zenlavio.Friend.Model.FriendProxy),
			typeof(Zenlavio.GetAward.Controller.GetAwardController), typeof(Zenlavio.GetAward.Model.GetAwardProxy),
			typeof(Zenlavio.GodWeapon.Controller.GodWeaponController), typeof(Zenlavio.GodWeapon.Model.GodWeaponProxy),
			typeof(Zenlavio.Guild.Controller.GuildController), typeof(Zenlavio.Guild.Model.GuildProxy),
			typeof(Zenlavio.Hero.Controller.HeroController), typeof(Zenlavio.Hero.Model.HeroProxy),
			typeof(Zenlavio.HeroAwake.Controller.HeroAwakeController), typeof(Zenlavio.HeroAwake.Model.HeroAwakeProxy),
			typeof(Zenlavio.Item.Controller.ItemController), typeof(Zenlavio.Item.Model.ItemProxy),
			typeof(Zenlavio.Lottery.Controller.LotteryController), typeof(Zenlavio.Lottery.Model.LotteryProxy),
			typeof(Zenlavio.Mail.Controller.MailController), typeof(Zenlavio.Mail.Model.MailProxy),
			typeof(Zenlavio.Map.Controller.ArrangeHeroController), typeof(Zenlavio.Map.Controller.ArrangeSupportHeroController),
			typeof(Zenlavio.Map.Controller.MapController), typeof(Zenlavio.Map.Model.MapProxy),
			typeof(Zenlavio.Notice.Controller.NoticeController), typeof(Zenlavio.Notice.Model.NoticeProxy),
			typeof(Zenlavio.Notification.Controller.NotificationController),
			typeof(Zenlavio.OfficialRank.Controller.OfficialRankController), typeof(Zenlavio.OfficialRank.Model.OfficialRankProxy),
			typeof(Zenlavio.Rank.Controller.RankController), typeof(Zenlavio.Rank.Model.RankProxy),
			typeof(Zenlavio.RechargeShop.Controller.RechargeShopController), typeof(Zenlavio.RechargeShop.Model.RechargeShopProxy),
			typeof(Zenlavio.Recycle.Controller.RecycleController), typeof(Zenlavio.Recycle.Model.RecycleProxy),
			typeof(Zenlavio.SearchDragonGetGold.Controller.SearchDragonGetGoldController), typeof(Zenlavio.SearchDragonGetGold.View.SearchDragonGetGoldProxy),
			typeof(Zenlavio.ServerTeamWar.Controller.ServerTeamWarController), typeof(Zenlavio.ServerTeamWar.Model.ServerTeamWarProxy),
			typeof(Zenlavio.ServerWar.Controller.ServerWarController), typeof(Zenlavio.ServerWar.Model.ServerWarProxy),
			typeof(Zenlavio.SevendaysAward.Controller.SevendaysAwardController), typeof(Zenlavio.SevendaysAward.Model.SevendaysAwardProxy),
			typeof(Zenlavio.Shop.Controller.ShopController), typeof(Zenlavio.Shop.Model.ShopProxy),
			typeof(Zenlavio.SignIn.Controller.SignInController), typeof(Zenlavio.SignIn.Model.SignInProxy),
			typeof(Zenlavio.Story.Controller.StoryController), typeof(Zenlavio.Story.Model.StoryProxy),
			typeof(Zenlavio.StrongActivity.Model.StrongActivityProxy), typeof(Zenlavio.Stronger.Model.StrongerProxy),
			typeof(Zenlavio.Task.Controller.TaskController), typeof(Zenlavio.Task.Model.TaskProxy),
			typeof(Zenlavio.TeamBattle.Controller.TeamBattleController), typeof(Zenlavio.UI.UIMgr).Assembly.GetType("Zenlavio.TeamBattle.Model.TeamBattleProxy", true), // internal
			typeof(Zenlavio.Treasure.Controller.TreasureController), typeof(Zenlavio.Treasure.Model.TreasureProxy),
			typeof(Zenlavio.WorldBoss.Controller.WorldBossController), typeof(Zenlavio.WorldBoss.Model.WorldBossProxy),
			typeof(Zenlavio.WorldBoss.Controller.WorldBossLeaderboardController), typeof(Zenlavio.WorldBoss.Model.WorldBossLeaderboardProxy),
			typeof(Zenlavio.WorldBoss.Controller.WorldBossFriendController), typeof(Zenlavio.WorldBoss.Model.WorldBossFriendProxy),
			typeof(Zenlavio.WorldBoss.Controller.ExploitRewardController), typeof(Zenlavio.WorldBoss.Model.ExploitRewardProxy),
		};

		// home_02: HomeProxy looks up the static batch root /home/1; the home camera follows its main player and is hidden with it.
		public static readonly Type[] Home =
		{
			typeof(Zenlavio.Home.Model.HomeProxy), typeof(Zenlavio.Home.Controller.HomeController), typeof(Zenlavio.Home.Controller.HomeCameraController),
		};

		// Each battle scene (config/map MapRes): BattleProxy looks up the static batch root /1.
		public static readonly Type[] Battle =
		{
			typeof(Zenlavio.Battle.Model.BattleProxy), typeof(Zenlavio.Battle.Controller.BattleController),
			typeof(Zenlavio.Battle.Controller.BattleCameraController), typeof(Zenlavio.Battle.Controller.BattleComboController),
		};

		internal static string baseConfigJson = "{}";
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

		// Build index = registration order: the startup scene is 0, which GameController.ReLoadGame loads again.
		public static void Register()
		{
			EngineLoop.RegisterScene(StartupScene, BuildStartup);
			EngineLoop.RegisterScene(HomeScene, BuildHome);
			foreach (string name in BattleSceneNames()) EngineLoop.RegisterScene(name, BuildBattle);
		}

		static List<string> BattleSceneNames()
		{
			if (Resources.Load<TextAsset>("config/map") == null) return new List<string>();
			return Zenlavio.Map.Model.MapData.GetMapDataDic().Values.Select(m => m.mapRes)
				.Where(n => !string.IsNullOrEmpty(n) && n != HomeScene).Distinct().ToList();
		}

		public static void BuildStartup()
		{
			Build("MainRoot", Startup, root =>
			{
				Zenlavio.UI.UIMgr ui = Of<Zenlavio.UI.UIMgr>(root);
				ui.name = "UIRoot";
				ui.gameObject.AddComponent<UIRoot>();
				GameObject camera = Child(ui.gameObject, "Camera");
				ui.root = ui.transform;
				ui.uiCamera = camera.AddComponent<Camera>();
				camera.tag = "MainCamera"; // MainUIView finds its buttons on screen through Camera.main
				camera.AddComponent<UICamera>();
				Zenlavio.Game.Model.GameProxy game = Of<Zenlavio.Game.Model.GameProxy>(root);
				game.mainRoot = root;
				game.baseConfigVO = JsonSerializer.Deserialize<Zenlavio.Startup.BaseConfigVO>(baseConfigJson, s_Json);
			});
		}

		public static void BuildHome()
		{
			Build("home", Home, root => Child(root, "1"));
		}

		public static void BuildBattle()
		{
			Child(null, "1");
			Build("BattleRoot", Battle, root =>
			{
				Zenlavio.Battle.Model.BattleProxy battle = Of<Zenlavio.Battle.Model.BattleProxy>(root);
				Fill(battle);
				// the black board that dims the battle for a great skill: a sprite whose colour is the dim
				Zenlavio.Battle.Controller.BattleCameraController camera = Of<Zenlavio.Battle.Controller.BattleCameraController>(root);
				camera.cameraBlackBoard = Child(camera.gameObject, "cameraBlackBoard");
				Child(camera.cameraBlackBoard, "sprite").AddComponent<UISprite>();
				// the camera's win clip, whose last frame sends OnFxEnd to the effect dispatcher beside the animator
				camera.animator = Child(camera.gameObject, "animator").AddComponent<Animator>();
				camera.animator.gameObject.AddComponent<Zenlavio.UI.Component.FxEventDispatcher>();
				camera.animator.gameObject.AddComponent<ClipEndEvent>().Set(camera.animator, "win", 1f, "OnFxEnd");
				// the pools' prefab: a flying word, a label with its effect's end event
				foreach (GameBase.ObjectPool.GameObjectPool pool in root.GetComponentsInChildren<GameBase.ObjectPool.GameObjectPool>(true))
				{
					pool.prefab = Child(pool.gameObject, "prefab");
					pool.prefab.SetActive(false);
					pool.prefab.AddComponent<UILabel>();
					pool.prefab.AddComponent<Zenlavio.UI.Component.FxEventDispatcher>();
				}
			});
		}

		// The objects stay inactive until their inspector fields are set, so Awake sees them set, as in a loaded scene.
		static GameObject Build(string rootName, Type[] types, Action<GameObject> wire)
		{
			GameObject root = Child(null, rootName);
			root.SetActive(false);
			List<Component> made = types.Select((t, i) => (i == 0 ? root : Child(root, t.Name)).AddComponent(t)).ToList();
			wire(root);
			foreach (Component c in made) Fill(c);
			root.SetActive(true);
			return root;
		}

		static T Of<T>(GameObject root) where T : Component { return root.GetComponentsInChildren<T>(true)[0]; }

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}

		// What the scene file holds for each serialized field left null: an object (with the component) for a
		// reference, and what the engine's serializer makes for strings, lists, arrays and serializable classes.
		static void Fill(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
					object v = null;
					if (ft == typeof(GameObject)) v = Child(c.gameObject, f.Name);
					else if (ft == typeof(Transform)) v = Child(c.gameObject, f.Name).transform;
					else if (typeof(Component).IsAssignableFrom(ft)) { if (!ft.IsAbstract && !Singleton(ft)) v = Child(c.gameObject, f.Name).AddComponent(ft); }
					else if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(UnityEngine.Object).IsAssignableFrom(ft)
						&& ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
					if (v != null) f.SetValue(c, v);
				}
		}

		// No field of these scenes holds one of the game's singletons (a game type with a static member of its own type).
		static bool Singleton(Type t)
		{
			const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			return t.Assembly == typeof(Zenlavio.UI.UIMgr).Assembly && (t.GetFields(all).Any(f => f.FieldType == t) || t.GetProperties(all).Any(p => p.PropertyType == t));
		}
	}

	// An effect of a prefab whose clip plays when it is shown, in real time, and whose last frame sends a message (OnFxEnd to
	// its FxEventDispatcher), as the clip's animation event does; set in the prefab's settings.
	public class EffectEnd : MonoBehaviour
	{
		public float length = 1f;
		public string message = "OnFxEnd";
		float m_Start;
		bool m_Sent;

		void OnEnable() { m_Start = Time.unscaledTime; m_Sent = false; }

		void Update()
		{
			if (m_Sent || Time.unscaledTime - m_Start < length) return;
			m_Sent = true;
			gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	// A clip's event at its end, as the scene's animation holds it: when the animator has played the state for the clip's
	// length, the message is sent to the animator's object, once each time the state is played.
	public class ClipEndEvent : MonoBehaviour
	{
		Animator m_Animator;
		string m_State, m_Message;
		float m_Length;
		bool m_Sent;

		public void Set(Animator animator, string state, float length, string message)
		{
			m_Animator = animator; m_State = state; m_Length = length; m_Message = message;
		}

		void Update()
		{
			AnimatorStateInfo info = m_Animator.GetCurrentAnimatorStateInfo(0);
			if (!m_Animator.enabled || !info.IsName(m_State)) { m_Sent = false; return; }
			if (m_Sent || info.normalizedTime < m_Length) return;
			m_Sent = true;
			gameObject.SendMessage(m_Message, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
