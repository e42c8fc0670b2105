/*
 * Starts the title scene. Start bundles the title's Constructor.Create, Destructor.Destroy and the
 * three Updater callbacks into one SceneEvent. It then posts that event through
 * Scene.PostToChangeScene.
 */
using System.IO;
using UnityEngine;

namespace NGameProcess
{
    namespace NTitle
    {
        static internal class Facade
        {
            static public void Start()
            {
                // The delegates follow the SceneEvent constructor's order: create, destroy,
                // update, fixed update, late update.
                NBase.NObject.SceneEvent scene =
                    new NBase.NObject.SceneEvent(
                        new NBase.NObject.SceneDelegate.Create(NGameProcess.NTitle.NStatic.Constructor.Create),
                        new NBase.NObject.SceneDelegate.Destroy(NGameProcess.NTitle.NStatic.Destructor.Destroy),
                        new NBase.NObject.SceneDelegate.Update(NGameProcess.NTitle.NStatic.Updater.Update),
                        new NBase.NObject.SceneDelegate.FixedUpdate(NGameProcess.NTitle.NStatic.Updater.FixedUpdate),
                        new NBase.NObject.SceneDelegate.LateUpdate(NGameProcess.NTitle.NStatic.Updater.LateUpdate)
                        );

                NBase.NProcess.Scene.PostToChangeScene(scene);
            }
        }
    }
}
