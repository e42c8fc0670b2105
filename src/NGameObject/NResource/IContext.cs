/*
 * Base for per-load request data: loaders write the outcome into result and report progress only
 * when callbackSetProgress is set.
 */
namespace NGameObject.NResource
{
	public abstract class IContext
	{
		public CotextResult result;

		public delegate void SetProgress(float progress);
		public SetProgress callbackSetProgress;
	}
}
