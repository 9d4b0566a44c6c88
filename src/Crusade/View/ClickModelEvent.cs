/*
 * Runs every delegate in onClick when the model behavior reports a click, so the click response is
 * set up through event delegates.
 */
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Hero;
 
namespace Zenlavio.Crusade.View
{
    public class ClickModelEvent : ModelBehavior
    {
        public List<EventDelegate> onClick = new List<EventDelegate>();
        public override void ClickBehavior()
        {
            EventDelegate.Execute(onClick);
        }
    }
}
