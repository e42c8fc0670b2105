/*
 * Control for the loading tip text. Show sets the tip, adds one to CurrentIndex and sets IsFix. So
 * after InitIndex and three Show calls, CurrentIndex is 3 and IsFix stays true until UnFix.
 */
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameProcess.NField.NFunction;
using NLogic = Logic.Static;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
	public class LoadingPage : IControl
	{
		private int currentIndex;
		private bool isFix;

		public CUIText Tip;

		public int CurrentIndex 
		{
			get 
			{ 
				return currentIndex; 
			}
		}

		public bool IsFix
		{
			get
			{
				return isFix;	
			}
		}

		public override void SetBackButton()
		{		
		}

		public void Show(string text)
		{
			Tip.SetText(text);
			currentIndex++;
			isFix = true;
		}

		public void InitIndex()
		{
			currentIndex = 0;
		}

		public void UnFix()
		{
			isFix = false;
		}
	}
}
