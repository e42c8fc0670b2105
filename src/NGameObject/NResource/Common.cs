/*
 * Declares the completion callbacks for loads. One takes a SmartGameObject; the other takes a raw
 * Unity object, which loaders pass as null on failure.
 */
using System;
using UnityEngine;
namespace NGameObject.NResource
{
	public class Common
	{
		public Common ()
		{
		}

		public delegate void LoadComplete (SmartGameObject smartObject, IContext context);
		public delegate void LoadCompleteContext (UnityEngine.Object obj, IContext context);
	}
}
