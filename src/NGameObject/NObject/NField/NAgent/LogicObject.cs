namespace NGameObject.NObject.NField.NAgent
{
	/// <summary>
	/// 중복된 클래스를 만들지 않기 위해 베이스를 생변해서 만들었다. BaseGameObject 를 사용하지 않기 때문에 ALogicObject 를 단독으로 사용.
	/// </summary>
	public class LogicObject : NBase.ALogicObject
	{
		public Agent Agent { get; private set; }

		/// <summary>
		/// Ties the logic object to its agent.
		/// </summary>
		public LogicObject(Agent agent)
		{
			this.Agent = agent;
		}
	}
}
