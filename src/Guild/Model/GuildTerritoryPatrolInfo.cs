/*
 * Builds one entry of a guild territory patrol log, holding the time it happens, its scaled
 * rewards and a localized sentence that describes it. Two constructors place the entry on the
 * chapter timeline: chapter begin_time plus a multiple of the configured patrol interval. The
 * third builds a helper message that has no time and also serves as the suppress text.
 * Constructors that show a hero name read the static _patrolHeroData, so it must be assigned
 * before they run. Afterwards GetEventWord and SetUnderSuppressMessage can overwrite the sentence
 * with one fixed text, and GetRewards checks for that same text to hide the rewards.
 */
using System.Collections.Generic;
using GameBase;
using Language = GameBase.Language;

namespace Zenlavio.Guild.Model {
  public class GuildTerritoryPatrolInfo {
    public GuildTerritoryPatrolInfo(Protocol.GuildTerritoryChapter chapter, bool isStartEvent, int eventsCount, List<Protocol.ClientSource> rewards) {
      var guildData = Game.Model.GameData.GetGameData();
      if (isStartEvent) {
        _eventHappenTime = chapter.begin_time;
        _eventWord = Language.Language.GetLanguageById(14420022,_patrolHeroData.NameWithColor);
      }
      else {
        // The first event is at begin_time itself, so the offset uses eventsCount - 1: begin_time
        // 1000, eventsCount 3 and guildPatrolApart 600 give 1000 + 2 * 600 = 2200.
        _eventHappenTime = chapter.begin_time + (eventsCount - 1) * guildData.guildPatrolApart;
        var rewardsStr = string.Empty;
        _rewards = new List<Game.Model.GameResDataForSorting>();
        // Each reward is copied before it is scaled, so the caller's list is left unchanged. Its
        // formatted text is appended with a comma before every item except the first.
        for(var i = 0; i < rewards.Count; i++) {
          var r = new Game.Model.GameResDataForSorting(rewards[i]);
          // Scaling stacks: count 10 with source_rate 3 becomes 30, and a VIP level at or above
          // guildPatrolDoubleRewardVIP doubles it to 60.
          r.count *= chapter.source_rate;
          if(Game.Model.GameProxy.instance.PlayerInfo.GetBaseRes(Game.EBaseResType.VipLevel) >= guildData.guildPatrolDoubleRewardVIP) {
            r.count *= 2;
          }
          _rewards.Add(r);
          r = _rewards[i];
          if (i > 0) {
            rewardsStr += ("," + Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count));
          }
          else {
            rewardsStr += Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count);
          }
        }
        _eventWord = Language.Language.GetLanguageById(14420019, rewardsStr);
      }
    }

    /// <summary>
    /// When rewards is null, _rewards stays null and the sentence is formatted with an empty reward
    /// string.
    /// </summary>
    public GuildTerritoryPatrolInfo(string helperName, uint patrolRate, Protocol.GuildTerritoryEventType eventType, List<Game.Model.GameResDataForSorting> rewards) {
      _eventType = eventType;
      var rewardsStr = string.Empty;
      if(rewards != null) {
        _rewards = new List<Game.Model.GameResDataForSorting>(); bool isFirst = true;
        foreach (var item in rewards) {
          var r = new Game.Model.GameResDataForSorting(item);
          r.count *= patrolRate;
          _rewards.Add(r);
          if (isFirst) {
            rewardsStr += Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count);
          }
          else {
            rewardsStr += ("," + Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count));
          }
          isFirst = false;
        }
      }
      _eventWord = Language.Language.GetLanguageById(990000100, helperName, rewardsStr);
      // The suppress text is a copy of this sentence. Only this constructor sets it, so
      // GetSuppressWord returns null for entries built any other way.
      _suppressWord = _eventWord;
    }

    public GuildTerritoryPatrolInfo(Protocol.GuildTerritoryChapter chapter, int eventIndex, Protocol.GuildTerritoryEventType eventType, List<Protocol.ClientSource> rewards) {
      var guildData = Game.Model.GameData.GetGameData();
      if (eventType == Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Max) {
        // Index arithmetic depends on the event type: with eventIndex 2 and an interval of 600, a
        // Max entry lands at begin_time + 600 and any other type at begin_time + 1200.
        _eventHappenTime = chapter.begin_time + (eventIndex - 1) * guildData.guildPatrolApart;
      }
      else {
        _eventHappenTime = chapter.begin_time + eventIndex * guildData.guildPatrolApart;
      }

      _eventType = eventType;
      var rewardsStr = string.Empty;
      if (rewards != null) {
        _rewards = new List<Game.Model.GameResDataForSorting>();
        for (var i = 0; i < rewards.Count; i++) {
          var r = new Game.Model.GameResDataForSorting(rewards[i]);
          r.count *= chapter.source_rate;
          if(eventType == Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Max && eventIndex > 0) {
            // 大最后一回合则检查VIP元宝奖励翻倍
            if(Game.Model.GameProxy.instance.PlayerInfo.GetBaseRes(Game.EBaseResType.VipLevel) >= guildData.guildPatrolDoubleRewardVIP) {
              r.count *= 2;
            }
          }
          _rewards.Add(r);
          r = _rewards[i];
          if (i > 0) {
            rewardsStr += ("," + Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count));
          }
          else {
            rewardsStr += Language.Language.GetLanguageById(14420018, r.NameWithColor, r.count);
          }
        }
      }
      // The switch reads _eventType, which was just assigned from eventType. The default case uses
      // chapter.@event[eventIndex].id as the string id, so eventIndex must be a valid index into
      // that array.
      switch (_eventType) {
        case Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Max:
          _eventWord = Language.Language.GetLanguageById(14420019, rewardsStr);
          break;
        case Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Rioting:
        case Protocol.GuildTerritoryEventType.GuildTerritoryEventType_RiotDone:
          _eventWord = Language.Language.GetLanguageById(guildData.guildPatrolEventWordIDFrom, _patrolHeroData.NameWithColor);
          break;
        case Protocol.GuildTerritoryEventType.GuildTerritoryEventType_NotHappen:
          _eventWord = Language.Language.GetLanguageById(14420020);
          break;
        default:
          // 正常事件text
          _eventWord = Language.Language.GetLanguageById(chapter.@event[eventIndex].id,
            _patrolHeroData.NameWithColor, rewardsStr);
          break;
      }
    }

    /// <summary>
    /// Null or empty values are ignored, so an earlier name survives a later blank assignment.
    /// </summary>
    public string HelperName {
      set {
        if(value != null && value != string.Empty) {
          _helperName = value;
        }
      }
    }

    private long _eventHappenTime;
    public bool HasShown
    {
      get { return _hasShown; }
      set { _hasShown = value; }
    }

    public long EventHappenTime {
      get {
        return _eventHappenTime;
      }
    }

    public Protocol.GuildTerritoryEventType EventType
    {
      get
      {
        return _eventType;
      }
      set
      {
        _eventType = value;
      }
    }

    private Protocol.GuildTerritoryEventType _eventType;
    private string _eventWord;
    private string _suppressWord;
    private List<Game.Model.GameResDataForSorting> _rewards;
    private string _helperName;
    private bool _hasShown;
    /// <summary>
    /// Static, so it is shared by every entry. Whichever hero it holds when a constructor runs is
    /// written into that entry's sentence.
    /// </summary>
    public static Hero.Model.HeroData _patrolHeroData;

    /// <summary>
    /// The replacement is written into _eventWord, not only returned. After one call during a riot,
    /// the entry keeps the fixed text even when the territory state changes, and GetRewards then
    /// returns null for it.
    /// </summary>
    public string GetEventWord() {
      if(GuildProxy.instance.CurrentTerritoryStat == Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Rioting
        && _eventType != Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Rioting) {
        _eventWord = Language.Language.GetLanguageById(14420020);
      }
      return _eventWord;
    }

    /// <summary>
    /// Same permanent overwrite as the parameterless overload, but the caller decides when it
    /// applies.
    /// </summary>
    public string GetEventWord(bool isUnderSurrection) {
      if (isUnderSurrection) {
        _eventWord = Language.Language.GetLanguageById(14420020);
      }
      return _eventWord;
    }

    /// <summary>
    /// Passing true skips every check below and returns the stored list even for riot entries.
    /// </summary>
    public List<Game.Model.GameResDataForSorting> GetRewards(bool onRiotDone = false) {
      if (onRiotDone) {
        return _rewards;
      }
      if (_eventType == Protocol.GuildTerritoryEventType.GuildTerritoryEventType_Rioting
        || _eventType == Protocol.GuildTerritoryEventType.GuildTerritoryEventType_RiotDone
        || _eventWord == Language.Language.GetLanguageById(14420020)) {
        return null;
      }
      return _rewards;
    }

    public string GetSuppressWord() {
      if(_suppressWord != null) {
        return _suppressWord;
      }
      return null;
    }

    private GuildTerritoryPatrolInfo _riotDoneMessage;
    public GuildTerritoryPatrolInfo RiotDoneMessage
    {
      get
      {
        return _riotDoneMessage;
      }
    }

    internal bool TimeReached() {
      // Reaching the time exactly counts as reached. An entry whose time was never set keeps 0, so
      // it is reached at once.
      return Game.Model.GameProxy.instance.ServerTimeTicksSEC >= _eventHappenTime;
    }

    

    /// <summary>
    /// Only one follow-up entry is kept; a second call replaces the first, and RiotDoneMessage
    /// exposes it.
    /// </summary>
    internal void AddRiotDoneMessage(GuildTerritoryPatrolInfo guildTerritoryPatrolInfo) {
      _riotDoneMessage = guildTerritoryPatrolInfo;
    }

    internal void SetUnderSuppressMessage() {
      _eventWord = Language.Language.GetLanguageById(14420020);
    }
  }

}
