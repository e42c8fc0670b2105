/*
 * Wraps the field camera. It keeps at most one active camera effect per ESort in the camera's
 * StateTree, records offsets between the camera and a look point, clamps a camera position inside
 * the map and forwards post-effect requests to the camera object. Every method acts on
 * NGameObject.NObject.Static.Instance.Field.Camera.
 */
namespace NGameProcess.NField.NFunction
{
    internal static class Camera
    {
        /// <summary>
        /// A new state replaces any running state of the same Sort: the old state is finished and
        /// removed first, so the tree never holds two states for one Sort and the old effect is
        /// ended rather than left running.
        /// </summary>
        private static void AddState(NGameObject.NObject.NField.Camera.IState state)
        {
            NGameObject.NObject.NField.Camera.IState data;
            bool result = NGameObject.NObject.Static.Instance.Field.Camera.StateTree.TryGetValue(state.Sort, out data);
            if (true == result)
            {
                data.Finish();
                NGameObject.NObject.Static.Instance.Field.Camera.StateTree.Remove(state.Sort);
            }

            NGameObject.NObject.Static.Instance.Field.Camera.StateTree.Add(state.Sort, state);
        }

        /// <summary>
        /// Each call replaces any earlier state that has the same Sort value, through AddState.
        /// </summary>
        public static void Zoom(float rate, float timeLength)
        {
            AddState(new NGameProcess.NField.NFunction.NCamera.Zoom(rate, timeLength));
        }

        public static void Shake(float timeLength)
        {
            AddState(new NGameProcess.NField.NFunction.NCamera.Shake(timeLength));
        }

        /// <summary>
        /// Ends and removes the state of the given sort, and does nothing when none is running.
        /// </summary>
        public static void ForceFinish(NGameObject.NObject.NField.Camera.ESort sort)
        {
            if (false == NGameObject.NObject.Static.Instance.Field.Camera.StateTree.ContainsKey(sort))
            {
                return;
            }

            NGameObject.NObject.Static.Instance.Field.Camera.StateTree[sort].Finish();
            NGameObject.NObject.Static.Instance.Field.Camera.StateTree.Remove(sort);
        }

        /// <summary>
        /// Stores the camera position minus the look target's position as Offset and sets
        /// RevisionOffset; the Vector2 cast keeps only the target's x and y.
        /// </summary>
        public static void GetOffsetBetweenCameraToLook()
        {
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.Offset = camera.Position - (UnityEngine.Vector2)camera.LookTarget.transform.position;
            camera.RevisionOffset = true;
        }

        /// <summary>
        /// Works like the overload above, but measures from the given point instead of the look
        /// target.
        /// </summary>
        public static void GetOffsetBetweenCameraToLook(UnityEngine.Vector2 position)
        {
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.Offset = camera.Position - position;
            camera.RevisionOffset = true;
        }

        /// <summary>
        /// Clamps the camera position inside the map. X bounds use size*width/height, and the lower
        /// x bound gets a further 32. Y bounds use size, the half height. An axis is clamped only
        /// when the map is larger than the pixel size given for it.
        /// </summary>
        public static void CalcBoundary(
            float orthographicSize,
            float pixelWidth,
            float pixelHeight,
            ref UnityEngine.Vector3 cameraPosition)
        {

            UnityEngine.Vector2 mapSize = NGameObject.NObject.Static.Instance.Field.World.MapSize;

            // The aspect ratio comes from UnityEngine.Screen, not from pixelWidth and pixelHeight.
            // Example: a 2000 x 1000 map with size 360 on a 1280 x 720 screen gives a half width
            // of 640, so x stays in 672..1360 and y stays in 360..640.
            UnityEngine.Vector2 max_border = new UnityEngine.Vector2(
                mapSize.x - (orthographicSize * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height)),
                mapSize.y - orthographicSize);

            UnityEngine.Vector2 min_border = new UnityEngine.Vector2(
                orthographicSize * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height) + 32,
                orthographicSize);

            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;

            // A positive CameraOffset.y lowers the upper y bound by that amount, so an offset of
            // 50 makes it 590 in the example above; a negative offset is added to the lower bound
            // and lowers it.
            if (0f < camera.CameraOffset.y)
            {
                max_border.y -= camera.CameraOffset.y;
            }
            else
            {
                min_border.y += camera.CameraOffset.y;
            }

            if (mapSize.x > pixelWidth)
            {
                // Min runs before Max, so if the two bounds cross, the lower bound wins.
                cameraPosition.x = System.Math.Min(cameraPosition.x, max_border.x);
                cameraPosition.x = System.Math.Max(cameraPosition.x, min_border.x);
            }

            if (mapSize.y > pixelHeight)
            {
                cameraPosition.y = System.Math.Min(cameraPosition.y, max_border.y);
                cameraPosition.y = System.Math.Max(cameraPosition.y, min_border.y);
            }
        }


        public static void OnEnterPostFxGray(float fadeTime)
        {
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.OnEnterPostFxGray(fadeTime);
        }

        /// <summary>
        /// A null or empty texture path skips the mask effect entirely.
        /// </summary>
        public static void OnEnterPostFxMask(float fadeTime, string texturePath)
        {
            if (string.IsNullOrEmpty(texturePath))
            {
                return;
            }
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.OnEnterPostFxMask(fadeTime, texturePath);
        }

        public static void OnLeavePostFx(ClientLogic.Fx.IPostFx.EPostFx ePostFx, float fadeTime)
        {
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.OnLeavePostFx(ePostFx, fadeTime);
        }

        public static void OnLeavePostFxAll(float fadeTime)
        {
            NGameObject.NObject.NField.Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
            camera.OnLeavePostFxAll(fadeTime);
        }
    }
}
