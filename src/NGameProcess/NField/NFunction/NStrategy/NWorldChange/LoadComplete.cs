/*
 * Holds the parameterless callback type that world-change strategies invoke when their loading
 * finishes.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NWorldChange
{
	/// 로드 완료 콜백
	public class LoadComplete
	{
		public delegate void Callback();

		public LoadComplete.Callback callback;

		public LoadComplete()
		{ }
	}
}
