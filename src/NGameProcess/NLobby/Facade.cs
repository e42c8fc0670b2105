/*
 * Starts the lobby by posting a scene change to the scene process. The scene event bundles the
 * lobby's constructor, destructor and update, fixed-update and late-update callbacks.
 */
using NGameProcess.NLobby.NStatic;

namespace NGameProcess.NLobby
{
    internal static class Facade
    {
        public static void Start()
        {
            NBase.NProcess.Scene.PostToChangeScene(
                new NBase.NObject.SceneEvent(
                    new NBase.NObject.SceneDelegate.Create(Constructor.Create),
                    new NBase.NObject.SceneDelegate.Destroy(Destructor.Destroy),
                    new NBase.NObject.SceneDelegate.Update(Updater.Update),
                    new NBase.NObject.SceneDelegate.FixedUpdate(Updater.FixedUpdate),
                    new NBase.NObject.SceneDelegate.LateUpdate(Updater.LateUpdate))
                );
        }
    }
}
