/*
 * Requests a PK opponent from the lobby and, on a successful reply, builds a PK BattleStartInfo
 * and hands it to GameController. Kill registers a one-shot observer keyed by the reply packet id
 * as a string and blocks further calls until the reply arrives. The handler removes that observer,
 * and OnDestroy removes it again in case it is still registered.
 */
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using UnityEngine;

namespace Zenlavio.PK
{
    public class PKController : MonoBehaviour
    {
        public static PKController instance;

        void Awake ()
        {
            // A second instance throws, so only one PKController may exist.
            if( instance != null ) throw new System.Exception( "PKController must be singleton" );
            instance = this;
        }

        void OnDestroy ()
        {
            if( Facade.Instance != null )
            {
                Facade.Instance.RemoveObserver( ( int )Protocol.PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET + "", LOBBY2CLIENT_GETPKBATTLEPLAYER_RET_Handler );
            }
        }

        bool _isKilling;

        public void Kill ( ulong charId )
        {
            // Ignores calls while a request is outstanding; only the reply handler clears the
            // flag.
            if( _isKilling ) return;
            _isKilling = true;

            Facade.Instance.RegisterObserver( ( int )Protocol.PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET + "", LOBBY2CLIENT_GETPKBATTLEPLAYER_RET_Handler );
            var req = new Protocol.CLIENT2LOBBY_GetPKBattlePlayer_Req();
            req.charid = charId;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol( req );
        }

        public bool LOBBY2CLIENT_GETPKBATTLEPLAYER_RET_Handler ( INotification note )
        {
            _isKilling = false;
            Facade.Instance.RemoveObserver( ( int )Protocol.PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET + "", LOBBY2CLIENT_GETPKBATTLEPLAYER_RET_Handler );
            var data = note.Body as Protocol.LOBBY2CLIENT_GetPKBattlePlayer_Ret;
            // A nonzero ret is shown as a message looked up with that value as a language id, and
            // no battle is started.
            if( data.ret != 0 )
            {
                Alert.FlyWordErr( Language.GetLanguageById( data.ret ) );
                return false;
            }
            BattleStartInfo startInfo = new BattleStartInfo();
            // Seed drawn from the int range with the maximum excluded.
            startInfo.randomSeed = Random.Range( int.MinValue, int.MaxValue );
            startInfo.mapData = MapData.GetMapData( GameData.GetGameData().pkMapID );
            startInfo.mySoldierInfoList = new System.Collections.Generic.List<BattleSoldierInfo>();
            startInfo.rewardHeroExp = 0;
            startInfo.rewardGameResDataList = new System.Collections.Generic.List<GameResData>();
            startInfo.eMapSubType = EMapSubType.PK;
            // Fills the start info by ref from both players' data after the defaults above are
            // set.
            BattleUtil.ParseClientBattlePlayer( data.battle_player, data.enemy_player, ref startInfo, EMapSubType.PK, null );
            // Battle map data is loaded from a path built from the map id.
            startInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>( "config/battle_map_data/" + startInfo.mapData.mapID );
            GameController.instance.BattleStartInfo = startInfo;
            return true;
        }
    }
}
