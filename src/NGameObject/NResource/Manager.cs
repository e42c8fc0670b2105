/*
 * Defines numeric load priorities, plus a registry that maps each SmartGameObject's instance ID to
 * the object for lookup and removal by ID.
 */
using UnityEngine;
using System.Collections.Generic;
namespace NGameObject.NResource
{
	public static class NewLoadPriority
	{
		public static int User = 0;
		public static int NPC = 1;
		public static int Monster = 2;
		public static int OtherUser = 3;
		public static int OtherEffect = 4;
		public static int Other = 5;
		/// <summary>
		/// Count is computed once at type initialization as Other + 1, which gives 6; later changes
		/// to these mutable fields do not update it.
		/// </summary>
		public static int Count = Other + 1;
	}

	public class Manager
	{
		public List<int> TempList = new List<int> ();
		public Dictionary<int, SmartGameObject> Tree
		{
			get
			{
				return tree;
			}
		}

		public Manager()
		{

		}
		Dictionary<int, SmartGameObject> tree = new Dictionary<int, SmartGameObject> ();
		public void Add(SmartGameObject smartObject)
		{
			// Dictionary.Add throws if an object with the same instance ID is already registered.
			tree.Add (smartObject.GetInstanceID (), smartObject);
		}

		public void Remove(int instanceID)
		{
			tree.Remove (instanceID);
		}

		public SmartGameObject Get(int instanceID)
		{
			if (null != tree)
			{
				// A missing ID yields null rather than an exception, and Remove of a missing ID
				// does nothing.
				if (tree.ContainsKey (instanceID))
				{
					return tree [instanceID];
				}
			}
			return null;
		}

		public void Clear()
		{
			tree.Clear ();
		}
	}
}
