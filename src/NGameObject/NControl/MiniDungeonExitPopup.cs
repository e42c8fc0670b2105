/*
 * Holds two popups for leaving a mini dungeon: a go-out popup with cancel, go-out and exit
 * buttons, and a separate exit confirmation popup. SetBackButton pushes BtnCancel, not
 * BtnExitPopupCancel, onto the back-button stack.
 */
using UnityEngine;


using Swift.Infra;
using UIBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight;

namespace NGameObject.NControl
{
	public class MiniDungeonExitPopup : IControl
	{
		public UnityEngine.GameObject	GoOutPopupObject;
		public CUIButton				BtnCancel;
		public CUIButton				BtnGoOut;
		public	CUIButton				BtnExit;

		public UnityEngine.GameObject ExitPopupObject;
		public CUIButton			  BtnExitPopupCancel;
		public CUIButton			  BtnExitPopupConfirm;

		public override void SetBackButton()
		{
			StackBackButton.Push( BtnCancel );
		}
	}
}
