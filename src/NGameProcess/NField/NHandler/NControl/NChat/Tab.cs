namespace NGameProcess.NField.NHandler.NControl.NChat
{
	using NGameProcess.NField.NFunction.NChat;

	/// <summary>
	/// A tab of the chat window; the tab's buttons return their index, which is the chat type
	/// they list (the order of NGameObject.NControl.NChat.Type, as the window opens on one).
	/// </summary>
	public class Tab : NBase.NObject.IHandler
	{
		public Tab()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}

		public void OnUp()
		{
			Chat.ChangeTab((NGameObject.NControl.NChat.Type)(int)UIBase.NComponent.Static.Instance.Temp.Key);
		}
	}
}
