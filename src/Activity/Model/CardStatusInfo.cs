/*
 * Works out a monthly card's state from the server's card record: whether it counts as bought,
 * whether today's reward is taken, and how many days remain. ActivityProxy creates one per card
 * index and calls RefreshStatus again on later updates and daily refreshes. Callers read the
 * results through the read-only properties.
 */
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.Activity.Model
{
    public class CardStatusInfo
    {
        private bool _hasBoughtCard;
        private int _cardRemainDays;
        private bool _cardAlreadyReceivedToday;
        private uint _index;

        public CardStatusInfo(uint index, ClientMonthCard cardInfo)
        {
            _index = index;
            RefreshStatus(cardInfo);
        }

        public bool HasBoughtCard
        {
            get { return _hasBoughtCard; }
        }

        public int RemainDays
        {
            get { return _cardRemainDays; }
        }

        public bool AlreadyReceivedToday
        {
            get { return _cardAlreadyReceivedToday; }
        }

        /// <summary>
        /// A null record leaves all fields as they were. A startTime of 0 means not bought and
        /// resets every field.
        /// </summary>
        internal void RefreshStatus(ClientMonthCard cardInfo)
        {
            GameData gameData = GameData.GetGameData();
            if (null != cardInfo)
            {
                if (cardInfo.startTime > 0)
                {
                    _hasBoughtCard = true;
                    // Today's reward counts as taken when the day difference between the last
                    // claim time and the server time is 0.
                    _cardAlreadyReceivedToday = TimeUtil.DateDiff(TimeUtil.FormatTime((int)cardInfo.getTime), GameProxy.instance.ServerTime) == 0;
                    if (gameData.cardEffectDays[_index] == 0)//表示永久
                    {
                        _cardRemainDays = 0;
                    }
                    else
                    {
                        // Remaining days are the configured effect days minus the days since
                        // purchase. For example, 30 days with a start 28 days ago leaves 2; at 30
                        // days it reaches 0 and HasBoughtCard turns false. A remaining value of 0
                        // also stands for a permanent card.
                        _cardRemainDays = (int)gameData.cardEffectDays[_index] - TimeUtil.DateDiff(TimeUtil.FormatTime((int)cardInfo.startTime), GameProxy.instance.ServerTime);
                        if (_cardRemainDays <= 0)
                        {
                            _hasBoughtCard = false;
                        }
                    }
                }
                else
                {
                    _hasBoughtCard = false;
                    _cardRemainDays = 0;
                    _cardAlreadyReceivedToday = false;
                }
            }
        }
    }
}
