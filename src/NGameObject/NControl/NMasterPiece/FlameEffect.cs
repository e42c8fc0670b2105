/*
 * Plays four sprite-animation flames on a timer once Initialize arms it. Update adds frame time
 * and does nothing until StartDelay has passed. After that it enables and starts each flame once,
 * when the elapsed time reaches that flame's start time. When Flame4 has started and reports
 * finished, the object deactivates itself and invokes callbackFinish if one is set.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMasterPiece
{
	public class FlameEffect : MonoBehaviour
	{
		public delegate void CallbackFinish();

		public CUISpriteAnimNew Flame1;
		public CUISpriteAnimNew Flame2;
		public CUISpriteAnimNew Flame3;
		public CUISpriteAnimNew Flame4;

		public float StartDelay;

		public float StartTimeFlame1;
		public float StartTimeFlame2;
		public float StartTimeFlame3;
		public float StartTimeFlame4;

		private float accumTime = 0f;
		private bool isStartedFlame1 = false;
		private bool isStartedFlame2 = false;
		private bool isStartedFlame3 = false;
		private bool isStartedFlame4 = false;
		private bool bStart = false;

		public CallbackFinish callbackFinish = null;

		public void Initialize()
		{
			accumTime = 0f;
			isStartedFlame1 = false;
			isStartedFlame2 = false;
			isStartedFlame3 = false;
			isStartedFlame4 = false;

			bStart = true;
		}

		public void Update()
		{
			if (bStart == false)
				return;

			accumTime += Time.deltaTime;

			// Start times count from Initialize, not from the end of the delay. With StartDelay
			// 0.5 and StartTimeFlame1 0.2, Flame1 starts on the first frame at or past 0.5.
			if (accumTime < StartDelay)
				return;

			#region Flame Play
			if (isStartedFlame1 == false && accumTime >= StartTimeFlame1)
			{
				isStartedFlame1 = true;

				Flame1.Enable();
				Flame1.Initialize();
			}

			if (isStartedFlame2 == false && accumTime >= StartTimeFlame2)
			{
				isStartedFlame2 = true;

				Flame2.Enable();
				Flame2.Initialize();
			}

			if (isStartedFlame3 == false && accumTime >= StartTimeFlame3)
			{
				isStartedFlame3 = true;

				Flame3.Enable();
				Flame3.Initialize();
			}

			if (isStartedFlame4 == false && accumTime >= StartTimeFlame4)
			{
				isStartedFlame4 = true;

				Flame4.Enable();
				Flame4.Initialize();
			}

			// Only Flame4 decides completion; flames 1 to 3 are not checked.
			if (isStartedFlame4 == true && Flame4.IsFinished == true)
			{
				bStart = false;
				gameObject.SetActive(false);

				//Flame 이펙트가 끝난 후 호출됨
				if (callbackFinish != null)
					callbackFinish();
			}
			#endregion
		}
	}
}
