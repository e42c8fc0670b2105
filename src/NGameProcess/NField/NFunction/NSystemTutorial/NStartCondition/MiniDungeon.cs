/*
 * Tutorial start condition that is met only while the field's NewMiniDungeonPopup exists, has a
 * Control, and that control's InfoPopup object is active in the hierarchy; the subject argument is
 * not read.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NSystemTutorial.NStartCondition
{
    public class MiniDungeon : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
    {
        public MiniDungeon() { }

        public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.NewMiniDungeonPopup == null ||
                null == field.NewMiniDungeonPopup.Control ||
                field.NewMiniDungeonPopup.Control.InfoPopup.gameObject.activeInHierarchy == false)
            {
                return false;
            }

            return true;
        }
    }
}
