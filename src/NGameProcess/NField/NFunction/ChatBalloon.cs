namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Speech balloons over agents, drawn from the balloon resources the field keeps
	/// (Field.listChatballoon). An agent says one thing at a time.
	/// </summary>
	public static class ChatBalloon
	{
		/// <summary>
		/// The agent says text for showTime seconds; what it said before goes.
		/// </summary>
		public static void Load(NGameObject.NObject.NField.Agent agent, string text, float showTime)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == agent || null == agent.gameObject || string.IsNullOrEmpty(text))
				return;

			NGameObject.NObject.NField.NHud.ChatBalloonResource resource = null;
			foreach (var each in field.listChatballoon)
			{
				if (null != each.goRoot)
				{
					resource = each;
					break;
				}
			}
			if (null == resource)
				return;

			if (null != agent.ChatBalloonNew)
			{
				agent.ChatBalloonNew.Terminate();
				agent.ChatBalloonNew = null;
			}

			UnityEngine.GameObject textObject = CreateText(text);
			UnityEngine.Vector3 textSize = UnityEngine.Vector3.zero;
			var renderer = textObject.GetComponent<UnityEngine.MeshRenderer>();
			if (null != renderer)
				textSize = renderer.bounds.size;

			var balloonObject = UnityEngine.Object.Instantiate(resource.goRoot) as UnityEngine.GameObject;
			// The balloon ends itself after the show time the field's balloons share.
			NGameObject.NObject.NField.NHud.ChatBalloonNew.maxShowTime = showTime;
			agent.ChatBalloonNew = new NGameObject.NObject.NField.NHud.ChatBalloonNew(balloonObject, agent, textObject, textSize.x, textSize.y, resource);
		}

		public static UnityEngine.GameObject CreateText(string text)
		{
			return NGameObject.NObject.NField.NHud.ChatBalloonNew.CreateText(text);
		}
	}
}
