/*
 * Groups the info and continue popups. SetBackButton pushes the close button nested in
 * InfoPopup.Info, so InfoPopup and its Info must be assigned before it runs. SetTutorial is empty.
 */
using UnityEngine;

using ClientLogic.Table.NFlyweight.NItem;

using NBase.NObject;
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;


using NGameObject.NControl.NMiniDungeonPopup;

using Swift.Infra;

namespace NGameObject.NControl
{
	public class NewMiniDungeonPopup : IControl
    {
        public NewInfoPopup InfoPopup;
        public NewContinuePopup ContinuePopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.InfoPopup.Info.BtnClose);
        }

        public override void SetTutorial()
        {
        }
	}
}
