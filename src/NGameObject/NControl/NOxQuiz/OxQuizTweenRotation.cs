/*
 * Rotation tween that Vector3.Slerp-interpolates the from and to Euler angles, then applies the
 * result as local rotation.
 */
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizTweenRotation : TweenRotation
    {
        protected override void OnUpdate(float factor, bool isFinished) { cachedTransform.localRotation = Quaternion.Euler(Vector3.Slerp(from, to, factor)); }
    }
}
