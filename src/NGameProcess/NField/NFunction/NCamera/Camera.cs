/*
 * Two states drive the shared field camera reached through Static.Instance.Field.Camera: Shake
 * bobs its base offset vertically, and Zoom dips its field of view and brings it back. The caller
 * runs Update once per frame. Update applies the change, then advances elapsed time by
 * Time.deltaTime. It reports finish once the elapsed time passes the state's length. Finish
 * restores the camera: Shake puts back the offset it captured when it was constructed, and Zoom
 * restores the fixed size.
 */
using UnityEngine;
using NGameObject.NObject;
using IState = NGameObject.NObject.NField.Camera.IState;
using ESort = NGameObject.NObject.NField.Camera.ESort;

namespace NGameProcess.NField.NFunction.NCamera
{
    internal class Shake : IState
    {
        public Shake(float timeLength) 
        { 
            this.timeLength = timeLength;
            currentTime = 0;
            originOffset = Static.Instance.Field.Camera.BaseOffset;
        }

        public ESort Sort { get { return ESort.Battle; } }

        public void Finish()
        {
            var camera = Static.Instance.Field.Camera;
            camera.BaseOffset = originOffset;
        }

        public void Update(out bool finish)
        {
            if (currentTime > timeLength)
            {
                finish = true;
                return;
            }

            finish = false;

            var rate = currentTime / Client.Announce.Camera._shakeTick;

            // Negating only in even tick intervals, then taking C#'s sign-keeping remainder, ramps
            // the offset from 0 toward -1 in even ticks and from 0 toward +1 in odd ones; with a
            // 0.1 tick, time 0.05 gives -0.5 and time 0.15 gives +0.5.
            if (Mathf.FloorToInt(rate) % 2 == 0)
                rate *= -1;

            rate %= 1;

            var camera = Static.Instance.Field.Camera;
            var offset = (Vector3)camera.BaseOffset;
            offset.y = originOffset.y + rate * Client.Announce.Camera._shakeRange;
            camera.BaseOffset = offset;

            currentTime += Time.deltaTime;
        }        

        System.Single timeLength;
        System.Single currentTime;
        Vector3 originOffset;
    }

    internal class Zoom : IState
    {
        const float FIELD_CAMERA_SIZE = 240.0f;
        const float FAST = 30.0f;

        public Zoom(float rate, float timeLength)
        {
            this.rate = rate;
            this.timeLength = timeLength;
            currentTime = 0.0f;
            fov = FIELD_CAMERA_SIZE;
        }

        public ESort Sort { get { return ESort.Zoom; } }

        public void Finish()
        {
            var camera = Static.Instance.Field.Camera;
            camera.FOV = FIELD_CAMERA_SIZE;
        }

        public void Update(out bool finish)
        {
            if (currentTime > timeLength)
            {
                finish = true;
                return;
            }

            finish = false;

            var camera = Static.Instance.Field.Camera;
            var normalize = currentTime / timeLength;
            var value = 0.0f;
            // The field of view falls linearly from 240 to 210 until normalize reaches rate, then
            // climbs back to 240 at the end; with rate 0.25, normalize 0.125 and 0.625 both give
            // 225.
            if (normalize < rate)
            {
                value = FIELD_CAMERA_SIZE - FAST * (normalize / rate);
            }
            else
            {
                value = FIELD_CAMERA_SIZE - FAST * (1.0f - (normalize - rate) / (1.0f - rate));
            }
            camera.FOV = value;
            currentTime += Time.deltaTime;
        }

        System.Single currentTime;
        System.Single timeLength;
        System.Single rate;
        System.Single fov;
    }
}
