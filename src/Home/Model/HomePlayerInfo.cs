/*
 * Holds the data shown for another player in the home scene. ColorName wraps playerName in a
 * BBCode color picked from starLevel, and HeroData looks up hero data by photoId.
 */
namespace Zenlavio.Home.Model
{
    using Zenlavio.Hero.Model;
    using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Game;

    public class HomePlayerInfo
    {
        public ulong guid;

        public string playerName;

        public uint photoId;

        public EGender eGender;

        public string armyGroup;

        public uint fightingCapacity;

        public bool isActiveFashion;

        public ushort level;

        public ushort vipLevel;

        public bool isFriend;

        public bool isBlack;//拉入黑名单
        
        public bool isApply;
        /// <summary>
        /// 英雄星级
        /// </summary>
        public byte starLevel;

        public uint wingLv;

        public string ColorName
        {
            get
            {
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(this.starLevel), this.playerName);
            }
        }

        public HeroData HeroData
        {
            get
            {
                HeroData hd = HeroData.GetHeroData(photoId);
                // An unknown photoId falls back to the hero data with id 1.
                if (hd == null)
                {
                    hd = HeroData.GetHeroData(1);
                }
                return hd;
            }
        }
    }
}
