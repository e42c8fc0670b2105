/*
 * Tag lookup contract that returns a string value for a named tag of a task object.
 */
namespace NGameProcess.NField.NFunction.NTag
{
    public interface ITag
    {
        string GetValue(object task, string tag);
    }
}
