/*
 * Advances the logo state each frame by calling the current state's OnUpdate and storing the
 * returned state when it differs.
 */
namespace NGameProcess.NLogo.NStatic
{
    static class Updater
    {
        public static void Update()
        {
            var state = NGameObject.NObject.Static.Instance.Logo.State;

            if (null == state)
                return;

            var newState = state.OnUpdate();

            // A null result is stored too, after which later updates return early.
            if (state != newState)
                NGameObject.NObject.Static.Instance.Logo.State = newState;
        }

        public static void FixedUpdate()
        {
        }

        public static void LateUpdate()
        {
        }
    }
}
