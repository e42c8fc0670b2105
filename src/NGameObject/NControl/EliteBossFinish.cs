/*
 * Holds the screen effect for the elite boss finish overlay; it pushes no back button.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;

namespace NGameObject.NControl
{
	public class EliteBossFinish : IControl
	{
		public CUIScreenEffect ScreenEffect;
		override public void SetBackButton()
		{
		}
	}
}
