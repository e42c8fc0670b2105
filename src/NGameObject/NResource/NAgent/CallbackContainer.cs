/*
 * Maps uint keys to load-completion callbacks in a public dictionary that callers fill and read
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;
namespace NGameObject.NResource.NAgent
{
	public class CallbackContainer
	{
		public Dictionary<uint, Common.LoadComplete> Tree = new Dictionary<uint, Common.LoadComplete>();
		public CallbackContainer()
		{

		}
	}
}
