/*
 * Bundles one scene's five callbacks into a single value, fixed at construction and exposed
 * through read-only properties.
 */
using UnityEngine;

namespace NBase.NObject
{
    public class SceneEvent
    {
        private SceneDelegate.Create create;
        private SceneDelegate.Destroy destroy;
        private SceneDelegate.Update update;
        private SceneDelegate.FixedUpdate fixedUpdate;
        private SceneDelegate.LateUpdate lateUpdate;

        /// <summary>
        /// Each delegate is stored as given, with no null check, so a caller must test a property
        /// before invoking it.
        /// </summary>
        public SceneEvent(SceneDelegate.Create create,
                        SceneDelegate.Destroy destroy,
                        SceneDelegate.Update update,
                        SceneDelegate.FixedUpdate fixedUpdate,
                        SceneDelegate.LateUpdate lateUpdate)
        {
            this.create = create;
            this.destroy = destroy;
            this.update = update;
            this.fixedUpdate = fixedUpdate;
            this.lateUpdate = lateUpdate;
        }

        /// <summary>
        /// Returns the factory that produces the IScene; the other four properties return the
        /// lifecycle callbacks the same way.
        /// </summary>
        public SceneDelegate.Create Create
        {
            get
            {
                return this.create;
            }
        }
        public SceneDelegate.Destroy Destroy
        {
            get
            {
                return this.destroy;
            }
        }
        public SceneDelegate.Update Update
        {
            get
            {
                return this.update;
            }
        }
        public SceneDelegate.FixedUpdate FixedUpdate
        {
            get
            {
                return this.fixedUpdate;
            }
        }
        public SceneDelegate.LateUpdate LateUpdate
        {
            get
            {
                return this.lateUpdate;
            }
        }
    }
}
