/*
 * Calls ClickBehavior on a tapped hero model. Each EasyTouch tap casts a ray from myCamera against
 * the Default layer. If the hit collider is tagged "Hero", the ModelBehavior on it or its nearest
 * parent is clicked. myCamera must be assigned.
 */
using Zenlavio.Hero;
using UnityEngine;


public class InputControl : MonoBehaviour {

    private ModelBehavior model;
    public Camera myCamera;

    void OnEnable() {
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    void OnDisable() {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }

    private void EasyTouch_On_SimpleTap(Gesture gesture) {
        GameObject goHero = SelectHero(gesture.position);
        if (goHero == null) {
            return;
        }

        model = goHero.GetComponentInParent<Zenlavio.Hero.ModelBehavior>();
        if (model == null) {
            return;
        }
        model.ClickBehavior();

    }


    private GameObject SelectHero(Vector2 pos) {
        Ray ray = myCamera.ScreenPointToRay(pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Default"))) {
            // Draws a one-unit debug line along the ray in the Scene view; it does not affect
            // selection.
            Debug.DrawRay(ray.origin, ray.direction, Color.green);
            if (hit.collider.tag == "Hero") {
                return hit.collider.gameObject;
            }
        }
        return null;
    }
}
