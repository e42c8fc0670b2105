/*
 * Conditions for system tutorial subjects, each read from the global field object. Duty passes
 * only while the duty window is loaded and a tutorial subject is active. Expedition passes only
 * while an expedition object exists, and None always passes.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NCondition
{
	public class Duty : NGameObject.NObject.NField.SystemTutorial.Subject.ICondition
	{
		public bool Check()
		{
			NGameObject.NObject.Field action = NGameObject.NObject.Static.Instance.Field;

			if (action.Duty == null)
			{
				return false;
			}

			// Both checks must pass, so a loaded duty window without an active subject still
			// fails.
			if (action.SystemTutorial.ActiveSubject == null)
			{
				return false;
			}

			return true;
		}
	}

	public class Expedition : NGameObject.NObject.NField.SystemTutorial.Subject.ICondition
	{
		public bool Check()
		{
			NGameObject.NObject.Field action = NGameObject.NObject.Static.Instance.Field;
			if (action.Expedition == null) 
			{
				return false;
			}
			return true;
		}
	}

	public class None : NGameObject.NObject.NField.SystemTutorial.Subject.ICondition
	{
        public bool Check()
        {
            return true;
        }
    }
  }
