/*
 * Option-data enums for item popups: EDataType marks an option as a Value or a Description,
 * EValueDataType gives the scale of a value, and EDescriptionDataType sorts descriptions. Unlike
 * the NCommon set, neither subtype enum has a None member.
 */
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
                    public enum EDataType
                    {
                        Value,
                        Description,
                    }

                    public enum EValueDataType
                    {
                        Integer,
                        Percent, //1% = 100
                        Permill, //1‰ = 1000
                    }

                    public enum EDescriptionDataType
                    {
                        NormalInfo,
                        SpecialInfo,
                        Parts,
                        SuccessUpgrade,
                    }
                }
            }
        }
    }
}
