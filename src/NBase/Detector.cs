/*
 * Picks the agents under a screen point for the handler set in the agent Static. It converts the
 * point to world space and tests every active agent in the logic container against a box that
 * combines the handler's collider size with a fixed 60 by 90 agent area. The hits are ordered by
 * horizontal distance, and at most the handler's maximum count of handles goes to OnDetect.
 * Nothing is reported when no handler is set, when the handler refuses detection, or when no agent
 * is hit.
 */
using NGameObject.NObject.NField;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            namespace NAgent
            {
                public class Detector
                {
                    /// <summary>
                    /// Maps each handle to its horizontal distance for the current call. It is
                    /// static and cleared at the start of each detection, and Add throws if the
                    /// same handle appears twice.
                    /// </summary>
                    static SortedDictionary<uint, float> _dicDistanceHandle = new SortedDictionary<uint, float>();

                    public static void Detect(Vector3 screenPosition)
                    {
                        if (Static.Instance.Handler == null)
                        {
                            return;
                        }

                        if (!Static.Instance.Handler.CanDetect())
                        {
                            return;
                        }

                        _dicDistanceHandle.Clear();
                        Vector3 worldPosition;
                        Static.Instance.Handler.ScreenToWorldPoint(screenPosition, out worldPosition);
                        float clickwidth = Static.Instance.Handler.GetColliderWidth();
                        float clickheight = Static.Instance.Handler.GetColliderHeight();
                        int count = Static.Instance.Handler.GetMaxCount();


                        float halfWidth = clickwidth * 0.5f;
                        float halfHeight = clickheight * 0.5f;
                        float width = 60f;
                        float height = 90f;
                        var it = Logic.NFeature.NAgent.Static.Container.GetEnumerator(); 
                        while (it.MoveNext())
                        {
                            var kv = it.Current;
                            Logic.NFeature.IAgent logic = kv.Value; 
                            if (null == logic || kv.Value.Pair == null)
                                continue;
                            Agent agent = kv.Value.Pair as Agent;

                            if (!agent.gameObject.activeInHierarchy)
                            {
                                continue;
                            }

                            float halfRange = width * 0.5f;
                            float halfRangeHeight = height * 0.5f;
                            // The test adds half extents together: with a collider width of 20,
                            // the x limit is 10 + 30 = 40 world units between the touch and the
                            // agent.
                            float real_x_distance = halfWidth + halfRange;
                            float real_y_distance = halfHeight + halfRangeHeight;

                            float x_distance = Mathf.Abs(worldPosition.x - agent.transform.position.x);
                            // Subtracting half of the 90 height puts the centre of the agent's box
                            // 45 units above its transform position, so the area extends upward
                            // from the agent's origin.
                            float y_distance = Mathf.Abs(worldPosition.y - agent.transform.position.y - halfRangeHeight);

                            if (x_distance <= real_x_distance && y_distance <= real_y_distance)
                            {
                                _dicDistanceHandle.Add(logic.Handle, x_distance);
                            }
                        }
                        if (_dicDistanceHandle.Count == 0)
                        {
                            return;
                        }

                        // Orders by distance. The source is already sorted by handle, so agents at
                        // equal distances keep ascending handle order.
                        var ordered = from key in _dicDistanceHandle orderby key.Value select key;

                        Dictionary<uint, float> dicSortedHandle = ordered.ToDictionary(x => x.Key, x => x.Value);

                        List<uint> listHandle = dicSortedHandle.Keys.ToList<uint>();

                        // Keeps only the nearest count handles: with 5 hits and a count of 3, the
                        // 2 entries from index 3 onward are dropped.
                        if (listHandle.Count >= count)
                        {
                            listHandle.RemoveRange(count, listHandle.Count - count);
                        }

                        Static.Instance.Handler.OnDetect(listHandle);
                    }
                }
            }
        }
    }
}
