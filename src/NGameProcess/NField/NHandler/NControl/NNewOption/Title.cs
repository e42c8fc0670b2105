/*
 * Returns to the title from the new option screen. If that screen exists, it is unloaded and
 * cleared and reconnecting is disabled. Next, the return time is recorded, the session is
 * disconnected, the state is marked disconnected and the world is closed. Last, the title facade
 * starts and a new scene update is requested. With no new option screen, nothing happens.
 */
using System;

using NGameObject.NObject.NField.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NTitle;
using NBase.NProcess;

namespace NGameProcess.NField.NHandler.NControl.NNewOption
{
    public class Title : NBase.NObject.IHandler
    {
        public Title()
        {
        }
        // Public
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        public void OnUp()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.NewOption)
            {
                return;
            }

            Loader<NewOption>.Unload(field.NewOption);
            field.NewOption = null;

            // Reconnecting is turned off before the disconnect runs.
            Logic.Static.Entity.Session.Reconnectable = false;
      // Environment.TickCount is milliseconds since the system started, held in an int that wraps
      // around.
      NGameObject.NObject.Static.Instance
                 .System.Network.LastReturnTitleTick = Environment.TickCount;
            Logic.NPerform.Disconnect disconnect = new Logic.NPerform.Disconnect();
            disconnect.Execute();
            NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.Disconnect;

            NGameObject.NObject.Static.Instance.Field.World.Close();

            Facade.Start();
            Updater.UpdateNewScene();
        }
    }
}
