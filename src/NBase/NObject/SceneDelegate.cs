/*
 * Delegate signatures for a scene's factory, its teardown, and its per-frame, fixed-step and late
 * update callbacks.
 */
using UnityEngine;

namespace NBase.NObject
{
    public class SceneDelegate
    {
        public delegate IScene Create();
        public delegate void Destroy();
        public delegate void Update();
        public delegate void FixedUpdate();
        public delegate void LateUpdate();
    }
}
