/*
 * Stores curve presets keyed by keyIndex in a ScriptableObject and turns one into a list of path
 * points. Load reads the asset from Resources into a static field, and GetItem searches its list.
 * ConvertAniCurveToPoint samples a preset's curve between a start and an end, raising each sample
 * vertically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenBulletData : ScriptableObject
{
    [Serializable]
    public class Item
    {
        public Item() { }

        public int keyIndex;
        public string desc;

        public LeanTweenType tweenType = LeanTweenType.linear;

        public AnimationCurve curvePoint;
        public float offSetPosY;
        public int pointCount = 10;

        /// <summary>
        /// Copies every field except keyIndex; the curve is rebuilt from its keys so the two items
        /// do not share one AnimationCurve.
        /// </summary>
        public void Clone(ref Item dest)
        {
            dest.desc = this.desc;
            dest.tweenType = this.tweenType;
            dest.curvePoint = new AnimationCurve(this.curvePoint.keys);
            dest.offSetPosY = this.offSetPosY;
            dest.pointCount = this.pointCount;
        }
    }

    public List<Item> m_lstItem = new List<Item>();

    private static TweenBulletData s_data;
    private static readonly string s_strDataPath = "ScriptableObject/TweenBulletData";

    public static TweenBulletData data { get { return s_data; } }

    /// <summary>
    /// Must run before GetItem, which returns null while no data is loaded.
    /// </summary>
    public static void Load()
    {
        s_data = Resources.Load(s_strDataPath, typeof(TweenBulletData)) as TweenBulletData;
    }

    public static Item GetItem(int keyIndex)
    {
        if (data != null && data.m_lstItem != null)
        {
            Item obj = null;
            for (int i = 0; i < data.m_lstItem.Count; i++)
            {
                obj = data.m_lstItem[i];
                if (obj == null)
                    continue;

                // With duplicate keys, the first match in list order wins.
                if (keyIndex == obj.keyIndex)
                    return obj;
            }
        }

        return null;
    }

    public static Vector3[] ConvertAniCurveToPoint(Vector3 start, Vector3 end, int keyIndex)
    {
        List<Vector3> pointList = new List<Vector3>();
        // Start and end are each added twice; with no preset or a pointCount of 0, the result is
        // just start, start, end, end.
        pointList.Add(start);
        pointList.Add(start);


        Item item = GetItem(keyIndex);
        if (item != null && 0 < item.pointCount)
        {
            Vector3 dir = end - start;
            float dist = Vector3.Distance(end, start);

            // With pointCount 10, t takes 0, 0.1 ... 0.9; t = 1 is not sampled, and end is
            // appended afterwards.
            float dataSampling = 1.0f / item.pointCount;
            float t = 0;
            float v = 0;

            Vector3[] extraPoint = new Vector3[item.pointCount];
            for (int i = 0; i < item.pointCount; i++)
            {
                t = dataSampling * i;
                v = item.curvePoint.Evaluate(t);

                // Each point is the straight-line position at t plus the curve value times
                // offSetPosY upward: start (0,0,0), end (100,0,0), t 0.5, value 1 and offset 50
                // give (50,50,0).
                extraPoint[i] = start + dir.normalized * dist * t + Vector3.up * (v * item.offSetPosY);
            }

            pointList.AddRange(extraPoint);
        }
        pointList.Add(end);
        pointList.Add(end);

        return pointList.ToArray();
    }
}
