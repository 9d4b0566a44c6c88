/*
 * Base for hero views that show the hero wearing a wing, and expose the hero info through an
 * abstract property.
 */
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Helper;
using Zenlavio.Battle.Soldier;

namespace Zenlavio.Hero.View
{
    public abstract class AbstractHeroWings : MonoBehaviour,IHeroView 
    {

        public GameObject modelContainer;

        public UIPanel parentPanel;

        protected WingsData wd;

		/// <summary>
		/// 将关心的序列化属性公开出来
		/// </summary>
		/// <value>The hero info.</value>
		public abstract HeroInfo HeroInfo {get;set;}

        /// <summary>
        /// Builds the display model: HeroInfo and wd must both be set first, since wd.wingMod
        /// chooses the wing.
        /// </summary>
        protected void CreateModel()
        {
            TransformUtil.ClearChildren(modelContainer.transform, true);
            SoldierInstance lightningeffect = SoldierInstance.CreateSoldierInstance(HeroInfo, "show");
            lightningeffect.SoldierHeadView.ShowNameLabel(false);
            lightningeffect.ChangeWing(wd.wingMod);
            // Passing false keeps the model's local transform relative to the container.
            lightningeffect.transform.SetParent(modelContainer.transform, false);
            ParticleSystemScaler.SetParticleSystemScale(modelContainer, 0.4f);
            // Draws the model one sorting order above its panel.
            lightningeffect.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(parentPanel.sortingOrder + 1);
            HeroPlayAniAndRotate mb = lightningeffect.gameObject.AddComponent<HeroPlayAniAndRotate>();
            // The UI flag lets dragging rotate the model even while the pointer is over the UI.
            mb.isDrag = true;
            mb.isUI = true;
            lightningeffect.ShowCapsuleCollider(true);
            // Moves the whole hierarchy onto the NGUI layer.
            TransformUtil.SetLayerRecursion(lightningeffect.transform, LayerMask.NameToLayer("NGUI"));
        }

    }


}
