/*
 * Holds references for an event roulette popup and plays or stops named clips on TurnAnimation.
 * Each play and stop call does nothing when TurnAnimation is unassigned. ResultTurnIndex,
 * GetServerResponse, ClickBtnChallenge and RewardProduct are public state that other code reads
 * and writes; the three fields are hidden from the inspector. BtnClose is pushed as the back
 * button.
 */
using NBase.NObject.NFlyweight;
using NGameObject.NControl.NItemRoulettePopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	using System.Collections.Generic;
	using Logic;

	public class ItemRoulettePopup : IControl
	{
		public CUIButton BtnChallenge;
		public CUIButton BtnClose;
		public CUIText DateLabel;
		public List<RouletteItem> RouletteItemList;
		public Animation TurnAnimation;
		public GameObject TurnObject;
		/// <summary>
		/// Clip names passed to TurnAnimation.Play and Stop; they must match clips on that
		/// Animation component.
		/// </summary>
		public string TurnAnimationName;
		public string TurnLoopAnimationName;
		[HideInInspector]
		public int ResultTurnIndex;
		public ResultRoulettePopup popup;
		public Logic.NTable.NDynamic.EventRoulette.Product RewardProduct { get; set; }
		
		[HideInInspector]
		public bool GetServerResponse;
		[HideInInspector]
		public bool ClickBtnChallenge;
		
		public override void SetBackButton()
		{
			StackBackButton.Push(BtnClose);
		}

		public void Update()
		{
		}

		/// <summary>
		/// Plays the turn loop animation.
		/// </summary>
		public void PlayTurnLoopAnimation()
		{
			if (null != TurnAnimation)
			{
				TurnAnimation.Play(TurnLoopAnimationName);
			}
		}

		/// <summary>
		/// Plays the turn animation.
		/// </summary>
		public void PlayTurnAnimation()
		{
			if (null != TurnAnimation)
			{
				TurnAnimation.Play(TurnAnimationName);
			}
		}

		/// <summary>
		/// Stops the turn animation.
		/// </summary>
		public void StopTurnAnimation()
		{
			if (null != TurnAnimation)
			{
				// Stops only the clip named TurnAnimationName.
				TurnAnimation.Stop(TurnAnimationName);
			}
		}
	}
}
