/*
 * Common control data item: a string Code plus a Type taken from NCommon.EDataType through the
 * DataType alias, so each item is either a Value or a Description.
 */
using System;

using DataType = NGameObject.NObject.NField.NControl.NCommon.EDataType;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NControl
            {
                namespace NCommon
                {
                    public interface IData
                    {
                        string Code { get; }
                        DataType Type { get; }
                    }
                }
            }
        }
    }
}
