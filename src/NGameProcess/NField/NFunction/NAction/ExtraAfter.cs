/*
 * Holds a single finish flag, which its one constructor sets.
 */
namespace NGameProcess.NField.NFunction.NAction
{
	public struct ExtraAfter
	{
		public bool finish;
		public ExtraAfter(bool finish){
			this.finish = finish;
		}
	}
}
