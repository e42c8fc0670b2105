/*
 * Runs the per-tick work for the Update, FixedUpdate and LateUpdate stages, all through the
 * current scene held in NBase.NObject.Static.Instance. Update first moves forward any pending
 * scene change. It then ticks logic, the scene's managers in registration order, input, the scene
 * event, sound and several other updaters. FixedUpdate and LateUpdate do nothing while Scene is
 * null. When a scene exists, they walk the fixed and late lists that Window.TProxy.Regist filled.
 */
namespace NBase.NProcess
{
    using Common;
    using NBase;
    using NBase.NObject;
    using Sound;
    using Swift.Infra;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Updater
    {
        /// <summary>
        /// Releases the current scene when a change is pending but does not create the next one. A
        /// later Update then finds Scene null, skips its own release and goes on to the creation
        /// check.
        /// </summary>
        public static void UpdateNewScene()
        {
            if (NBase.NObject.Static.Instance.AfterSceneEvent != null && NBase.NObject.Static.Instance.SceneEvent != null && NBase.NObject.Static.Instance.Scene != null)
            {
                NBase.NObject.Static.Instance.Scene.Window.OnRelease();
                NBase.NObject.Static.Instance.SceneEvent.Destroy();
                NBase.NObject.Static.Instance.Scene = null;
            }
        }

        public static void Update()
        {
            if (NBase.NObject.Static.Instance.AfterSceneEvent != null)
            {
                // The old scene is released once. Setting Scene to null stops this block from
                // running again on later calls while the switch waits.
                if (NBase.NObject.Static.Instance.SceneEvent != null && NBase.NObject.Static.Instance.Scene != null)
                {
                    NBase.NObject.Static.Instance.Scene.Window.OnRelease();
                    NBase.NObject.Static.Instance.SceneEvent.Destroy();
                    NBase.NObject.Static.Instance.Scene = null;
                }
                // The new scene is created only after both the field and lobby resource releasers
                // report idle. Until then Scene stays null, the manager loops below are skipped,
                // and this check repeats on the next call.
                if (NGameProcess.NField.NStatic.Destructor.ResourceReleaser.IsIdle && NGameProcess.NLobby.NStatic.Destructor.ResourceReleaser.IsIdle)
                {
                    NBase.NObject.Static.Instance.Scene = NBase.NObject.Static.Instance.AfterSceneEvent.Create();
                    NBase.NObject.Static.Instance.SceneEvent = NBase.NObject.Static.Instance.AfterSceneEvent;
                    NBase.NObject.Static.Instance.AfterSceneEvent = null;
                }
            }
            // Logic infrastructure and entity messages are processed after any scene switch and
            // before the scene's managers update.
            Logic.Static.Infra.Update();
            Logic.Static.Entity.OnMessage();
            IScene scene = NBase.NObject.Static.Instance.Scene;
            if (scene != null)
            {
                // A List enumerator throws InvalidOperationException if ClientUpdaterList changes
                // during the loop, so a manager's Update must not register managers.
                using (List<ClientLogic.IManagerUpdater>.Enumerator enumerator = scene.Window.Proxy.ClientUpdaterList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ClientLogic.IManagerUpdater current = enumerator.Current;
                        current.Update();
                    }
                }
            }
            NBase.NProcess.NUpdater.Keyboard.Update();
            if (NBase.NObject.Static.Instance.SceneEvent != null)
            {
                NBase.NObject.Static.Instance.SceneEvent.Update();
            }
            SingletonClass<SoundModule>.Instance.Update();
            NBase.NProcess.NUpdater.Touch.Update();
            NBase.NProcess.NUpdater.LoadingTip.Update();
            Swift.Infra.NFlyweight.Static.ReadCloser.Update();
        }

        public static void FixedUpdate()
        {
            // While Scene is null, for example during the wait for the releasers, neither the
            // managers nor the scene event get a fixed update.
            IScene scene = NBase.NObject.Static.Instance.Scene;
            if (scene != null)
            {
                using (List<ClientLogic.IManagerFixedUpdater>.Enumerator enumerator = scene.Window.Proxy.FixedUpdaterList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ClientLogic.IManagerFixedUpdater current = enumerator.Current;
                        try
                        {
                            // Each manager runs in its own try block. An exception is logged to
                            // Crittercism and the Unity console, and the remaining managers still
                            // get their FixedUpdate.
                            current.FixedUpdate();
                        }
                        catch (Exception exception)
                        {
                            Crittercism.LogHandledException(exception);
                            UnityEngine.Debug.LogException(exception);
                        }
                    }
                }
                // The scene event's FixedUpdate is optional and is only invoked when it is set.
                if ((NBase.NObject.Static.Instance.SceneEvent != null) && (NBase.NObject.Static.Instance.SceneEvent.FixedUpdate != null))
                {
                    try
                    {
                        NBase.NObject.Static.Instance.SceneEvent.FixedUpdate();
                    }
                    catch (Exception exception)
                    {
                        Crittercism.LogHandledException(exception);
                        UnityEngine.Debug.LogException(exception);
                    }
                }
            }
        }

        public static void LateUpdate()
        {
            IScene scene = NBase.NObject.Static.Instance.Scene;
            if (scene != null)
            {
                // Count is read on every pass, so an updater appended during the loop is also
                // called in the same pass.
                for (int i = 0; i < scene.Window.Proxy.LateUpdaterList.Count; i++)
                {
                    scene.Window.Proxy.LateUpdaterList[i].LateUpdate();
                }
                if (NBase.NObject.Static.Instance.SceneEvent != null)
                {
                    NBase.NObject.Static.Instance.SceneEvent.LateUpdate();
                }
            }
        }
    }
}
