/*
 * Builds a panel that compares the player's power with the ideal power for their level, shows a
 * rank text from StrongerProxy's percent, and lists up to eleven progress rows, one per growth
 * feature that is open. Start sets the fixed labels and then calls Init, which does all the work.
 * Init totals stats over the maze formation, clones one row per slot from the template, fills only
 * rows whose feature is open and destroys the rest, then sorts the kept rows into the grid. Each
 * row's go-to button closes this view and opens the matching feature window, sometimes
 * preselecting the hero HeroUtil.GetLowestHero returns.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Stronger.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Stronger.View
{
	public class StrongerView : MonoBehaviour
	{
		/// <summary>
		/// RealClose passes this path to UIMgr.Close, so it must match the key the view was opened
		/// under.
		/// </summary>
		public static string PrefabPath = "ui/stronger/stronger_view";

		/// <summary>
		/// Root of the panel's visuals, handed to the close animation in CloseHandler.
		/// </summary>
		public GameObject core;

		public UILabel titleLabel;

		public UILabel myPowerLabel;

		public UILabel idealPowerLabel;

		public UILabel totalPowerLabel;

		public UILabel totalPowerValueLabel;

		public UILabel beyondLabel;

        public UISlider powerSlider;

		public UIGrid grid;

		public UIScrollView scrollView;

		/// <summary>
		/// Row prototype. Init hides it and clones it once per row slot.
		/// </summary>
		public GameObject template;

		/// <summary>
		/// The fixed title and total-power captions are set before Init fills the values that
		/// depend on player data.
		/// </summary>
		private void Start()
		{
			this.titleLabel.text = Language.GetLanguageById(14300001u, new object[0]);
			this.totalPowerLabel.text = Language.GetLanguageById(14300004u, new object[0]);
			this.Init();
		}

		private void Init()
		{
			// Current player power. It feeds the "my power" text, the total value and the ratio
			// against ideal power.
			long playerEffect = GameProxy.instance.PlayerInfo.PlayerEffect;
			this.myPowerLabel.text = Language.GetLanguageById(14300002u, new object[]
			{
				UIUtil.ParseResCount(playerEffect)
			});
			this.totalPowerValueLabel.text = UIUtil.ParseResCount(playerEffect);
			// The player's level, read as a base resource, selects the PlayerExpData row that
			// holds every target used below.
			uint baseRes = GameProxy.instance.GetBaseRes(EBaseResType.Level);
			PlayerExpData playerExpData = PlayerExpData.GetPlayerExpData(baseRes);
			this.idealPowerLabel.text = Language.GetLanguageById(14300003u, new object[]
			{
				baseRes,
				UIUtil.ParseResCount((long)playerExpData.idealPower)
			});
			// Power ratio for the slider and the percent lookup. For example, 30000 power against
			// an ideal of 60000 gives 0.5.
			float num = (float)playerEffect / (float)playerExpData.idealPower;
			this.powerSlider.value = num;
			// Stays empty when the percent falls outside 0 to 100, so the label then shows the
			// percent with no tier text.
			string text = string.Empty;
			// GetBeyondPrecent returns a percent, 0 to 100, so the tiers are percents too; 100 is
			// in the top tier.
			float beyondPrecent = StrongerProxy.instance.GetBeyondPrecent(num);
			if (beyondPrecent >= 0f && beyondPrecent < 20f)
			{
				text = Language.GetLanguageById(14300019u, new object[0]);
			}
			else if (beyondPrecent >= 20f && beyondPrecent < 40f)
			{
				text = Language.GetLanguageById(14300020u, new object[0]);
			}
			else if (beyondPrecent >= 40f && beyondPrecent < 60f)
			{
				text = Language.GetLanguageById(14300021u, new object[0]);
			}
			else if (beyondPrecent >= 60f && beyondPrecent < 80f)
			{
				text = Language.GetLanguageById(14300022u, new object[0]);
			}
			else if (beyondPrecent >= 80f && beyondPrecent <= 100f)
			{
				text = Language.GetLanguageById(14300023u, new object[0]);
			}
			// The percent is turned into text with "%" added. For example, 45 gives "45%" together
			// with the 40 to 60 tier text.
			this.beyondLabel.text = Language.GetLanguageById(14300018u, new object[]
			{
				beyondPrecent + "%",
				text
			});
			// The template is hidden before cloning, so every clone starts inactive. Only rows
			// that are kept get activated at the end, and a discarded row is never shown.
			this.template.SetActive(false);
			List<StrongerItemView> list = new List<StrongerItemView>();
			// Eleven clones, one per row slot. The index into list fixes which stat each row
			// shows, from 0 for star heroes to 10 for full suits.
			for (int i = 0; i < 11; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.template) as GameObject;
				StrongerItemView component = gameObject.GetComponent<StrongerItemView>();
				list.Add(component);
			}
			// Reused for each row in turn.
			StrongerItemView strongerItemView = null;
			// Counters summed over the formation heroes below. Each one feeds one row's progress
			// and text.
			uint starHeroCount = 0u;
			uint heroLevelSum = 0u;
			uint breakLevelSum = 0u;
			uint talentQualitySum = 0u;
			uint fateCount = 0u;
			uint mainHeroStarLevel = 0u;
			uint supportSlotCount = 0u;
			uint qualityEquipCount = 0u;
			uint equipStrengthenLevelSum = 0u;
			uint equipRefineLevelSum = 0u;
			uint fullSuitCount = 0u;
			// Heroes of the maze formation. The go-to actions capture this same list and pick the
			// lowest hero from it.
			List<HeroInfo> heroesList = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetFormation(ESortieHeroType.maze));
			for (int j = 0; j < heroesList.Count; j++)
			{
				HeroInfo heroInfo = heroesList[j];
				// heroRequirements[0] is the star threshold and [1] is the target count. With a
				// threshold of 3, heroes at 2, 3 and 5 stars give a count of 2.
				if ((int)heroInfo.StarLevel >= (int)playerExpData.heroRequirements[0])
				{
					starHeroCount += 1u;
				}
				heroLevelSum += heroInfo.level;
				breakLevelSum += heroInfo.StrengthenLevel;
				if (heroInfo.equip != null)
				{
					// Slot k adds its quality only when the hero's level is strictly above
					// equipLimitArr[k]. At limit 30, a level 30 hero's slot is skipped.
					for (int k = 0; k < heroInfo.equip.Count; k++)
					{
						uint slotLevelLimit = GameData.GetGameData().equipLimitArr[k];
						if (heroInfo.level > slotLevelLimit)
						{
							talentQualitySum += (uint)heroInfo.equip[k].data.quality;
						}
					}
				}
				if (heroInfo.EquipNewList != null)
				{
					for (int l = 0; l < heroInfo.EquipNewList.Count; l++)
					{
						EquipNewInfo equipNewInfo = heroInfo.EquipNewList[l];
						// equipsRequirements uses the same layout: [0] is the minimum quality and
						// [1] is the target count of such equips.
						if ((int)equipNewInfo.Data.quality >= (int)playerExpData.equipsRequirements[0])
						{
							qualityEquipCount += 1u;
						}
						equipStrengthenLevelSum += equipNewInfo.EquipStrengthenLevel;
						equipRefineLevelSum += equipNewInfo.EquipRefine;
					}
				}
				if (heroInfo.ActivateSuitIdDic != null)
				{
					// Each suit entry whose value is exactly 4 counts once. Values 2, 4 and 4 give
					// 2.
					IEnumerator<KeyValuePair<uint, uint>> enumerator = heroInfo.ActivateSuitIdDic.GetEnumerator();
					using (enumerator)
					{
						while (enumerator.MoveNext())
						{
							KeyValuePair<uint, uint> current = enumerator.Current;
							if (current.Value == 4u)
							{
								fullSuitCount += 1u;
							}
						}
					}
				}
			}
			// The support heroes go to the fate calculation together with the formation.
			List<HeroInfo> supportFormation = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetSupportFormation(ESortieHeroType.maze));
			Dictionary<uint, PropertyData> heroFatePercentPropertyDic;
			Dictionary<uint, PropertyData> heroFateAddPropertyDic;
			List<FateData> fateDataList;
			Dictionary<uint, List<FateData>> heroFateListDic;
			List<FateData> heroFateDataList;
			// Only the fate list (fateDataList) is used here. The other outputs are required by the
			// signature.
			HeroUtil.CalHeroFateDetail(heroesList, supportFormation, out heroFateAddPropertyDic, out heroFatePercentPropertyDic, out fateDataList, out heroFateListDic, out heroFateDataList);
			// The fate row counts the entries in the fate list that CalHeroFateDetail returns.
			fateCount = (uint)fateDataList.Count;
			// Support progress counts entries in the support formation, not the loaded hero infos.
			supportSlotCount = (uint)GameProxy.instance.GetSupportFormation(ESortieHeroType.maze).Count;
			uint mainHeroId = GameUtil.GetMainHeroId();
			// Only the main hero's star level feeds the star row.
			HeroInfo hero = HeroProxy.instance.GetHero(mainHeroId);
			mainHeroStarLevel = hero.StarLevel;
			// Shared by every row. Each open row overwrites it before use.
			float progress = float.NaN;
			// Holds only the rows whose feature is open. Clones left out of it are destroyed after
			// all rows are filled.
			List<StrongerItemView> items = new List<StrongerItemView>();
			// The Hero function gates three rows: 0, 7 and 10.
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Hero, false))
			{
				strongerItemView = list[0];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "25";
				// Two qualifying heroes out of a target of 5 give 0.4. That is below 0.5, so the
				// tips label is shown.
				progress = (float)starHeroCount / (float)playerExpData.heroRequirements[1];
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				 
                strongerItemView.content = Language.GetLanguageById(14300007u, new object[]
				{
					GameUtil.GetColorNameByQuality((EQuality)playerExpData.heroRequirements[0]),
					starHeroCount + "/" + playerExpData.heroRequirements[1]
				});

                // This view closes before the window opens. This row leads to the Explore window.
                strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Explore, 0u);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Train, false))
			{
				strongerItemView = list[1];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "11";
				// Levels 20, 25 and 30 sum to 75. Against a trainLevel of 150 that gives 0.5,
				// which is not below 0.5, so no tips are shown.
				progress = (float)heroLevelSum / (float)playerExpData.trainLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				 
                strongerItemView.content = Language.GetLanguageById(14300008u, new object[]
				{
					playerExpData.trainLevel,
					heroLevelSum + "/" + playerExpData.trainLevel
				});

                strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Train, 0u);
					// After the Train window opens, the hero view is fetched so its default
					// selection is the formation hero lowest in train level.
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.TrainLevel);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Break, false))
			{
				strongerItemView = list[2];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "15";
				progress = (float)breakLevelSum / (float)playerExpData.breakLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				 
                strongerItemView.content = Language.GetLanguageById(14300009u, new object[]
				{
					playerExpData.breakLevel,
					breakLevelSum + "/" + playerExpData.breakLevel
				});

				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Break, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.BreakLevel);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.TalentStrengthen, false))
			{
				strongerItemView = list[3];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "12";
				// The talent quality sum is measured against trainLevel, the same target the train
				// row uses.
				progress = (float)talentQualitySum / (float)playerExpData.trainLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				 
                strongerItemView.content = Language.GetLanguageById(14300010u, new object[]
				{
					playerExpData.trainLevel,
					talentQualitySum + "/" + playerExpData.trainLevel
				});

				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.TalentStrengthen, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.TalentLevel);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Support, false))
			{
				strongerItemView = list[4];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "18";
				// Filled support slots against supportNum. For example, 2 of 4 gives 0.5.
				progress = (float)supportSlotCount / (float)playerExpData.supportNum;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300011u, new object[]
				{
					supportSlotCount + "/" + playerExpData.supportNum
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Support, 0u);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Fate, false))
			{
				strongerItemView = list[5];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "25";
				progress = (float)fateCount / (float)playerExpData.fateNum;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300012u, new object[]
				{
					fateCount + "/" + playerExpData.fateNum
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Fate, 0u);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.CharacterUpStar, false))
			{
				strongerItemView = list[6];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "15";
				// Main hero stars against the level's starLevel. This row opens the Official_Rank
				// window.
				progress = (float)mainHeroStarLevel / (float)playerExpData.starLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300013u, new object[]
				{
					mainHeroStarLevel + "/" + playerExpData.starLevel
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Official_Rank, 0u);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Hero, false))
			{
				strongerItemView = list[7];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "5";
				// Equips at or above the required quality against the target count in
				// equipsRequirements[1].
				progress = (float)qualityEquipCount / (float)playerExpData.equipsRequirements[1];
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300014u, new object[]
				{
					GameUtil.GetColorNameByQuality((EQuality)playerExpData.equipsRequirements[0]),
					qualityEquipCount + "/" + playerExpData.equipsRequirements[1]
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Hero, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.EquipQulity);
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.EquipStrengthen, false))
			{
				strongerItemView = list[8];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "17";
				// Summed strengthen levels of every equip in the formation against the level's
				// target.
				progress = (float)equipStrengthenLevelSum / (float)playerExpData.equipStrengthenLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300015u, new object[]
				{
					playerExpData.equipStrengthenLevel,
					equipStrengthenLevelSum + "/" + playerExpData.equipStrengthenLevel
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.EquipStrengthen, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					// From home the hero window opens only once the player has walked to the smith,
					// so the default hero is set only when the window was found.
					if (heroView)
					{
						heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.EquipStrengthLevel);
					}
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine, false))
			{
				strongerItemView = list[9];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "14";
				// Summed refine levels against the level's target, in the same way as the
				// strengthen row.
				progress = (float)equipRefineLevelSum / (float)playerExpData.equipRefineLevel;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300016u, new object[]
				{
					playerExpData.equipRefineLevel,
					equipRefineLevelSum + "/" + playerExpData.equipRefineLevel
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.EquipRefine, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					HeroInfo defaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.EquipRefineLevel);
					// Like the strengthen row, this one sets the default hero only when the hero
					// window was found.
					if (heroView)
					{
						heroView.DefaulteSelectHero = defaulteSelectHero;
					}
				};
				items.Add(strongerItemView);
			}
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Hero, false))
			{
				strongerItemView = list[10];
				strongerItemView.iconAtlas = UIMgr.instance.GetAtlas("task_1");
				strongerItemView.iconSpriteName = "17";
				// Full suits counted above, against the level's equipSuitNum.
				progress = (float)fullSuitCount / (float)playerExpData.equipSuitNum;
				strongerItemView.progress = progress;
				strongerItemView.showTipsLabel = (progress < 0.5f);
				strongerItemView.content = Language.GetLanguageById(14300017u, new object[]
				{
					fullSuitCount + "/" + playerExpData.equipSuitNum
				});
				strongerItemView.gotoBtnClickAction = delegate
				{
                    this.RealClose();
					GameProxy.instance.OpenFunctionWindow(FunctionType.Hero, 0u);
					HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
					heroView.DefaulteSelectHero = HeroUtil.GetLowestHero(heroesList, HeroLowestType.EquipNoSixSuit);
				};
				items.Add(strongerItemView);
			}
			// Clones whose feature is closed are destroyed. Only rows in items survive.
			for (int i = 0; i < list.Count; i++)
			{
				if (!items.Contains(list[i]))
				{
					UnityEngine.Object.Destroy(list[i].gameObject);
				}
			}
			// The kept rows stay referenced through items. Only this slot list is dropped.
			list.Clear();
			list = null;
			// Sorting happens before parenting, so the rows join the grid in this order.
			items.Sort(new Comparison<StrongerItemView>(StrongerUtil.SortStrongerItems));
			for (int i = 0; i < items.Count; i++)
			{
				// With false, each row keeps its local position, rotation and scale under the grid
				// rather than its world placement.
				items[i].transform.SetParent(this.grid.transform, false);
				items[i].gameObject.SetActive(true);
			}
			// The grid lays out the new children first, then the scroll view is reset to its start
			// against the final content.
			this.grid.Reposition();
			this.scrollView.ResetPosition();
		}

		/// <summary>
		/// Hands core, this object and the method name RealClose to the close animation helper
		/// instead of closing at once.
		/// </summary>
		public void CloseHandler()
		{
			UIUtil.PlayCloseViewAni(this.core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		/// <summary>
		/// Closes immediately with no animation. Every go-to action calls this before opening
		/// another window.
		/// </summary>
		public void RealClose()
		{
			UIMgr.instance.Close(StrongerView.PrefabPath);
		}
	}
}
