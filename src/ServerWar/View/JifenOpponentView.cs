/*
 * Shows one opponent slot in the jifen view. Assigning Data shows the slot, replays the spawn
 * effect, clears any previous model and schedules CreateModel half a second later. CreateModel
 * fills the server, name and power labels and spawns a soldier model that fades in. Assigning null
 * cancels any pending build and hides the slot and its effect.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Helper;

namespace Zenlavio.ServerWar.View
{
    public class JifenOpponentView : MonoBehaviour
    {
        public GameObject modelContainer;
        public UIPanel parentPanel;
        public UILabel serverLabel;
        public UILabel nameLabel;
        public UILabel powerLabel;
        public UITexture shadowTexture;
        public GameObject bornEffGo;
        public GameObject msgGO;

        private ClientServerWarPlayer _data;

        /// <summary>
        /// Slots begin hidden and stay hidden until Data is assigned a non-null value.
        /// </summary>
        void Awake()
        {
            gameObject.SetActive(false);
            bornEffGo.SetActive(false);
            msgGO.SetActive(false);
        }

        void Start()
        {
            shadowTexture.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/guanka_chuzhan_guangquan");
        }

        public ClientServerWarPlayer Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                if (_data != null)
                {
                    msgGO.SetActive(false);
                    gameObject.SetActive(true);
                    // Deactivating first makes the next SetActive(true) a real enable, so the
                    // effect replays even when a slot that is already showing is refilled.
                    bornEffGo.SetActive(false);
                    bornEffGo.SetActive(true);
                    modelContainer.transform.ClearChildren(true);
                    // Cancelling first means several assignments within 0.5 s still produce a
                    // single model.
                    CancelInvoke("CreateModel");
                    Invoke("CreateModel", 0.5f);
                }
                else
                {
                    CancelInvoke("CreateModel");
                    gameObject.SetActive(false);
                    bornEffGo.SetActive(false);
                    msgGO.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reads _data at call time, so a slot set to null before the delay runs would fail here;
        /// setting null therefore cancels the pending invoke.
        /// </summary>
        void CreateModel()
        {
            msgGO.SetActive(true);
            serverLabel.text = _data.battle_player.server_name;
            nameLabel.text = _data.battle_player.charName;
            powerLabel.text = Language.GetLanguageById(14810058, _data.battle_player.effect);
            HeroInfo heroInfo = new HeroInfo(_data.battle_player.photo);
            SoldierInstance soldierInstance = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");
            // Opponents marked win are drawn grey; JifenView.ClickOpponent also refuses to attack
            // them.
            if (_data.win)
            {
                soldierInstance.Gray = true;
            }
            else
            {
                soldierInstance.Gray = false;
            }
            soldierInstance.SoldierHeadView.ShowNameLabel(false);
            soldierInstance.transform.SetParent(modelContainer.transform, false);
            // Scales the particle systems under the model container to 0.4.
            Zenlavio.Helper.ParticleSystemScaler.SetParticleSystemScale(modelContainer, 0.4f);
            // Sorts the model one above the parent panel so that it renders over the panel's
            // widgets.
            soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(parentPanel.sortingOrder + 1);

            // The model starts fully transparent. iTween then calls SetAlpha on the soldier object
            // with values from 0.0001 to 1 over 0.7 s.
            soldierInstance.Alpha = 0f;
            // Moves the whole model hierarchy to the NGUI layer so the UI camera draws it.
            soldierInstance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
            iTween.ValueTo(soldierInstance.gameObject, iTween.Hash("onupdate", "SetAlpha", "from", 0.0001f, "to", 1f, "delay", 0f, "ignoretimescale", false, "time", 0.7f));
        }
    }
}
