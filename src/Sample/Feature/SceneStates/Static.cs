/*
 * Holds one shared Login and one shared Field instance, so every switch to a state reuses the same
 * object instead of creating one.
 */
namespace Sample.Feature.SceneStates {
    internal static class Static {
        #region memeber variables
        private static Login login = new Login();
        private static Field field = new Field();
        #endregion

        #region properties
        public static Login Login {
            get {
                return Static.login;
            }
        }
        public static Field Field {
            get {
                return Static.field;
            }
        }
        #endregion


    }
}
