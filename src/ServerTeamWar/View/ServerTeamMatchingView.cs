/*
 * Counts down a matching wait in two labels: SetCD stores the seconds and resets the timer, and
 * Update lowers the count by one each time at least one second of Time.time has passed since the
 * last step.
 */
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.ServerTeamWar.Controller;
using MDebug;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamMatchingView : MonoBehaviour
    {
        public const string PrefabPath = "ui/server_team_war/server_team_matching_view";
        #region MonoBehaviours

        public UILabel lbCountDownWord;
        public UILabel lbCountDown;

        uint _cd;
        float _timer;
        
        #endregion

        public void SetCD(uint cd)
        {
            lbCountDownWord.text = Language.GetLanguageById(14832001);
            lbCountDown.text = string.Empty;
            _cd = cd;
            _timer = Time.time;
            lbCountDown.text = Language.GetLanguageById(14832002, _cd);
        }

        void Update()
        {
            // _cd is unsigned, so this stops the countdown once it reaches zero.
            if (_cd <= 0)
                return;
            if (Time.time - _timer >= 1f)
            {
                --_cd;
                _timer = Time.time;
                lbCountDown.text = Language.GetLanguageById(14832002, _cd);
            }
        }
    }
}
