/*
 * Item-popup option data: a string Code plus a Type taken from NOptionData.EDataType through the
 * DataType alias, which marks the option as a Value or a Description.
 */
using System;

using DataType = NGameObject.NControl.NItemPopup.NData.NOptionData.EDataType;

namespace NGameObject
{
    namespace NControl
    {
        namespace NItemPopup
        {
            namespace NData
            {
                namespace NOptionData
                {
                    public interface IOptionData
                    {
                        string Code { get; }
                        DataType Type { get; }
                    }
                }
            }
        }

    }
}
