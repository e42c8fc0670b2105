/*
 * Start condition for the elite dungeon system tutorial. CheckStart ignores the subject and
 * reports whether the field currently holds an EliteDungeon object.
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
					/// 엘리트 던젼 시스템 튜토리얼 검사
					public class EliteDungeon : NGameObject.NObject.NField.SystemTutorial.Subject.IStartCondition
					{
						public EliteDungeon()
						{ }

						public bool CheckStart(NGameObject.NObject.NField.SystemTutorial.Subject subject)
						{
							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

							// While the field has no elite dungeon object, the tutorial does not
							// start.
							if (field.EliteDungeon == null)
								return false;

							return true;
						}
					}
				}
			}
		}
	}
}
