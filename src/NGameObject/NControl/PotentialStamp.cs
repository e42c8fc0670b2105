/*
 * Holds the scene references and runtime state for a potential stamp screen. It is laid out like
 * PotentialScroll but has no scroll name, no result effects, no Unvalued object and no Result
 * field.
 */
namespace NGameObject.NControl
{
	using System.Collections.Generic;
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using NGameObject.NObject.NField.NControl;
	
	public class PotentialStamp : IControl
	{
		public CUIButton CloseButton;
		
		public CUIButton ChangeButton;
		public CUIButton UseButton;
		public CUIButton ConfirmButton;
		
		public CUISprite Icon;
		public CUISprite PotentialGrade;
		public CUIText ItemName;
		public CUIText Desc;
		public CUISpriteAnim Effect;
		public CUISprite FrameWhite;
		public GameObject InputBlockForward;

		public List<NPotentialStamp.Option> listOption = new List<NPotentialStamp.Option>();

		[HideInInspector]
		public State state = State.Ready;
		
		[HideInInspector]
		public FadeState fadeState = FadeState.NONE;
		
		/// <summary>
		/// Starts at 0 and sits next to fadeState; nothing in this class updates either field.
		/// </summary>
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
		/// Four states with no Result step: Ready 0, Start 1, Processing 2, Complete 3. From
		/// Complete onward these integers differ from PotentialScroll.State.
		/// </summary>
		[HideInInspector]
		public enum State : int
		{
			Ready = 0,
			Start,
			Processing,
			Complete,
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
