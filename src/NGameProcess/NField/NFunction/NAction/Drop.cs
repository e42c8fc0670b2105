/*
 * Declares a class that has no fields, methods or constructors.
 */
namespace NGameProcess.NField.NFunction.NAction{
	public class Drop{
		
	}
}
