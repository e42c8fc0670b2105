/*
 * Tutorial start condition that holds whenever the shared Field singleton has a non-null
 * QuestDungeon, checked again on each call; the subject argument is not read.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NSystemTutorial.NStartCondition
{
    public class QuestDungeon : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
    {
        public QuestDungeon() { }

        public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDungeon == null)
            {
                return false;
            }

            return true;
        }
    }
}
