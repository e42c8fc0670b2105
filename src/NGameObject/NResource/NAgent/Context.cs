/*
 * Load request data for an agent, carrying the agent and its dummy flyweight alongside the base
 * result and progress hook.
 */
using UnityEngine;
namespace NGameObject.NResource.NAgent
{
	public class Context : IContext
	{
		public Logic.NFeature.IAgent agent;

		public ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight;
	}
}
