/*
 * Start condition for the daily dungeon system tutorial. CheckStart ignores the subject and
 * reports whether the field currently holds a DailyDungeon object.
 */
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
					/// 일일 던젼 시스템 튜토리얼 검사
					public class DailyDungeon : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
					{
						public DailyDungeon()
						{ }

						public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
						{
							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

							// While the field has no daily dungeon object, the tutorial does not
							// start.
							if (field.DailyDungeon == null)
								return false;

							return true;
						}
					}
				}
			}
		}
	}
}
