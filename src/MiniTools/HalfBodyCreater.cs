/*
 * Declares a component that also runs in edit mode but defines no members of its own.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Effect;
using Zenlavio.Game;
using GameBase.ResMgr;
using Zenlavio.Hero.Model;

namespace MiniTools
{
    [ExecuteInEditMode]
    public class HalfBodyCreater : MonoBehaviour
    {
    }
}
