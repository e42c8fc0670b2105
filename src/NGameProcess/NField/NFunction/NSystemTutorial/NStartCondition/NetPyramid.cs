/*
 * Tutorial start condition that holds whenever the shared Field singleton has a non-null
 * NetPyramid, checked again on each call; the subject argument is not read.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NSystemTutorial.NStartCondition
{
    public class NetPyramid : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
    {
        public NetPyramid() { }

        public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.NetPyramid == null)
            {
                return false;
            }

            return true;
        }
    }
}
