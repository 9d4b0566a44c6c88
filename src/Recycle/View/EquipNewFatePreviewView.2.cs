/*
 * Holds one piece of equipment's data and redraws the surround shown under surroundTransform
 * through EquipNewUtil each time that data is assigned.
 */
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Recycle.View
{
    public class EquipNewFatePreviewView : MonoBehaviour
    {

        public Transform surroundTransform;

        private EquipNewData _equipNewData;

        public EquipNewData EquipNewData
        {
            set
            {
                _equipNewData = value;
                // The redraw happens on assignment itself; call DisplaySurround to redraw with the
                // stored data.
                DisplaySurround();
            }
        }

        public void DisplaySurround()
        {
            EquipNewUtil.DisplaySurround(surroundTransform, _equipNewData);
        }

    }
}
