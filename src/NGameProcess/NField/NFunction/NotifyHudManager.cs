namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Shows the queued skill and duty notices one at a time, force notices first: a notice is
	/// shown when it comes out of the queue and the next waits until its time is over.
	/// </summary>
	public static class NotifyHudManager
	{
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.NotifyHudManager)
				return;

			NGameObject.NObject.NField.NotifyHudManager manager = field.NotifyHudManager;
			if (null != manager.FocusData)
			{
				if (UnityEngine.Time.realtimeSinceStartup < manager.FocusData.EndTime)
					return;
				manager.FocusData = null;
			}

			NGameObject.NObject.NField.NotifyHudManager.INotifyData data = manager.ForceNotifyPop();
			if (null == data)
				data = manager.Pop();
			if (null == data)
				return;

			data.IsStart = true;
			manager.FocusData = data;
			if (data.MessageData.Use)
				NUI.SystemMessage.Notify(data.MessageData.Message, data.MessageData.MessageType);
		}
	}
}
