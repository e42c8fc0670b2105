/*
 * Writes a Damage's animated offset each frame: zero before the start time, then x grows with the
 * square and y with the square root of the time ratio, scaled by the damage's parent scale. The
 * side is chosen at random in each Init.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;

namespace NGameObject.NObject.NField.NDamageFont2.NObjectProperty
{
    public class ChangePosition : IAction
    {
        float startTime;
        float duration;
        Vector2 moveValue;
        bool isRight;

        public ChangePosition() {}

        public void Init(float standardTime, Position xmlData)
        {
            startTime = standardTime + xmlData.StartTime;
            duration = xmlData.EndTime - xmlData.StartTime;
            moveValue = new Vector2(xmlData.MoveX, xmlData.MoveY);
            // Picked again on every Init, so a recycled Damage can drift to the other side.
            isRight = Random.Range(0, 2) == 0 ? true : false;
        }

        public void Destroy(Damage damage)
        {
        }

        public void Update(Damage damage)
        {
            float moveTime = (Time.time - startTime);
            // Reset each update, so no earlier offset is left before the start time.
            damage.movedPos = Vector3.zero;
            if (0 <= moveTime)
            {
                var ratio = moveTime / duration;

                var moveX = moveValue.x * GetSquaredRatio(ratio);
                var moveY = moveValue.y * GetRootRatio(ratio);
                var result = isRight ? moveX : -moveX;

                // E.g. MoveX 30, MoveY 40, ratio 0.25 and parentScale 2 give x ±3.75 and y 40.
                damage.movedPos = new Vector3(result, moveY) * damage.parentScale;
            }
        }

        float GetSquaredRatio(float timeRatio)
        {
            return timeRatio * timeRatio;
        }

        float GetRootRatio(float timeRatio)
        {
            return Mathf.Sqrt(timeRatio);
        }
    }
}
