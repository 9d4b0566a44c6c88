/*
 * Shows one seat in the lineup screen: a halo, a tip while the seat is locked, and a remove
 * button. SetSoldierInstance places a hero model under the seat's drag item and records its hero
 * ID. The remove button is shown for any hero except the main hero. Passing null empties the seat,
 * hides the button and resets HeroId to 0.
 */
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using GameBase.ResMgr;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Map.View
{
    public class ArrangeHeroItemView : MonoBehaviour
    {
        private const string HALO_TEXTURE = "guanka_chuzhan_guangquan";
        public UITexture haloTexture;
        public GameObject tipRoot;
        public UILabel tipLabel;
        public GameObject removeBtn;

        void Start()
        {
            haloTexture.mainTexture = ResMgr.instance.Load<Texture>("texture/" + HALO_TEXTURE);
        }

        private uint _heroId;
        public uint HeroId
        {
            get { return _heroId; }
        }

        private SoldierInstance _soldierInstance;

        private bool _isOpen = true;
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                // The tip is visible exactly when the seat is not open.
                tipRoot.SetActive(!_isOpen);
            }
        }

        public SoldierInstance SoldierInstance
        {
            get { return _soldierInstance; }
        }

        public void SetSoldierInstance(SoldierInstance si)
        {
            _soldierInstance = si;
            if (_soldierInstance != null)
            {
                // Parenting the model under the drag item makes it move with that item during a
                // drag.
                _soldierInstance.transform.SetParent(transform.Find("heroDragDropContainer/heroDragDropItem/heroModelRoot"), false);
                _heroId = _soldierInstance.heroInfo.data.id;
                // The main hero cannot be removed, so its seat never shows the remove button.
                if(GameUtil.GetMainHeroId() != _heroId)
                    removeBtn.SetActive(true);
                else 
                    removeBtn.SetActive(false);
            }
            else
            {
                removeBtn.SetActive(false);
                _heroId = 0;
            }
        }

    }
}
