/*
 * Control for the mini dungeon entry popups. It pushes the info panel's close button as the back
 * target and opens the mini dungeon system tutorial when asked.
 */
using UnityEngine;

using NBase;
using UIBase.NComponent;
using NGameObject.NControl.NMiniDungeonPopup;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NTable.NFlyweight.NMiniDungeon;


namespace NGameObject.NControl
{
    public class MiniDungeonPopup : IControl
    {
        public NGameObject.NControl.NMiniDungeonPopup.InfoPopup InfoPopup;
        public NGameObject.NControl.NMiniDungeonPopup.ContinuePopup ContinuePopup;
        
        public override void SetBackButton()
        {
            // InfoPopup and its Info must both be assigned, since both are dereferenced here.
            StackBackButton.Push(this.InfoPopup.Info.BtnClose);
        }

        public override void SetTutorial()
        {
            NGameProcess.NField.NFunction.SystemTutorial.OpenControl(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight.ESubject.MiniDungeon);            
        }
    }
}
