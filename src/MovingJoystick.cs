/*
 * Holds a joystick's name, axis and value; Axis2Angle measures the axis heading from +Y toward +X,
 * so (1,0) gives 90 degrees.
 */
using UnityEngine;

public class MovingJoystick {
    public string joystickName;
    public Vector2 joystickAxis;
    public Vector2 joystickValue;
    public EasyJoystick joystick;

    public float Axis2Angle(bool inDegree = true) {
        float angle = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
        if (inDegree) {
            return angle * Mathf.Rad2Deg;
        } else {
            return angle;
        }
    }
}
