/*
 * On first use, creates a GameObject named Scene carrying the Scene component and hands out that
 * single component.
 */
namespace Sample.Feature {
    internal static class Static {
        #region memeber variables
        private static Scene scene = new UnityEngine.GameObject("Scene").AddComponent<Scene>();
        #endregion

        #region properties
        public static Scene Scene {
            get {
                return Static.scene;
            }
        }

        #endregion
    }
}
