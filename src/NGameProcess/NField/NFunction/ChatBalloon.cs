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

			UnityEngine.GameObject textObject = CreateText(text);
			UnityEngine.Vector3 textSize = UnityEngine.Vector3.zero;
			var renderer = textObject.GetComponent<UnityEngine.MeshRenderer>();
			if (null != renderer)
				textSize = renderer.bounds.size;

			// The field keeps a balloon for each size of text said; one that holds the text is used.
			NGameObject.NObject.NField.NHud.ChatBalloonResource resource = null;
			foreach (var each in field.listChatballoon)
			{
				if (null != each.goRoot && textSize.x <= each.size.x && textSize.y <= each.size.y)
				{
					resource = each;
					break;
				}
			}
			if (null == resource)
				resource = CreateResource(field, agent, textSize);
			if (null == resource)
			{
				UnityEngine.Object.Destroy(textObject);
				return;
			}

			if (null != agent.ChatBalloonNew)
			{
				agent.ChatBalloonNew.Terminate();
				agent.ChatBalloonNew = null;
			}

			var balloonObject = UnityEngine.Object.Instantiate(resource.goRoot) as UnityEngine.GameObject;
			// The balloon ends itself after the show time the field's balloons share.
			NGameObject.NObject.NField.NHud.ChatBalloonNew.maxShowTime = showTime;
			agent.ChatBalloonNew = new NGameObject.NObject.NField.NHud.ChatBalloonNew(balloonObject, agent, textObject, textSize.x, textSize.y, resource);
		}

		/// <summary>
		/// A balloon of the ChatBalloon sheet's first row, made around the text's size and kept
		/// hidden under the field as the pattern of its balloons; its row gives the text colour.
		/// </summary>
		private static NGameObject.NObject.NField.NHud.ChatBalloonResource CreateResource(NGameObject.NObject.Field field, NGameObject.NObject.NField.Agent agent, UnityEngine.Vector3 textSize)
		{
			foreach (ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight flyweight in ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Static.Instance.Container)
			{
				var resource = new NGameObject.NObject.NField.NHud.ChatBalloonResource(flyweight, agent.gameObject.layer, new UnityEngine.Vector2(textSize.x, textSize.y));
				resource.Initialize(field.Window.Form.GameEntity.GameObject, null);
				resource.SetActive(false);
				field.ChatballoonTextColor = new UnityEngine.Color(flyweight.R.Value / 255.0f, flyweight.G.Value / 255.0f, flyweight.B.Value / 255.0f);
				field.listChatballoon.Add(resource);
				return resource;
			}
			return null;
		}

		public static UnityEngine.GameObject CreateText(string text)
		{
			return NGameObject.NObject.NField.NHud.ChatBalloonNew.CreateText(text);
		}
	}
}
