using NBase.NObject;
using NGameProcess.NLogo.NStatic;

namespace NGameProcess.NLogo
{
	/// <summary>
    /// A facade class for starting and controlling NGameProcess.NLogo scene.
	/// </summary>
	internal static class Facade
	{		
		#region Method

		/// <summary>
        /// NGameProcess.NLogo scene stand-alone starting.
		/// </summary>
		public static void Start()
		{
			// The scene change is posted, not run here. The logo's create, destroy and three
			// update callbacks are handed over together as one scene.
			NBase.NProcess.Scene.PostToChangeScene
			(
				new SceneEvent
				(
					Constructor.Create,
					Destructor.Destroy,
					Updater.Update,
					Updater.FixedUpdate,
					Updater.LateUpdate
				)
			);
		}
		#endregion
	}
}
