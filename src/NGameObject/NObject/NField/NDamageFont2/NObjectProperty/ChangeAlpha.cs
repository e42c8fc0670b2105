/*
 * Writes a Damage's alpha: 1 before the start time, then a linear fall toward 0 over the window,
 * and 0 on Destroy. Init resets all timing, so one instance can serve each recycled Damage.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;

namespace NGameObject.NObject.NField.NDamageFont2.NObjectProperty
{
    public class ChangeAlpha : IAction
    {
        float startTime;
        float duration;

        public ChangeAlpha() { }

        public void Init(float standardTime, Alpha xmlData)
        {
            startTime = standardTime + xmlData.StartTime;
            duration = xmlData.EndTime - xmlData.StartTime;
        }

        public void Destroy(Damage damage)
        {
            damage.color.a = 0f;
         
        }

        public void Update(Damage damage)
        {
            float value = 1.0f;
            float moveTime = (Time.time - startTime);
            if ( 0 <= moveTime)
            {
                // E.g. StartTime 0.2 and EndTime 0.7: at 0.45 s after the damage's start, moveTime
                // is 0.25 and the ratio 0.5, so alpha is 0.5.
                var ratio = moveTime / duration;
                value = 1.0f - ratio;
            }

            damage.color.a = value;
        }
    }
}
