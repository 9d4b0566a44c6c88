/*
 * Declares a tutorial step that derives from StepBaseParallel and overrides only the
 * main-UI-opened hook, with an empty body.
 */
using UnityEngine;
using Zenlavio.MainUI;
using Zenlavio.UI;
using Zenlavio.Story.Controller;
using Zenlavio.Shop.View;
using Zenlavio.Shop.Model;
using Zenlavio.Item.View;
using Zenlavio.Task.View;
using Zenlavio.GetAward.View;
using Zenlavio.Util;
using Zenlavio.Recycle.View;
using Zenlavio.Map.View;

namespace Zenlavio.NewHand.Controller
{
    public class StepHeroRefine : StepBaseParallel
    {
        public StepHeroRefine()
        {

        }

        /// <summary>
        /// The empty body means opening the main UI starts no story, highlight or FinishStep call
        /// from this class.
        /// </summary>
        protected override void OpenedMainUIView(MainUIView mainUIView) { }
    }
}
