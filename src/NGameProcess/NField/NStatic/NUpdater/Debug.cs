/*
 * Draws a debug marker for each recorded server position whose tick has been reached. An entry
 * with no agent uses the player's actor size; otherwise the agent's size is used. Entries stay in
 * the list.
 */
using NGameObject.NObject;
using Logic.NFeature.NAgent;


namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class Debug
	{
		public static void Update()
		{
			var enumerator = NGameObject.NObject.Static.Instance.System.Develop.ActionDebugList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				var pair = enumerator.Current;
				
				if(Logic.Static.Entity.ServerTick >= pair.Tick)
				{
					if(pair.Agent == null)
					{
						int height = Logic.Static.Entity.User.Property.Player.Job.Actor.Height.Value;
						int width = Logic.Static.Entity.User.Property.Player.Job.Actor.Width.Value;						
						// The width is halved by integer division before the float cast, so a
						// width of 5 gives 2.
						ClientLogic.NDebug.Debugger.Action.DrawServerRealtimeUser.Draw((float)(width / 2), (float)height, new UnityEngine.Vector3((float)pair.X, (float)pair.Y));
					}
					else
					{
						int height = pair.Agent.Property.Actor.Flyweight.Height;
						int width = pair.Agent.Property.Actor.Flyweight.Width;						
						ClientLogic.NDebug.Debugger.Action.DrawServerRealtimeAgent.Draw((float)(width / 2), (float)height, new UnityEngine.Vector3((float)pair.X, (float)pair.Y));
					}
				}
			}
		}
	};
}
