/*
 * Starts the field by posting a scene change whose create, destroy, update and late-update
 * callbacks come from NStatic.
 */
using NBase;
using NBase.NProcess;
using NBase.NObject;

namespace NGameProcess.NField
{
	static class Facade
	{
		public static void Start()
		{
			// The null argument passes no fixed-update handler.
			Scene.PostToChangeScene(
				new SceneEvent(
					NStatic.Constructor.Create,
					NStatic.Destructor.Destroy,
					NStatic.Updater.Update,
					null, // FixedUpdate
					NStatic.Updater.LateUpdate
				)
			);
		}
	}
}
