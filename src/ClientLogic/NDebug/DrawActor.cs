/*
 * Shows one rectangle for an actor, using an instance of the DebugRectDrawer prefab loaded from
 * Resources. Initialize must run first, because `_debugRect` stays null until then, and the
 * GameObject property and Draw use it without a check. Draw moves the rectangle only while its
 * object is active. SetActive and IsActive turn that object on and off and report its state, and
 * both return harmlessly when `_debugRect` is null.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ClientLogic.NDebug
{
    public class DrawActor : IDraw
    {
        private DebugRectDrawer _debugRect = null;

        public bool IsOn { get; set; }
        public GameObject GameObject { get { return _debugRect.gameObject; } }

        public void Initialize(Color color, string name)
        {
            // Loads the prefab from "Debug/DebugRectDrawer" and instantiates a copy. The cast
            // fails if that asset has no DebugRectDrawer.
            _debugRect = (DebugRectDrawer)Object.Instantiate(Resources.Load("Debug/DebugRectDrawer", typeof(DebugRectDrawer)));
            _debugRect.Initialize(color);
            _debugRect.name = name;
        }

        // Dispose
        public void Terminate()
        {
            // Destroys the whole drawer object and its component. Nulling the field afterwards
            // makes IsActive return false and SetActive do nothing.
            Object.Destroy(_debugRect.gameObject);
            Object.Destroy(_debugRect);
            _debugRect = null;
        }

        public void Draw(float radius, float height, Vector3 position)
        {
            // Inactive rectangles keep their last position, so turning one back on shows where it
            // was last drawn.
            if (_debugRect.gameObject.activeSelf)
            {
                _debugRect.Draw(radius, height, position);
            }
        }

        public void Draw()
        {
            if (!IsOn)
            {
                return;
            }
        }

        /// <summary>
        /// Returns false when no drawer exists, either before Initialize or after Terminate.
        /// </summary>
        public bool IsActive()
        {
            if (null != _debugRect)
            {
                return _debugRect.gameObject.activeSelf;
            }
            return false;
        }

        public void SetActive(bool isActive)
        {
            if (null != _debugRect)
            {
                _debugRect.gameObject.SetActive(isActive);
            }
        }
    }
}
