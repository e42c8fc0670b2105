/*
 * Eagerly created singleton that owns one manager, one pool and one callback container for agent
 * resources; the getters return the same objects on every call.
 */
using UnityEngine;
namespace NGameObject.NResource.NAgent
{
	public class Static
	{
		private Manager manager = new Manager ();
		private Pool pool = new Pool ();
		private CallbackContainer callbackContainer = new CallbackContainer();
		public Static()
		{
		}

		private static Static instance = new Static ();
		public static Static Instance
		{
			get{
				return instance;
			}
		}

		public Manager Manager
		{
			get
			{
				return manager;
			}
		}

		public Pool Pool
		{
			get
			{
				return pool;
			}
		}

		public CallbackContainer CallbackContainer
		{
			get
			{
				return callbackContainer;
			}
		}
	}
}
