/*
 * Writes a Damage's localScale: from the initial size to the maximum over the first half of the
 * window, then from the maximum to the minimum over the second. All sizes are multiplied by the
 * global scale in Init. Outside the window the last value is repeated.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;

namespace NGameObject.NObject.NField.NDamageFont2.NObjectProperty 
{
    public class ChangeScale : IAction
    {
        float startTime;
        float duration;
        float initScale;
        float minScale;
        float maxScale;
        float lastScale;

        public ChangeScale() { }

        public void Init(float standardTime, Scale xmlData, float globalScale)
        {
            startTime = standardTime + xmlData.StartTime;
            duration = xmlData.EndTime - xmlData.StartTime;
            initScale = xmlData.InitSize * globalScale;
            minScale = xmlData.MinSize * globalScale;
            maxScale = xmlData.MaxSize * globalScale;
            // Seeded with the initial size, so frames before the start time show that size.
            lastScale = initScale;
        }

        public void Destroy(Damage damage)
        {
        }

        public void Update(Damage damage)
        {
            float scale = lastScale;
            var gapTime = (Time.time - startTime);
            if (0 <= gapTime)
            {
                if (gapTime < (duration * 0.5f))
                {
                    var ratio = gapTime / (duration * 0.5f);
                    scale = Mathf.Lerp(initScale, maxScale, ratio);
                }
                else if (gapTime < duration)
                {
                    // E.g. duration 0.8 and gap 0.6 give (0.6 - 0.4) / 0.4 = 0.5; with maximum 1.4
                    // and minimum 1.0 the scale is 1.2.
                    var ratio = (gapTime - (duration * 0.5f)) / (duration * 0.5f);
                    scale = Mathf.Lerp(maxScale, minScale, ratio);
                }
            }


            damage.localScale = scale;
            // Kept so that after the window the last value computed inside it is held.
            lastScale = scale;

        }
    }
}
