/*
 * Orders tasks for display and builds the localized description of a task from its config row. The
 * description picks a format key from the row and fills its arguments according to the target
 * type, looking up map, chapter, equipment, shop or quality names where the target refers to them.
 */
using GameBase.Language;
using Zenlavio.Equip.Model;
using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.Task.Model;
using Zenlavio.Util;
namespace Zenlavio.Task
{
	public static class TaskUtil
	{
		/// <summary>
		/// The num value computed first is only a last tiebreak. Order is taskType ascending, then
		/// unclaimed (isGet false) before claimed, then complete before incomplete, then higher
		/// config id first. A null task sorts before a non-null one.
		/// </summary>
		public static int CompareTask(TaskInfo a, TaskInfo b)
		{
			int num = 0;
			if (a == null && b == null)
			{
				return 0;
			}
			if (a != null && b == null)
			{
				return 1;
			}
			if (a == null && b != null)
			{
				return -1;
			}
			if (a.isComplete && !b.isComplete)
			{
				num = -1;
			}
			else
			{
				if (!a.isComplete && b.isComplete)
				{
					num = 1;
				}
				else
				{
					if (a.data.id < b.data.id)
					{
						num = 1;
					}
					else
					{
						if (a.data.id > b.data.id)
						{
							num = -1;
						}
					}
				}
			}
			if (a.data.taskType < b.data.taskType)
			{
				return -1;
			}
			if (b.data.taskType < a.data.taskType)
			{
				return 1;
			}
			if (a.isGet && !b.isGet)
			{
				return 1;
			}
			if (!a.isGet && b.isGet)
			{
				return -1;
			}
			return num;
		}
		/// <summary>
		/// Every branch formats data.taskDesWordsID except one, so the config text decides how many
		/// arguments are used and in what order.
		/// </summary>
		public static string GetTaskDescription(TaskData data)
		{
			switch (data.taskTarget)
			{
			// Shows the name of the chapter that contains the target map. A missing map returns a
			// plain, unlocalized diagnostic string.
			case ETaskTarget.ETaskTarget_FinishTargeAdvanceCopy:
			{
				MapInfo mapInfo = MapProxy.instance.GetMapInfo(data.targetVal1);
				if (mapInfo != null)
				{
					ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
					return Language.GetLanguageById(data.taskDesWordsID, new object[]
					{
						Language.GetLanguageById(chapterInfo.data.nameUIWordsID, new object[0])
					});
				}
				return "not found task,taskid=" + data.id + ",target=" + data.targetVal1;
			}
			// Passes the chapter name and the map name. When the map is missing, the id with an
			// error marker and targetVal2 are passed instead.
			case ETaskTarget.ETaskTarget_FinishNormalStage:
			{
				MapInfo mapInfo = MapProxy.instance.GetMapInfo(data.targetVal1);
				if (mapInfo != null)
				{
					ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
					return Language.GetLanguageById(data.taskDesWordsID, new object[]
					{
						Language.GetLanguageById(chapterInfo.data.nameUIWordsID, new object[0]),
						Language.GetLanguageById(mapInfo.data.nameWordsID, new object[0])
					});
				}
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					data.id + ":Is Error",
					data.targetVal2
				});
			}
			// This case reads the static map table directly rather than MapProxy, and passes the
			// map name with targetVal2.
			case ETaskTarget.ETaskTarget_FinishHardStage:
			{
				MapData mapData = MapData.GetMapData(data.targetVal1);
				if (mapData != null)
				{
					string languageById = Language.GetLanguageById(mapData.nameWordsID, new object[0]);
					return Language.GetLanguageById(data.taskDesWordsID, new object[]
					{
						languageById,
						data.targetVal2
					});
				}
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					data.id + ":Is Error",
					data.targetVal2
				});
			}
			// Both copy targets show only the name of the map given by targetVal1.
			case ETaskTarget.ETaskTarget_FinishAdvanceCopy:
			case ETaskTarget.ETaskTarget_FinishNormalCopy:
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					Language.GetLanguageById(MapData.GetMapData(data.targetVal1).nameWordsID, new object[0])
				});
			// The arguments are passed in reverse order: targetVal2 first, then targetVal1.
			case ETaskTarget.ETaskTarget_FinishAdvancedHeros:
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					data.targetVal2,
					data.targetVal1
				});
			// targetVal1 is read as a quality value and shown as its colour name.
			case ETaskTarget.ETargetType_RobCombineXTreasureY:
			{
				string colorNameByQuality = GameUtil.GetColorNameByQuality((EQuality)data.targetVal1);
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					colorNameByQuality,
					data.targetVal2
				});
			}
			// targetVal1 is read as a shop type and shown as that shop's name.
			case ETaskTarget.ETargetType_ShopBuyTimesX:
			{
				string shopName = UIUtil.GetShopName((EShopType)data.targetVal1);
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					shopName,
					data.targetVal2
				});
			}
			// targetVal1 is an equipment id, whose localized name is shown with the count in
			// targetVal2.
			case ETaskTarget.ETargetType_UseItemTimesX:
			{
				uint equipNameWordsId = EquipData.GetEquipData(data.targetVal1).equipNameWordsId;
				string languageById2 = Language.GetLanguageById(equipNameWordsId, new object[0]);
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					languageById2,
					data.targetVal2
				});
			}
			case ETaskTarget.ETargetType_CombineLevelXTimesY:
			{
				string colorNameByQuality = GameUtil.GetColorNameByQuality((EQuality)data.targetVal1);
				return Language.GetLanguageById(data.taskDesWordsID, new object[]
				{
					colorNameByQuality,
					data.targetVal2
				});
			}
			}
			// Any other target passes both raw values in column order.
			return Language.GetLanguageById(data.taskDesWordsID, new object[]
			{
				data.targetVal1,
				data.targetVal2
			});
		}
	}
}
