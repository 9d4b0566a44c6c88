/*
 * Lets the player tap or drag hero models on the NGUI layer. A tap calls ClickBehavior on the
 * ModelBehavior found on or above a collider tagged "Hero". A touch that starts on a hero stores
 * that ModelBehavior in model, each touch-down event rotates it, and touch-up clears it. Handlers
 * are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;

namespace Zenlavio.Hero {
  public class InputHeroControl : MonoBehaviour {
    private ModelBehavior model;


    #region Unity周期
    void OnEnable() {
      EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
      EasyTouch.On_TouchStart += EasyTouch_On_DragStart;
      EasyTouch.On_TouchDown += EasyTouch_On_Drag;
      EasyTouch.On_TouchUp += EasyTouch_On_DragEnd;
    }

    void OnDisable() {
      EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
      EasyTouch.On_TouchStart -= EasyTouch_On_DragStart;
      EasyTouch.On_TouchDown -= EasyTouch_On_Drag;
      EasyTouch.On_TouchUp -= EasyTouch_On_DragEnd;
    }
    #endregion

    #region 触摸回调
    private void EasyTouch_On_DragEnd(Gesture gesture) {
      model = null;
    }

    private void EasyTouch_On_Drag(Gesture gesture) {
      if (model != null) {
        // Rotation is driven only by the horizontal part of the finger's movement since the
        // previous touch event.
        model.Rotate(gesture.deltaPosition.x);
      }
    }

    private void EasyTouch_On_DragStart(Gesture gesture) {
      GameObject goHero = SelectHero(gesture.position);
      if (goHero == null) {
        return;
      }
      model = goHero.GetComponentInParent<ModelBehavior>();
    }

    private void EasyTouch_On_SimpleTap(Gesture gesture) {
      GameObject goHero = SelectHero(gesture.position);
      if (goHero == null) {
        return;
      }

      model = goHero.GetComponentInParent<ModelBehavior>();
      if (model == null) {
        return;
      }
      model.ClickBehavior();
    }
    #endregion

    private GameObject SelectHero(Vector2 pos) {
      Ray ray = UICamera.currentCamera.ScreenPointToRay(pos);
      RaycastHit hit;
      // The mask has only the NGUI layer's bit set, so colliders on other layers are ignored.
      if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("NGUI"))) {
        if (hit.collider.tag == "Hero") {
          return hit.collider.gameObject;
        }
      }
      return null;
    }
  }
}
