using NGameProcess.NField.NFunction;
using NUtility;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NData;
using NGamePacket.NClass;
using NLogic = Logic.Static;
using NEntity = Logic.Static.Entity;
using NBase.NLibrary;
using NBase.NObject.NFlyweight;
using NBase.NGrammer;
using NBase.NResource;
using NBase.NDelegate;
using NBase.NNetwork;
using NUtility.NClass;
using NUtility.UIControl;
using NUtility.GameConstant;
using DG.Tweening;
using UI.NDataTable;

using NBase.NObject;

namespace NGameObject.NControl
{
	/// <summary>
	/// Popup with close, association and help buttons; only the close button is bound to Back.
	/// </summary>
	public class LinkedDuty : IControl
	{
        public CUIButton CloseButton;
        public CUIButton AssociationButton;
        public CUIButton QuestionButton;
		
		public override void SetBackButton()
		{		
			StackBackButton.Push(this.CloseButton);
		}
	}
}
