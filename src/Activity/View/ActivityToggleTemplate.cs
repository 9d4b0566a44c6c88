/*
 * Fills one entry in the activity tab list with the activity's name, icon, type and id, and sets
 * its red dot from ActivityProxy.CanGetReward. The three sign-in types share one combined red-dot
 * rule, military-service activities check two ids, and every other type checks only its own id.
 */
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.UI;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityToggleTemplate : MonoBehaviour
    {
        public UILabel toggleName;
        public UISprite red;
        public UISprite icon;
        public UIToggle toggle;

        //活动类型
        public EActivityType activityType;
        //clientActivity的id
        public int clientAcivityID;

        public void SetInfo(Protocol.ClientActivity ca)
        {
            // A null activity leaves the tab unchanged.
            if (null == ca)
                return;
            clientAcivityID = (int)ca.id;
            activityType = (EActivityType)ca.actype;
            toggleName.text = GameBase.Language.Language.GetLanguageFromI18N(ca.name_l);

            //签到类型特殊处理
            if (ca.actype == (uint)EActivityType.SignNormal ||
                ca.actype == (uint)EActivityType.SignSuper ||
                ca.actype == (uint)EActivityType.SignShare)
            {
                //签到类型红点
                Protocol.ClientActivity normalCa = ActivityProxy.instance.GetClientActivityByType((int)EActivityType.SignNormal);
                // All three sign-in types share one red dot that is lit when any of them has a
                // claimable reward. An absent activity is checked with id 0.
                Protocol.ClientActivity superCa = ActivityProxy.instance.GetClientActivityByType((int)EActivityType.SignSuper);
                Protocol.ClientActivity signServerCa = ActivityProxy.instance.GetClientActivityByType((int)EActivityType.SignShare);

                red.gameObject.SetActive(
                    ActivityProxy.instance.CanGetReward(normalCa == null ? 0 : normalCa.id) ||
                    ActivityProxy.instance.CanGetReward(superCa == null ? 0 : superCa.id) ||
                    ActivityProxy.instance.CanGetReward(signServerCa == null ? 0 : signServerCa.id)
                    );
            }
            else if (ca.actype == (uint)EActivityType.ActivityMilitaryService)//军令类型红点
            {
                // Lights the dot when either this activity or the one found by the
                // military-service type has a claimable reward; the lookup by type is read without
                // a null check.
                red.gameObject.SetActive(ActivityProxy.instance.CanGetReward(ca.id) || ActivityProxy.instance.CanGetReward(ActivityProxy.instance.GetClientActivityByType((int)Game.EActivityType.ActivityMilitaryService).id));
            }
            else//其他类型正常
            {
                red.gameObject.SetActive(ActivityProxy.instance.CanGetReward(ca.id));
            }
            // The icon is a sprite named by ca.icon in the "activityonline" atlas.
            icon.atlas = UIMgr.instance.GetAtlas("activityonline");
            icon.spriteName = ca.icon;
        }
    }
}
