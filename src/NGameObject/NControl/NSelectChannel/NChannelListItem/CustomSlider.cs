/*
 * A stepped gauge that turns each configured segment on or off by comparing a ratio, as a whole
 * percent, with that segment's threshold.
 */
using System.Collections.Generic;

using Swift;

using UnityEngine;

namespace NGameObject.NControl.NSelectChannel.NChannelListItem
{
    public class CustomSlider : MonoBehaviour
    {
        [System.Serializable]
        public class Gauge
        {
            public GameObject GameObj = null;
            public int MaxPercent = 0;
        }

        public List<Gauge> ListGauge = null;

        public void SetValue(float ratio)
        {
            // An empty list returns early. The loop below needs ListGauge assigned and every
            // GameObj set.
            if (this.ListGauge.Count == 0)
            {
                return;
            }

            // The ratio is scaled and then truncated. Example: 0.349 gives 34, so a segment with
            // MaxPercent 35 stays off and one with 30 turns on. A ratio of 1 or more turns on
            // every segment with a threshold of 100 or less.
            int percent = (int)(ratio * 100);

            foreach (Gauge gauge in this.ListGauge)
            {
                float iPercent = (float)gauge.MaxPercent;
                if (percent >= iPercent)
                {
                    gauge.GameObj.SetActive(true);
                }
                else
                {
                    gauge.GameObj.SetActive(false);
                }
            }
        }
    }
}
