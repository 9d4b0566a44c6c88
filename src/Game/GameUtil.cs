/*
 * Static helpers shared across the game: a bounded screen capture saved as a PNG, lazily cached
 * character, wing and boss shaders, main-hero id lookup from the two created-player ids, and
 * mappings from level, quality, star count and resource descriptors to colours, markup codes,
 * localized names and icon sprites. Lookups read static tables through ItemData, HeroData,
 * EquipNewData and GameData, localized text by id, or live player state through
 * GameProxy.instance. Quality is the hub: the resource and level helpers produce an EQuality, and
 * the colour and name helpers turn it into display values.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Hero.Model;
using Zenlavio.EquipNew.Model;
using GameBase.Language;
using GameBase.ResMgr;

namespace Zenlavio.Game
{    
    public class GameUtil : MonoBehaviour
    {
        /// <summary>
        /// Cache fields for the three shader properties below; each stays null until its property
        /// is first read.
        /// </summary>
        private static Shader _characterShader = null;
        private static Shader _characterWingShader = null;
        private static Shader _bossShader = null;

        /// <summary>
        /// 截图
        /// </summary>
        public static string SaveScreen(int x, int y, int width, int height, string fileName)
        {
            // Each guard returns null before any texture is created, so null means nothing was
            // saved. The rectangle must lie fully inside the screen: for example, x=100 with
            // width=200 needs Screen.width of at least 300.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (x < 0)
            {
                return null;
            }
            if (y < 0)
            {
                return null;
            }
            if (width <= 0)
            {
                return null;
            }
            if (height <= 0)
            {
                return null;
            }
            if (x + width > Screen.width)
            {
                return null;
            }
            if (y + height > Screen.height)
            {
                return null;
            }


            // RGB24 with no mipmaps, so the saved PNG has no alpha channel.
            Texture2D ScreenShot = new Texture2D(width, height, TextureFormat.RGB24, false);

            // read texture data from screen
            ScreenShot.ReadPixels(new Rect(x, y, width, height), 0, 0);
            // The PNG bytes are taken before Compress runs, so the file holds the pixels as read,
            // not the compressed texture.
            byte[] bytes = ScreenShot.EncodeToPNG();

            ScreenShot.Compress(false);

            // create a file and write to it
            string fullFileName = Application.persistentDataPath + "/" + fileName + ".png";
            // The .png extension is added here, so fileName should be passed without one;
            // WriteAllBytes overwrites an existing file of the same name.
            System.IO.File.WriteAllBytes(fullFileName, bytes);
            
            // Returns the full path under Application.persistentDataPath that was written.
            return fullFileName;
        }

        /// <summary>
        /// 角色的Shader
        /// </summary>
        public static Shader CharacterShader
        {
            get 
            {
                // Unity's == null is also true for a destroyed shader, so the property reloads
                // through ResMgr in that case as well as on first use; the wing and boss
                // properties follow the same pattern with their own fields.
                if (_characterShader == null)
                {
                    _characterShader = GameBase.ResMgr.ResMgr.instance.Load<Shader>("shaders/character");
                }
                return GameUtil._characterShader;
            }            
        }

        /// <summary>
        /// 翅膀的Shader
        /// </summary>
        public static Shader CharacterWingShader
        {
            get 
            {
                if (_characterWingShader == null)
                {
                    _characterWingShader = GameBase.ResMgr.ResMgr.instance.Load<Shader>("shaders/character_wing");
                }
                return GameUtil._characterWingShader;
            }
        }

        /// <summary>
        /// Boss的Shader
        /// </summary>
        public static Shader BossShader
        {
            get 
            {
                if (_bossShader == null)
                {
                    _bossShader = GameBase.ResMgr.ResMgr.instance.Load<Shader>("shaders/character_boss");
                }
                return GameUtil._bossShader;
            }
        }

        public static void ResetShader(GameObject targetGameObject)
        {
        }

        public static bool IsMainHeroId(uint heroId)
        {
            // GetMainHeroId returns index 0 for a male player and index 1 for a female one. This
            // check is therefore true for either created main hero, whatever the player's current
            // gender.
            return heroId == GameData.GetGameData().createPlayerId[0] || heroId == GameData.GetGameData().createPlayerId[1];
        }

        public static uint GetMainHeroId()
        {
            uint result = 0;
            // Gender is stored as a numeric base resource and cast to EGender; Null, All or any
            // unmatched value leaves the result at 0.
            EGender playerGender = (EGender)GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender);
            switch(playerGender)
            {
                case EGender.Male:
                    result = GameData.GetGameData().createPlayerId[0];
                    break;
                case EGender.Female:
                    result = GameData.GetGameData().createPlayerId[1];
                    break;
                case EGender.Null:
                    break;
                case EGender.All:
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same mapping as the parameterless overload, but for a given gender instead of the
        /// player's own.
        /// </summary>
        public static uint GetMainHeroId(EGender gender)
        {
            uint result = 0;
            EGender playerGender = gender;
            switch(playerGender)
            {
                case EGender.Male:
                    result = GameData.GetGameData().createPlayerId[0];
                    break;
                case EGender.Female:
                    result = GameData.GetGameData().createPlayerId[1];
                    break;
                case EGender.Null:
                    break;
                case EGender.All:
                    break;
                default:
                    break;
            }
            return  result;
        }

        /// <summary>
        /// 根据 装备 翅膀 等级 确定 品质颜色
        /// </summary>
        /// <param name="level"></param>
        /// <param name="quality"></param>
        public static void GetQualityByLevel(ushort level, out EQuality quality , out ushort overFlowLevel )
        {
            // Thresholds are checked from the highest down, so each level lands in the first band
            // it reaches. overFlowLevel is the distance past that band's start: level 9 gives
            // Purple with 2, level 11 gives Orange with 0, and levels 0 and 1 give White with 0.
            if (level >= 11)
            {
                quality = EQuality.Orange;
                overFlowLevel = (ushort)(level - 11);
            }
            else if (level >= 7)
            {
                quality = EQuality.Purple;
                overFlowLevel = (ushort)(level - 7);
            }
            else if (level >= 4)
            {
                quality = EQuality.Blue;
                overFlowLevel = (ushort)(level - 4);
            }
            else if (level >= 2)
            {
                quality = EQuality.Green;
                overFlowLevel = (ushort)(level - 2);
            }
            else
            {
                quality = EQuality.White;
                overFlowLevel = 0;
            }
        }


        /// <summary>
        /// 根据 品质 确定 颜色
        /// </summary>
        public static Color GetColorByQuality(EQuality quality)
        {
            // Unlisted values, such as EQuality.Null, fall through to Color.white.
            switch (quality)
            {
                case EQuality.White:
                    return new Color32(255, 255, 255, 255);
                case EQuality.Green:
                    return new Color32(0, 222, 76, 255);
                case EQuality.Blue:
                     return new Color32(0, 233, 253, 255);
                case EQuality.Purple:
                    return new Color32(255, 0, 255, 255);
                case EQuality.Orange:
                    return new Color32(255, 228, 0, 255);
                case EQuality.Golden:
                    return new Color32(244, 0, 10, 255);
                case EQuality.DarkGold:
                    return new Color32(226, 206, 139, 255);
                default:
                    break;
            }
            return Color.white;
        }


        public static string GetColorBBCodeByQuality(EQuality quality)
        {
            // The hex codes match the RGB values in GetColorByQuality, wrapped in square brackets
            // as an NGUI colour tag; for example, Green's 0,222,76 is 00DE4C. Unlisted values give
            // white.
            switch (quality)
            {
                case EQuality.White:
                    return "[ffffff]";
                case EQuality.Green:
                    return "[00DE4C]";
                case EQuality.Blue:
                    return "[00E9FD]";
                case EQuality.Purple:
                    return "[FF00FF]";
                case EQuality.Orange:
                    return "[FFE400]";
                case EQuality.Golden:
                    return "[F40010]";
                case EQuality.DarkGold:
                    return "[e2ce8b]";
                default:
                    break;
            }
            return "[FFFFFF]";
        }



        /// <summary>
        /// 根据 星级 确定 颜色
        /// </summary>
        public static Color GetColorByHeroStar(ushort starNum)
        {
            // Stars 1 to 7 reuse the quality palette in order from White to DarkGold, so star 3
            // shows the Blue colour; 0 and anything above 7 give white.
            switch ((int)starNum)
            {
                case 1:
                    return new Color32(255, 255, 255, 255);
                case 2:
                    return new Color32(0, 222, 76, 255);
                case 3:
                    return new Color32(0, 233, 253, 255);
                case 4:
                    return new Color32(255, 0, 255, 255);
                case 5:
                    return new Color32(255, 228, 0, 255);
                case 6:
                    return new Color32(244, 0, 10, 255);
                case 7:
                    return new Color32(226, 206, 139, 255);
                default:
                    break;
            }
            return Color.white;
        }


        /// <summary>
        /// 根据 品质获取 字符串颜色值
        /// </summary>
        public static string GetColorStringByQuality(EQuality quality)
        {
            // Unlike GetColorBBCodeByQuality, the hex text here is produced by NGUIText from the
            // Color itself, and no brackets are added.
            Color color = GetColorByQuality(quality);

            string res = NGUIText.EncodeColor(color);

            return res;
        }



        /// <summary>
        /// 获取 品质 名称
        /// </summary>
        public static string GetColorNameByQuality(EQuality quality)
        {
            switch (quality)
            {
                case EQuality.White:
                    return GameBase.Language.Language.GetLanguageById(100100151);
                case EQuality.Green:
                    return GameBase.Language.Language.GetLanguageById(100100152);
                case EQuality.Blue:
                    return GameBase.Language.Language.GetLanguageById(100100153);
                case EQuality.Purple:
                    return GameBase.Language.Language.GetLanguageById(100100154);
                case EQuality.Golden:
                    return GameBase.Language.Language.GetLanguageById(100100155);
                case EQuality.Orange:
                    return GameBase.Language.Language.GetLanguageById(100100156);
                case EQuality.DarkGold:
                    return GameBase.Language.Language.GetLanguageById(100100157);
                default:
                    break;
            }
            // Unlisted qualities return the same text as White.
            return GameBase.Language.Language.GetLanguageById(100100151);
        }


        /// <summary>
        /// 根据所有 阵位上 的出阵 以及 助阵 武将ID
        /// </summary>
        public static List<uint> GetAllHeroFormationAndSupportFormation(ESortieHeroType sortieType)
        {
            // A new list is returned, so callers can change it without touching the proxy's lists.
            // Formation ids come first, then support ids, and duplicates are kept.
            List<uint> res = new List<uint>();

            List<uint> heroFormation = GameProxy.instance.GetFormation(sortieType);
            
            List<uint> supportFormation = GameProxy.instance.GetSupportFormation(sortieType);

            res.AddRange(heroFormation);
            
            res.AddRange(supportFormation);

            return res;
        }


        /// <summary>
        /// 获取游戏基础资源品质
        /// </summary>
        public static EQuality GetQualityByGameRes(GameResData res)
        {
            EQuality quality = EQuality.Null;

            // Only items, heroes and equipment are handled. Any other type logs an error and
            // returns EQuality.Null, which the colour helpers show as white.
            if (res.eGameResType == EGameResType.ITEM)
            {
                ItemData itemData = ItemData.GetItemData(res.subId);
                
                quality = itemData.quality;
            }
            else if (res.eGameResType == EGameResType.HERO)
            {
                HeroData heroData = HeroData.GetHeroData(res.subId);

                // A hero's base star count is cast straight to EQuality, so the star number itself
                // is used as the quality enum value.
                quality = (EQuality)heroData.baseStar;
            }
            else if (res.eGameResType == EGameResType.EQUIP)
            {
                EquipNewData equipData = EquipNewData.GetEquipNewData(res.subId);

                quality = equipData.quality;
            }
            else
            {
                MDebug.LogError("not process");
            }

            return quality;
        }


        /// <summary>
        /// 获取基础资源颜色品质
        /// </summary>
        public static Color GetColorByGameRes(GameResData res)
        {
            return GetColorByQuality(GetQualityByGameRes(res));
        }


        public static string GetSpriteNameByGameRes(GameResData res)
        {
            // Stays empty for any type other than item, hero or equipment, after the error log
            // below.
            string spriteName = string.Empty;

            if (res.eGameResType == EGameResType.ITEM)
            {
                ItemData itemData = ItemData.GetItemData(res.subId);

                spriteName = itemData.itemIcon;
            }
            else if (res.eGameResType == EGameResType.HERO)
            {
                HeroData heroData = HeroData.GetHeroData(res.subId);

                spriteName = heroData.iconName;
            }
            else if (res.eGameResType == EGameResType.EQUIP)
            {
                EquipNewData equipData = EquipNewData.GetEquipNewData(res.subId);

                spriteName = equipData.icon;
            }
            else
            {
                MDebug.LogError("not process");
            }

            return spriteName;
        }



        public static bool BaseResIsEnough(EBaseResType type, uint count)
        {
            // The check is inclusive, so holding exactly count is enough.
            if (GameProxy.instance.PlayerInfo.GetBaseRes(type) >= count)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 获取武将势力名字
        /// </summary>
        /// <returns>The hero camp name.</returns>
        /// <param name="country">Country.</param>
        public static string GetHeroCampName(ECountry country)
        {
            // The text id is the base 100100510 offset by the enum's numeric value; for example, a
            // country value of 2 reads id 100100512.
            return Language.GetLanguageById(100100510 + (uint)country);
        }

        public static string GetCountryName(ECountry country)
        {
            string name = string.Empty;
            // Here each id is listed case by case rather than computed as in GetHeroCampName; Null
            // and any unmatched value share the fallback text.
            switch (country)
            {
                case ECountry.Wei:
                    name = Language.GetLanguageById(100100501);
                    break;
                case ECountry.Shu:
                    name = Language.GetLanguageById(100100502);
                    break;
                case ECountry.Wu:
                    name = Language.GetLanguageById(100100503);
                    break;
                case ECountry.QunXiong:
                    name = Language.GetLanguageById(100100504);
                    break;
                case ECountry.WeiLai:
                    name = Language.GetLanguageById(100100506);
                    break;
                case ECountry.Null:
                default:
                    name = Language.GetLanguageById(100100505);
                    break;
            }
            return name;
            
        }
    }
}
