namespace NGameObject.NObject.NField.NAgent.NLogicObject
{
	/// <summary>
	/// 처음 Agent 가 생성될 때 만들어진다. Agent 는 서버에서 새로만드는 것도 있다.
	/// 1. Agent 의 생성자에서 LogicAgent 는 NULL 이다.
	/// 2. LogicObject 생성할 때 Stuff 타입으로 생성 되는 것이 있다.
	/// </summary>
	public class Stuff : NBase.ALogicObject
	{
		/// <summary>
		/// Made not picked up; SetPickup is the only way to change that, and it never goes back.
		/// </summary>
		public Stuff(Agent agent)
		{
			this.Agent = agent;
			this.PickupState = false;
		}

		public Agent Agent {get; private set;}
		public bool PickupState { get; private set; }

		public void SetPickup()
		{
			this.PickupState = true;
		}
	}
}
