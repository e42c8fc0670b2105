/*
 * Spawns and tracks connector lines between two map objects. AddLine copies the Line template
 * under this transform, centres it between the two objects, turns it toward the second and sizes
 * it to their distance. Clear destroys every line that AddLine has added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class LineContainer : MonoBehaviour
    {
        /// <summary>
        /// Template that AddLine clones; the template itself is never added to the list.
        /// </summary>
        public Line Line;

        private List<global::NGameObject.NControl.NFieldMap.Line> list = new global::System.Collections.Generic.List<Line>();

        public void Clear()
        {
            // Removes entries from the front until the list is empty; each entry leaves the list
            // at once, while Unity destroys the object at the end of the frame.
            while (list.Count != 0)
            {
                {
                    UnityEngine.Object.Destroy(list[0].gameObject);
                }
                {
                    list.RemoveAt(0);
                }
            }
        }

        public global::NGameObject.NControl.NFieldMap.Line AddLine(UnityEngine.GameObject from, UnityEngine.GameObject to)
        {
            global::NGameObject.NControl.NFieldMap.Line line = UnityEngine.Object.Instantiate(this.Line);
            {
                // Assigning parent this way keeps the world transform, so the local scale is reset
                // to one afterwards.
                line.transform.parent = transform;
            }
            {
                line.transform.localScale = UnityEngine.Vector3.one;
            }
            {
                // Example: from (0,0) and to (30,40) put the line at (15,20), turned about 53.13
                // degrees, with width 50.
                line.transform.localPosition = (from.transform.localPosition + to.transform.localPosition) / 2F;
            }
            {
                line.transform.localEulerAngles = new UnityEngine.Vector3(0F, 0F, getAngle(from.transform.localPosition.x, from.transform.localPosition.y, to.transform.localPosition.x, to.transform.localPosition.y));
            }

            // The distance includes z, while the angle uses only x and y; the width is truncated,
            // so 49.9 becomes 49.
            float distance = UnityEngine.Vector3.Distance(from.transform.localPosition, to.transform.localPosition);
            {
                line.SetSize((int)distance);
            }
            {
                this.list.Add(line);
            }

            return line;
        }

        /// <summary>
        /// Atan2 gives the direction from the first point to the second, between -180 and 180
        /// degrees; straight up is 90 and straight left is 180.
        /// </summary>
        private float getAngle(float x1, float y1, float x2, float y2)
        {
            float dx = x2 - x1;
            float dy = y2 - y1;

            float radian = UnityEngine.Mathf.Atan2(dy, dx);

            // rad => deg
            float degree = radian * UnityEngine.Mathf.Rad2Deg;

            return degree;
        }
    }
}
