// Stands in for the Toy SDK (NPA): NPLocale, the language of the SDK's screens.
namespace NPA
{
    public enum NPLocale
    {
        KO_KR,
    }
}
