/*
 * Holds the scene references and runtime state for a potential scroll screen. It has buttons, item
 * and scroll labels, three sprite animations and an option row list. It also has Inspector-hidden
 * fields for the current State, Result, FadeState, fade timer and Item. These fields start at
 * Ready, None, NONE and 0, are public, and nothing in this class changes them.
 */
namespace NGameObject.NControl
{
	using System.Collections.Generic;
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
	using ClientLogic.Table.NFlyweight.NItem;

	public class PotentialScroll : IControl
	{
		public CUIButton CloseButton;
		public CUIButton ChangeButton;

		public CUIButton UseButton;
		public CUIButton UseCloseButton;

		public CUIButton ConfirmButton;

		public CUISprite Icon;
		public CUISprite PotentialGrade;
		public CUIText ItemName;
		public CUIText ScrollName;
		public CUIText Desc;

		public CUISpriteAnim Effect;
		public CUISpriteAnim ResultSuccessEffect;
		public CUISpriteAnim ResultFailEffect;

		/// <summary>
		/// Hidden from the Inspector and left unassigned here, so it is null until set at runtime.
		/// </summary>
		[HideInInspector]
		public CUISpriteAnim FocusResultEffect;

		public CUISprite FrameWhite;
		public GameObject InputBlockForward;
		public GameObject Unvalued;

		public List<NPotentialStamp.Option> listOption = new List<NPotentialStamp.Option>();

		[HideInInspector]
		public State state = State.Ready;
		
		[HideInInspector]
		public Result result = Result.None;
		
		[HideInInspector]
		public FadeState fadeState = FadeState.NONE;
		
		[HideInInspector]
		public float fadeAccumTime = 0.0f;

		[HideInInspector]
		public Logic.NFeature.Item Item;

		public override void SetBackButton()
		{ 
			StackBackButton.Push(CloseButton);
		}

		#region ENUM

		/// <summary>
		/// Unlike PotentialStamp.State, this State has a Result step between Processing and
		/// Complete, so its values run Ready 0, Start 1, Processing 2, Result 3, Complete 4.
		/// </summary>
		[HideInInspector]
		public enum State : int
		{
			Ready = 0,
			Start,
			Processing,
			Result,
			Complete,
		}

		/// <summary>
		/// Result defaults to None (0); Success is 1 and Fail is 2.
		/// </summary>
		[HideInInspector]
		public enum Result : int
		{
			None = 0,
			Success,
			Fail,
		}

		[HideInInspector]
		public enum FadeState : int
		{
			NONE = 0,
			OUT,
			IN,
		}
		#endregion
	}
}
