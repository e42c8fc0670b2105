/*
 * Buff booster list for the mini dungeon info popup, with a description bubble. DescOn shows the
 * text and restarts the timer. Update hides the bubble once more than waitTime (1.5 s) of frame
 * time has passed, so calling DescOn again within that time keeps the bubble up for longer.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
	public class NewBuffBooster : MonoBehaviour
	{
		[HideInInspector]
		public const float waitTime = 1.5f;

		public List<NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBoosterItem> BuffList;
		public GameObject BuffDescObject;
		public CUIText BuffDesc;

		/// <summary>
		/// 비용 총량
		/// </summary>
		[HideInInspector]
		public long selectBuffCost;

		[HideInInspector]
		public long selectBuffHotTimeCost;
		
		[HideInInspector]
		public float timer;

		[HideInInspector]
		public string descText;

		[HideInInspector]
		public bool isDescOn;

		public void Update()
		{
			if(isDescOn == true)
			{
				timer += Time.deltaTime;

				// The comparison is strictly greater, so the bubble stays up on a frame where the
				// timer is exactly 1.5 s.
				if(timer > waitTime)
				{
					timer = 0;
					isDescOn = false;
					BuffDescObject.SetActive(false);
				}
			}
		}

		public void DescOn(string desc)
		{
			descText = desc;
			isDescOn = true;
			timer = 0;
			
			BuffDesc.SetText(desc);
			BuffDescObject.SetActive(true);
		}
	}
}
