/*
 * Under key AutoPlay_FakeStart, hides the auto-play popup and shows the auto-hunt mark. It then
 * places the tutorial's circular focus over that mark. FakeClear and FakeEnd reverse the two
 * toggles.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay
{
    using System;
    using UnityEngine;

    public class FakeStart : IStrategy
    {
        public string Type
        {
            get
            {
                return "AutoPlay_FakeStart";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.SystemTutorial systemTutorial = field.SystemTutorial;
            if ((null != field.AutoPlayPopup) && (null != field.AutoPlayPopup.Control))
            {
                field.AutoPlayPopup.Control.gameObject.SetActive(false);
                field.PC.AutoHuntMark.SetActive(true, field.PC);
                // Starts from a fixed offset added to the mark sprite's position in game world
                // space.
                Vector3 vector = field.PC.AutoHuntMark.Sprite.transform.position + new Vector3(2f, 140f, 0f);
                // Maps game world to viewport through the game camera, then viewport back to world
                // through the UI main camera, so the focus lines up with the mark as drawn on
                // screen.
                Vector3 vector2 = field.Camera.GameCamera.WorldToViewportPoint(vector);
                Vector3 vector3 = UIBase.UIMain.Instance.CameraManager.MainCamera.ViewportToWorldPoint(vector2);
                // Sets a circular focus with zero size arguments; its position is set on the next
                // line.
                SystemTutorial.SetFocus(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Flyweight.EFocusType.Circle, 0, 0, 0, 0, false);
                // A further fixed offset is added on both axes before the focus root is moved.
                field.SystemTutorialUI.Control.FocusRoot.transform.position = new Vector3(vector3.x + 0.49f, vector3.y + 0.49f);
            }
        }
    }
}
