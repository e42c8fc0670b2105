/*
 * Success is 0, and the nine other codes follow as 1 through 9 in declaration order.
 */
namespace Swift.Infra.NFlyweight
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
        ExistSubIndex,
        WrongParentCodeIndex,
        NullParent
    }
}
