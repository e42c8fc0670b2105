// Stands in for the Toy SDK (NPA): NPCloseResult, what a closed SDK screen reports.
namespace NPA
{
    public class NPCloseResult
    {
        public string screenName;
    }
}
