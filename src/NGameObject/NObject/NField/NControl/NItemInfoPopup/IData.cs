/*
 * Item-info popup data: a string Code plus a Type taken from the NItemInfoPopup EDataType through
 * the DataType alias.
 */
using System;

using DataType = NGameObject.NObject.NField.NControl.NItemInfoPopup.EDataType;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NControl
            {
                namespace NItemInfoPopup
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
