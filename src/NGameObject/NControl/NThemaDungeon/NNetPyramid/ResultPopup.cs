/*
 * Plays a result screen and then a reward-card animation, stepped frame by frame from LateUpdate
 * through a five-state machine. Each frame measures the time elapsed on the Swift.Infra.Clock
 * server time and hands it to four step methods, each of which acts only in its own state. The
 * result stays up until EndResultShowTime, then the card drops from StartY to EndY, turns edge-on,
 * swaps to its front face and turns back. A failure result closes the popup instead of showing a
 * reward. Callers set EndResultShowTime and rewardType before the popup becomes active.
 */
using System;
using UnityEngine;

using DataReward = Logic.NFeature.NProperty.ThemaDungeon.Reward;

namespace NGameObject.NControl.NThemaDungeon.NNetPyramid
{
	public class ResultPopup : IControl
	{
		private enum State
		{
			Result = 0,
			DownMove,
			RotateBack,
			RotateFront,
			Finish
		}

		public string FrontCardIconName = "ed-card01";
		public float StartY = 508.0f;
		public float EndY = -37.0f;
		/// <summary>
		/// Milliseconds the drop takes. Speed is (StartY - EndY) / DownTick, so the defaults give
		/// 545 / 850 ≈ 0.64 units per millisecond.
		/// </summary>
		public float DownTick = 850.0f;
		/// <summary>
		/// Milliseconds per 180 degrees of turn. The defaults give 0.4 degrees per millisecond, so
		/// each 90-degree half of the flip takes about 225 ms.
		/// </summary>
		public float RotateTick = 450.0f;
		public int ResultShowSecond = 5;

		/// <summary>
		/// MinValue marks that no frame has been timed yet, so the first active frame only records
		/// the time.
		/// </summary>
		private DateTime animUpdateTime = DateTime.MinValue;
		public DateTime EndResultShowTime = DateTime.MinValue;
		private State animState = State.Result;

		public DataReward.RewardType rewardType;

		public GameObject ResultObject;
		public GameObject ResultFailTitle;
		public GameObject ResultClearTitle;
		public UIBase.NComponent.CUIText TextWave;
        public UIBase.NComponent.CUIText TextLife;
        public UIBase.NComponent.CUIText TextPoint;
        public UIBase.NComponent.CUIText TextTotalExp;

		public GameObject RewardObject;
		public GameObject TitleObject;
		public GameObject CardObject;
		public UIBase.NComponent.CUISprite CardSprite;
		public UIBase.NComponent.CUIItemIcon IconSprite;
		public UIBase.NComponent.CUISprite GradeSprite;
		public UIBase.NComponent.CUIText ItemName;
		public GameObject GoldLeafIcon;
		public UIBase.NComponent.CUIText TextCount;

		public UIBase.NComponent.CUIButton BtnReturn;

		public GameObject EffectObject;
		public UIBase.NComponent.CUIPackedSprite EffectSprite;

		private void LateUpdate()
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			DateTime tLocalTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			if (animUpdateTime.Equals(DateTime.MinValue))
			{
				animUpdateTime = tLocalTime;
				return;
			}

			TimeSpan tTickSpan = tLocalTime - animUpdateTime;
			// Only the Milliseconds component (0–999) of the span is used as the frame step.
			int nTick = tTickSpan.Milliseconds;
			animUpdateTime = tLocalTime;

			// The four steps run in this order every frame, so a state change made by one lets the
			// next act in the same frame.
			ShowResult(tLocalTime);
			DownPosition(tLocalTime, nTick);
			RotateBack(tLocalTime, nTick);
			RotateFront(tLocalTime, nTick);
		}

		private void ShowResult(DateTime localTime)
		{
			if (animState != State.Result)
			{
				return;
			}

			if (EndResultShowTime > localTime)
			{
				return;
			}
			
			// A visible fail title means there is no reward to show, so the animation ends and the
			// popup is closed.
			if (ResultFailTitle.activeInHierarchy)
			{
				animState = State.Finish;
				NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.ResultPopup.Close();
				return;
			}

			ResultObject.SetActive(false);
			animState = State.DownMove;
		}

