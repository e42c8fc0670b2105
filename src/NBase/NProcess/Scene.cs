/*
 * Only records the requested scene as pending. Updater.Update performs the switch once the old
 * scene is released and the resource releasers are idle.
 */
namespace NBase.NProcess
{
    using NBase.NObject;
    using UnityEngine;

    internal static class Scene
    {
        public static void PostToChangeScene(SceneEvent sceneEvent)
        {
            Static.Instance.AfterSceneEvent = sceneEvent;
        }
    }
}
