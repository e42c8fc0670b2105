/*
 * Same codes as the general flyweight results, but stopping at IntegerOverflow, 6.
 */
namespace Swift.Infra.NLanguage.NFlyweight
{
    public enum EResult
    {
        Success = 0,
        CellIsNotExist,
        CellIsNull,
        ExistCode,
        Overflow,
        FirstAttributeIsNull,
        IntegerOverflow,
    }
}
