/*
 * Points a UI arrow at a target object by following its local position plus an offset and turning
 * the arrow about its z axis to suit the screen edge or corner it sits near. Assigning TargetGo
 * switches the arrow on or off, Update moves it, and Reposition picks one of eight angles from
 * margins that Awake works out.
 */
using UnityEngine;
using Zenlavio.UI;

namespace Zenlavio
{
    namespace NewHand
    {
        public class ArrowAutoRotation : MonoBehaviour
        {
            private GameObject _targetGo;
            /// <summary>
            /// Setting a non-null target activates the arrow and resets offset to zero, so any
            /// offset has to be assigned after TargetGo, not before.
            /// </summary>
            public GameObject TargetGo
            {
                set
                {
                    _targetGo = value;
                    if (_targetGo != null)
                    {
                        gameObject.SetActive(true);
                        offset = Vector2.zero;
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                get
                {
                    return _targetGo;
                }
            }


            public Vector2 offset
            {
                set;
                get;
            }

            float yMax;
            float xMax;
            /// <summary>
            /// Margins in screen pixels: within xMin of the left or right edge, or within yMin of
            /// the bottom or top, the arrow counts as near that side.
            /// </summary>
            float xMin = 60;
            float yMin = 110;
            void Awake()
            {
                // Screen size is read only here, so the margins keep their start values after a
                // resolution change; on a 1280x720 screen xMax is 1220 and yMax is 610.
                xMax = Screen.width - xMin;
                yMax = Screen.height - yMin;
            }

            void Update()
            {
                if (_targetGo == null)
                {
                    gameObject.SetActive(false);
                    return;
                }

                // Skips both the move and the screen-space check while the arrow already sits at
                // the target plus offset.
                if (transform.localPosition == _targetGo.transform.localPosition + (Vector3)offset)
                {
                    return;
                }

                transform.localPosition = _targetGo.transform.localPosition + (Vector3)offset;
                Reposition();
            }

            void Reposition()
            {
                // Screen points start at the bottom-left, so y below yMin means the bottom strip;
                // a point at (30, 50) falls in the left column and bottom row and gets -45
                // degrees.
                Vector2 _screenPoint = UIMgr.instance.uiCamera.WorldToScreenPoint(transform.position);

                if (_screenPoint.x < xMin)
                {
                    if (_screenPoint.y < yMin)
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));
                    }
                    else if (_screenPoint.y > yMax)
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -135));

                    }
                    else
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    }
                }
                else if (_screenPoint.x > xMax)
                {
                    if (_screenPoint.y < yMin)
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
                    }
                    else if (_screenPoint.y > yMax)
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 135));
                    }
                    else
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    }
                }
                else
                {
                    // In the middle column only the top strip turns the arrow to 180 degrees; the
                    // bottom strip and the centre both keep rotation zero.
                    if (_screenPoint.y > yMax)
                    {
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    }
                    else
                    {
                        transform.localRotation = Quaternion.Euler(Vector3.zero);
                    }
                }
            }
        }
    }
}
