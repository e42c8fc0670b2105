/*
 * Process-wide static holders: a dictionary of GameObject pools keyed by string, and two Resource2
 * queues, one normal and one high priority. GameObjectPool is a last-in-first-out stack whose Pop
 * returns null when empty rather than throwing.
 */
namespace NBase.NObject.NPrivate
{
	using System.Collections.Generic;

	using UnityEngine;
	
	using NBase.NProcess.NPerform;

	public class GameObjectPool
	{
		private Stack<GameObject> stack = new Stack<GameObject>();

		public GameObjectPool()
		{

		}

		public GameObject Pop()
		{
			if(stack.Count == 0)
			{
				return null;
			}

			return stack.Pop();
		}

		public void Push(GameObject gameObject)
		{
			// Accepts any object, null and repeats included, with no check.
			stack.Push(gameObject);
		}
	}

	public static class Static
	{
		private static Dictionary<string, GameObjectPool> gameObjectPoolTree = new Dictionary<string, GameObjectPool>();
		public static Dictionary<string, GameObjectPool> GameObjectPoolTree
		{
			get
			{
				return gameObjectPoolTree;
			}
		}

		private static Queue<Resource2> resourceQueue = new Queue<Resource2>();
		public static Queue<Resource2> ResourceQueue
		{
			get
			{
				return resourceQueue;
			}
		}

		private static Queue<Resource2> highPriorityResourceQueue = new Queue<Resource2>();
		public static Queue<Resource2> HighPriorityResourceQueue
		{
			get
			{
				return highPriorityResourceQueue;
			}
		}
	}
}
