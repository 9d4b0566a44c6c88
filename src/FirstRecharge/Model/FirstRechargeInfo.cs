/*
 * Turns one server continue-charge record into a client-side object. The constructor copies the
 * scalar fields and list references as they are. It then passes each of the four prize lists to
 * SetRechargeInfoToDic, which parses them and stores them in chargePrizeDic under slot keys 0 to
 * 3.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;

namespace Zenlavio.FirstRecharge.Model
{
    public class FirstRechargeInfo
    {
        public uint index;

        public uint cd;

        public string name;

        public List < uint > line;

        public List < uint > skillId;

        public uint chargeType;

        public List < uint > chargeValue;

        /// <summary>
        /// Key 0 to 3 is the prize slot, taken from chargePrize to chargePrize4. Each value holds
        /// one parsed list per source entry, in the order received.
        /// </summary>
        public Dictionary < uint , List < List < GameResData > > > chargePrizeDic = new Dictionary < uint , List < List < GameResData > > > ( );

        public FirstRechargeInfo ( ClientContinueCharge clientContinueInfo )
        {
            index = clientContinueInfo.index;
            cd = clientContinueInfo.cd;
            name = clientContinueInfo.name;
            line = clientContinueInfo.line;
            skillId = clientContinueInfo.skillIndex;
            chargeType = clientContinueInfo.chargeType;
            chargeValue = clientContinueInfo.chargeValue;

            SetRechargeInfoToDic ( clientContinueInfo.chargePrize , 0 );
            SetRechargeInfoToDic ( clientContinueInfo.chargePrize2 , 1 );
            SetRechargeInfoToDic ( clientContinueInfo.chargePrize3 , 2 );
            SetRechargeInfoToDic ( clientContinueInfo.chargePrize4 , 3 );
        }

        /// <summary>
        /// An empty chargeList stores an empty outer list. An existing key is removed and then
        /// added again, so repeated calls for the same slot keep only the latest parse and Add
        /// never throws on a duplicate key.
        /// </summary>
        void SetRechargeInfoToDic ( List < SourceList > chargeList , uint index )
        {
            var reList = new List < List < GameResData > > ( );
            for ( int i = 0 , iMax = chargeList.Count ; i < iMax ; i++ )
            {
                var chargeInfo = chargeList [ i ];
                // Each entry's source is parsed on its own, so every stall keeps its own reward
                // list.
                var list = GameResUtil.ParseGameResDataList ( chargeInfo.source , null );

                reList.Add ( list );
            }

            if ( chargePrizeDic.ContainsKey ( index ) )
            {
                chargePrizeDic.Remove ( index );
            }

            chargePrizeDic.Add ( index , reList );
        }
    }
}
