/*
 * Declares the enums the item info popup uses to tag item data as a value or a description, how a
 * value is scaled, and which kind of description it is.
 */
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
                    /// <summary>
                    /// Value and description split used by the item info popup.
                    /// </summary>
                    public enum EDataType
                    {
                        Value,
                        Description,
                    }

                    /// <summary>
                    /// Scaled integers: 1% is 100 and 1‰ is 1000.
                    /// </summary>
                    public enum EValueDataType
                    {
                        Integer,
                        Percent, //1% = 100
                        /// <summary>
                        /// A stored 2500 reads as 2.5‰ under Permill and as 25% under Percent.
                        /// </summary>
                        Permill, //1‰ = 1000
                    }

                    /// <summary>
                    /// Matches the NCommon enum member for member, so None is 4 in both.
                    /// </summary>
                    public enum EDescriptionDataType
                    {
                        NormalInfo,
                        SpecialInfo,
                        Parts,
                        SuccessUpgrade,
                        None,
                    }
                }
            }
        }
    }
}
