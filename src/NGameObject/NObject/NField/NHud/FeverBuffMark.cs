/*
 * Represents the fever buff mark on an agent. The constructor attaches a FeverComponent to the
 * agent's resource object, and Create stores the new mark on agent.FeverBuffMark. Destroy unloads
 * whichever effect and blink resources are still held, destroys the mark's game object and clears
 * the agent's reference. It does nothing when the agent has no mark.
 */
namespace NGameObject.NObject.NField.NHud
{
	using NBase;
	using NBase.NProcess.NPerform;
	
	public class FeverBuffMark : ALogicObject
	{
		public Agent Agent = null;
		public NBase.NObject.Resource.GameObject EffectResource = null;
		public NBase.NObject.Resource.GameObject BlinkResource = null;
		
		public FeverBuffMark(Agent agent)
		{
			Agent = agent;
			
			ALogicObjectComponent2<FeverBuffMark>.Combine<FeverComponent>(agent.Resource, this);
		}
		
		public static FeverBuffMark Create(Agent agent)
		{
			// The new mark is assigned directly over agent.FeverBuffMark, and that field is what
			// Destroy later reads.
			agent.FeverBuffMark = new FeverBuffMark(agent);
			return agent.FeverBuffMark;
		}
		
		public static void Destroy(Agent agent)
		{
			if(null == agent.FeverBuffMark)
				return;
			
			if(null != agent.FeverBuffMark.EffectResource)
			{
				Resource.Unload(agent.FeverBuffMark.EffectResource);
				agent.FeverBuffMark.EffectResource = null;
			}
			
			if(null != agent.FeverBuffMark.BlinkResource)
			{
				Resource.Unload(agent.FeverBuffMark.BlinkResource);
				agent.FeverBuffMark.BlinkResource = null;
			}
			
			UnityEngine.Object.Destroy(agent.FeverBuffMark.GameObject);
			agent.FeverBuffMark = null;
		}
	}
}
