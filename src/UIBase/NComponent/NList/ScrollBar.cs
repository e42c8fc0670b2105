/*
 * Places ProgressBar between MinPosition and MaxPosition by ratio: vertical bars move down from
 * MaxPosition as ratio grows, horizontal ones up from MinPosition.
 */
using UnityEngine;

namespace UIBase.NComponent.NList
{
	public class ScrollBar : MonoBehaviour
	{
		public UIProgressBar ProgressBar; 
		public Vector2 MaxPosition; 
		public Vector2 MinPosition;
	
                public void SetPosition(float ratio, bool vertical)
		{
			Vector2 re = MaxPosition - MinPosition;
			if(vertical)
			{
				ProgressBar.transform.localPosition = MaxPosition - re * ratio;
			}
			else
			{
				ProgressBar.transform.localPosition = MinPosition + re * ratio;
			}
		}
	}
}
