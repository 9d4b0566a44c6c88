/*
 * Singleton component that holds the first-recharge state sent by the server and answers UI
 * queries about it. SetFirstChargeInfo fills firstRechargeInfoDic with 1-based keys, stores the
 * current entry index, the cooldown and a server-time snapshot, and then fires
 * updateFirstRechargeIcon. Most query methods read the entry stored under curIndex, so they return
 * empty or null results until a notification has arrived. GetCdTime subtracts the server seconds
 * that have passed since that snapshot. The icon and text type methods branch first on whether the
 * firstPaySums config is non-empty, and then on the refresh count, CanOpenFirstRecharge and the
 * type-7 activity.
 */
using Zenlavio.Activity.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using GameBase;
using System;
using System.Collections.Generic;
using UnityEngine;




namespace Zenlavio.FirstRecharge.Model
{/// <summary>
 /// 首次充值proxy
 /// </summary>
    public class FirstRechargeProxy : MonoBehaviour
    {
        public delegate void UpdateFirstRechargeIcon ( );

        /// <summary>
        /// Invoked at the end of SetFirstChargeInfo only if a handler is attached.
        /// </summary>
        public UpdateFirstRechargeIcon updateFirstRechargeIcon;

        /// <summary>
        /// Assigned in Awake. A second instance throws instead of replacing it.
        /// </summary>
        public static FirstRechargeProxy instance;

        /// <summary>
        /// Key is the record's position in ntf.conf plus one, so the first record sits under key 1.
        /// curIndex selects which entry the getters read.
        /// </summary>
        public Dictionary < int , FirstRechargeInfo > firstRechargeInfoDic;

        /// <summary>
        /// Cache of shown soldiers keyed by model id. Entries are added in GetModelSoldierDic and
        /// never removed here.
        /// </summary>
        Dictionary < uint , SoldierInstance> soldierDic;

        /// <summary>
        /// Value of ServerTimeTicksSEC when the last notification was applied. GetCdTime uses it as
        /// the base for elapsed time.
        /// </summary>
        long lastSetverTime;

        /// <summary>
        /// Raw ntf.getTime from the last notification. CanOpenFirstRecharge treats -1 as open.
        /// </summary>
        long cdTimer;

        uint curIndex;

        uint firstLogin = 1;

        uint[] _heroModelIds;

        void Awake ( )
        {
            if ( instance != null )
            {
                throw new Exception ( "FirstRechargeProxy must be singleton" );
            }
            instance = this;

            this.soldierDic = new Dictionary < uint , SoldierInstance > ( );

            firstRechargeInfoDic = new Dictionary < int , FirstRechargeInfo > ( );
        }

        /// <summary>
        /// Rereads the model ids, then creates a soldier only for ids not already cached. Each new
        /// soldier is hidden, has its particles scaled to 0.1 and is moved to the NGUI layer. The
        /// shared dictionary is returned, so ids dropped from config keep their cached soldier.
        /// </summary>
        public Dictionary < uint , SoldierInstance > GetModelSoldierDic ( )
        {
            GetHeroModelIds ( );
            for ( int i = 0 , length = _heroModelIds.Length ; i < length ; i++ )
            {
                var modleId = _heroModelIds [ i ];
                if ( soldierDic.ContainsKey ( modleId ) )
                {
                    continue;
                }
                var monsterData = MonsterData.GetMonsterData ( modleId );
                var soldier = SoldierInstance.CreateSoldierInstance ( monsterData , "show" );
                soldier.gameObject.SetActive ( false );
                Helper.ParticleSystemScaler.SetParticleSystemScale ( soldier.gameObject , 0.1f );
                TransformUtil.SetLayerRecursion ( soldier.transform , LayerMask.NameToLayer ( "NGUI" ) );
                soldierDic.Add ( modleId , soldier );
            }
            return soldierDic;
        }

        /// <summary>
        /// Also stores the array in _heroModelIds, which GetModelSoldierDic iterates right after
        /// calling this.
        /// </summary>
        public uint [ ] GetHeroModelIds ( )
        {
            _heroModelIds = GameData.GetGameData ( ).firstCharge;
            return _heroModelIds;
        }

        /// <summary>
        /// index is a position in the current entry's skillId list. The main view passes the
        /// influence index 0 to 3.
        /// </summary>
        public uint GetSkillNameByIndex ( uint index )
        {
            FirstRechargeInfo firstRechargeInfo;
            if ( !firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                MDebug.Log ( "Can't Find Curindex" );
            }

            return firstRechargeInfo.skillId [ ( int ) index ];
        }

        public List < uint > GetChargeStalls ( )
        {
            FirstRechargeInfo firstRechargeInfo;
            if ( firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                return firstRechargeInfo.chargeValue;
            }
            return null;
        }

        /// <summary>
        /// influenceIndex picks the prize slot and index picks the stall in it. An index past the
        /// end returns null; for example, with 3 stalls, index 3 gives null.
        /// </summary>
        public List < GameResData > GetRewardsByIndex ( uint influenceIndex , uint index )
        {
            FirstRechargeInfo firstRechargeInfo;
            if ( !firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                MDebug.Log ( "Can't Find Curindex" );
            }

            List < List < GameResData > > chargePrize;
            if ( !firstRechargeInfo.chargePrizeDic.TryGetValue ( influenceIndex , out chargePrize ) )
            {
                MDebug.Log ( "Can't Find influenceIndex" );
            }
            if ( chargePrize.Count > index )
            {
                return chargePrize [ ( int ) index ];
            }

            return null;
        }

        public uint [ ] GetFirstPaySums ( )
        {
            return GameData.GetGameData ( ).firstPaySums;
        }

