/*
 * Closes the guide overlay, reports this step's index to the server and finishes the step right
 * away in Start, with no player input.
 */
using UnityEngine;
using Observers;
using Observers.Interfaces;
using MDebug;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Hero.Model;
using Zenlavio.NewHand;
using Zenlavio.NewHand.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Soldier;

namespace Zenlavio.NewHand.Controller
{
    public class Step00300 : StepBase
    {
        void Start()
        {
            NewHandController.instance.CloseNewHandView();
            NewHandController.instance.SyncServerStep(stepIndex);
            NewHandController.instance.FinshStep(this);
        }
    }
}
