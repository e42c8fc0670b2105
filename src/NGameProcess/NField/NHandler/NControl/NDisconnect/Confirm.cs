/*
 * Handles the disconnect confirmation: it marks the global connection state as disconnected,
 * closes the field's world, starts the title process and asks the updater to switch to the new
 * scene.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisconnect
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			Logic.NFeature.GameServer.TLocalActive logicLocalActive = Logic.Static.Entity.GameServer.LocalActive;
			// The state is set to Disconnect before the world is closed and the title process
			// starts.
			NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.Disconnect;

			NGameObject.NObject.Static.Instance.Field.World.Close();

			NGameProcess.NTitle.Facade.Start();
			// UpdateNewScene runs after NTitle.Facade.Start.
			NBase.NProcess.Updater.UpdateNewScene();
		}
	}
}