        public long LastSetverTime
        {
            get
            {
                return lastSetverTime;
            }
        }
        /// <summary>
        /// Overwrites the keys 1 to conf.Count. With 2 records, keys 1 and 2 are replaced, and keys
        /// above 2 left by an earlier, longer notification stay.
        /// </summary>
        internal void SetFirstChargeInfo ( LOBBY2CLIENTContinueChargeNtf ntf )
        {
            for ( int i = 0 , iMax = ntf.conf.Count ; i < iMax ; i++ )
            {
                var info = new FirstRechargeInfo ( ntf.conf [ i ] );
                if ( firstRechargeInfoDic.ContainsKey ( i + 1 ) )
                {
                    firstRechargeInfoDic.Remove ( i + 1 );
                }
                firstRechargeInfoDic.Add ( i + 1 , info );
            }
            // The time snapshot is taken together with cdTimer so that GetCdTime can subtract the
            // time elapsed since this moment.
            lastSetverTime = GameProxy.instance.ServerTimeTicksSEC;
            curIndex = ntf.index;
            cdTimer = ntf.getTime;
            if ( updateFirstRechargeIcon != null )
            {
                updateFirstRechargeIcon ( );
            }
        }

        public uint FirstLogin
        {
            get
            {
                return firstLogin;
            }
            set
            {
                firstLogin = value;
            }
        }

        /// <summary>
        /// True only when an entry exists for curIndex and the stored cdTimer is positive or
        /// exactly -1. Zero and other negatives give false, and time elapsed since the notification
        /// is not taken into account.
        /// </summary>
        public bool CanOpenFirstRecharge ( )
        {
            FirstRechargeInfo firstRechargeInfo;
            if ( firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                if ( cdTimer > 0 || cdTimer == -1 )
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public long CdTimer
        {
            get
            {
                return cdTimer;
            }
        }

        /// <summary>
        /// Example: cdTimer 3600, snapshot 1000, current server seconds 1600 gives 3600 - 600 =
        /// 3000. A cdTimer of -1 yields ever smaller negative values, so callers must check for -1
        /// first.
        /// </summary>
        public long GetCdTime ( )
        {
            return cdTimer - ( GameProxy.instance.ServerTimeTicksSEC - lastSetverTime );
        }

        /// <summary>
        /// chargeType 1, any unlisted type and a missing entry all give an empty string. Only type
        /// 2 gets localized text.
        /// </summary>
        public string GetTypeName ( )
        {
            FirstRechargeInfo firstRechargeInfo;
            string typeName = string.Empty;
            if ( firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                switch ( firstRechargeInfo.chargeType )
                {
                    case 1:
                        typeName = string.Empty;
                        break;
                    case 2:
                        typeName = GameBase.Language.Language.GetLanguageById ( 137010012 );
                        break;
                }
            }

            return typeName;
        }

        internal uint CurIndex
        {
            get
            {
                return curIndex;
            }
        }

        public string GetFirstRechargeName ( )
        {
            FirstRechargeInfo firstRechargeInfo;
            if ( firstRechargeInfoDic.TryGetValue ( ( int ) curIndex , out firstRechargeInfo ) )
            {
                return firstRechargeInfo.name;
            }
            return string.Empty;
        }

        /// <summary>
        /// With non-empty firstPaySums, the result is GlobalFirstRecharge only while the
        /// FirstChargeTimes refresh count is 0; otherwise it falls through to Null without checking
        /// the other cases. With empty firstPaySums, an open first recharge takes priority over an
        /// unclaimed type-7 activity.
        /// </summary>
        public EFirstRechargeType GetFirstRechargeIconType ( )
        {
            var actData = ActivityProxy.instance.GetClientActivityByType ( 7 );
            var csvFirstPaySums = GameData.GetGameData ( ).firstPaySums;

            if ( csvFirstPaySums.Length > 0 )
            {
                if ( GameProxy.instance.GetRefreshCount ( ERefershType.FirstChargeTimes ) == 0 )
                {
                    return EFirstRechargeType.GlobalFirstRecharge;
                }
            }
            else
            {
                if ( FirstRechargeProxy.instance.CanOpenFirstRecharge ( ) )
                {
                    return EFirstRechargeType.TaiwanFirstRecharge;
                }
                else
                    if ( actData != null && actData.rewardGot.Count == 0 )
                    {
                        return EFirstRechargeType.ActivityFirstRecharge;
                    }
            }

            return EFirstRechargeType.Null;
        }

        /// <summary>
        /// Follows the same branch order as GetFirstRechargeIconType. When first recharge is open,
        /// it separates curIndex 1, which gets HideTime, from every other index, which gets
        /// ShowTime.
        /// </summary>
        public EFirstRechargeTextType GetFirstRechargeTextType ( )
        {
            var actData = ActivityProxy.instance.GetClientActivityByType ( 7 );
            var csvFirstPaySums = GameData.GetGameData ( ).firstPaySums;

            if ( csvFirstPaySums.Length > 0 )
            {
                if ( GameProxy.instance.GetRefreshCount ( ERefershType.FirstChargeTimes ) == 0 )
                {
                    return EFirstRechargeTextType.ShowLast;
                }
            }
            else
            {
                if ( FirstRechargeProxy.instance.CanOpenFirstRecharge ( ) )
                {
                    if ( curIndex == 1 )
                    {
                        return EFirstRechargeTextType.HideTime;
                    }

                    return EFirstRechargeTextType.ShowTime;
                }
                else
                    if ( actData != null && actData.rewardGot.Count == 0 )
                    {
                        return EFirstRechargeTextType.ShowActivity;
                    }
            }

            return EFirstRechargeTextType.HideIcon;
        }
    }
}
