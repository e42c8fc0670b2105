/*
 * Start condition for the expedition system tutorial. CheckStart ignores the subject and reports
 * whether the field currently holds an Expedition object.
 */
using Swift.Infra;

namespace NGameProcess
{
	namespace NField
	{
		namespace NFunction
		{
			namespace NSystemTutorial
			{
				namespace NStartCondition
				{
					/// 원정 던젼 시스템 튜토리얼 검사
					public class Expedition : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
					{
						public Expedition()
						{ }

						public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
						{

							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

							// While the field has no expedition object, the tutorial does not
							// start.
							if (field.Expedition == null)
								return false;

							return true;
						}
					}
				}
			}
		}
	}
}
