/*
 * IHud that adds a button and a Handle number that callers set and read.
 */
#region -Includes
using UI.NHud;
using NGameObject.NObject.NField.NAgent;

using NGameObject.NObject;


using UnityEngine;
#endregion

namespace UIBase.NHud
{
	public class SelectBox : IHud
	{
		public uint Handle { get; set; }

		public UIBase.NComponent.CUIButton Button;
	}
}