		private void DownPosition(DateTime localTime, int tick)
		{
			if (animState != State.DownMove)
			{
				return;
			}

			// The first DownMove frame only reveals the reward and places the card at StartY;
			// movement starts on the next frame.
			if (!RewardObject.activeInHierarchy)
			{
				RewardObject.SetActive(true);

				Vector3 vPos = CardObject.transform.localPosition;
				vPos.y = StartY;
				CardObject.transform.localPosition = vPos;
				return;
			}

			Vector3 move = CardObject.transform.localPosition;
			// The last step may carry the card past EndY; the following frame snaps it back to
			// EndY, starts the turn and shows the title.
			if ( move.y < EndY )
			{
				animState = State.RotateBack;
				TitleObject.SetActive(true);

				move.y = EndY;
				CardObject.transform.localPosition = move;
				return;
			}

			float uniTick = (StartY - EndY) / DownTick;			
			// Example: a 16 ms frame with the defaults moves the card about 16 × 0.641 ≈ 10.3
			// units down.
			float nPosTick = tick * uniTick;

			move.y -= nPosTick;
			CardObject.transform.localPosition = move;
		}

		private void RotateBack(DateTime localTime, int tick)
		{
			if (animState != State.RotateBack)
			{
				return;
			}

			float fRotTick = 180.0f / RotateTick;
			float fRotCount = tick * fRotTick;

			Quaternion rot = CardObject.transform.localRotation;
			Quaternion nRot = Quaternion.Euler( 0, rot.eulerAngles.y + fRotCount, 0 );
			Quaternion nEndRot = Quaternion.Euler( 0, 90.0f, 0 );

			// Compares quaternion y components rather than angles. For a pure turn of θ about y
			// that component is sin(θ/2), which grows with θ up to 180 degrees, so the turn stops
			// once the next step would reach 90 degrees, where the card is edge-on.
			if (nRot.y < nEndRot.y)
			{
				CardObject.transform.localRotation = Quaternion.Euler( 0, rot.eulerAngles.y + fRotCount, 0 );
				return;
			}

			
			animState = State.RotateFront;
			// The face is swapped at the edge-on point, where it cannot be seen. The reward
			// widgets are then set for gold leaf or item; any other reward type leaves them as
			// they are.
			CardSprite.SetSprite(FrontCardIconName, true);

			if (rewardType == DataReward.RewardType.GoldLeaf)
			{
				IconSprite.gameObject.SetActive(false);
				GradeSprite.gameObject.SetActive(false);
				ItemName.gameObject.SetActive(false);
				GoldLeafIcon.SetActive(true);
			}

			if (rewardType == DataReward.RewardType.Item)
			{
				IconSprite.gameObject.SetActive(true);
				GradeSprite.gameObject.SetActive(true);
				ItemName.gameObject.SetActive(true);
				GoldLeafIcon.SetActive(false);
			}
		}

		private void RotateFront(DateTime localTime, int tick)
		{
			if (animState != State.RotateFront)
			{
				return;
			}

			float fRotTick = 180.0f / RotateTick;
			float fRotCount = tick * fRotTick;

			Quaternion rot = CardObject.transform.localRotation;
			Quaternion nRot = Quaternion.Euler( 0, rot.eulerAngles.y - fRotCount, 0 );
			Quaternion nEndRot = Quaternion.Euler( 0, 0f, 0 );

			// Subtracting past zero gives a negative angle whose quaternion y component is below
			// zero, which ends the flip and reveals the return button and the effect.
			if (nRot.y < nEndRot.y)
			{
				nRot = Quaternion.identity;				
				BtnReturn.gameObject.SetActive(true);
				EffectObject.SetActive(true);
				EffectSprite.PlayAnim("EliteDungeonReceivedReward", null);
				
				animState = State.Finish;
				return;
			}

			CardObject.transform.localRotation = Quaternion.Euler( 0, rot.eulerAngles.y - fRotCount, 0 );
		}
		
		public override void SetBackButton()
		{
		}
		
		public override void SetTutorial()
		{
		}
	}
}
