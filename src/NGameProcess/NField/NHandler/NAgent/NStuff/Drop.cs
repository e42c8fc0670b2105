/*
 * Agent state for a dropped stuff object. Entering it plays the dummy's drop sound when the dummy
 * table entry and its asset both exist. The first update hands the agent to the shared idle state.
 * It never reports pending, and leaving it gives no next state.
 */
using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NStuff
{
	/// <summary>
	/// Drop state: the dummy's drop sound plays as the stuff lands, then it lies idle.
	/// </summary>
	public class Drop : AgentObject.IState
	{
		public bool IsPending
		{
			get { return false; }
		}

		public void OnEntry(Agent agent)
		{
			// The cast gives null for a dummy of another flyweight type, and the sound is then
			// skipped.
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
			var sound = (null == dummy) ? null : dummy.Stuff.DropSound;
			if (null != sound && null != sound.SoundAsset)
			{
				NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(sound.SoundAsset, "DropSound", 1000);
			}
		}

		public void OnExit(Agent agent)
		{
		}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return null;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			return Static.Instance.Idle;
		}
	}
}
