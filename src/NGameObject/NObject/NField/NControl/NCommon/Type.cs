/*
 * Enums for common field-control data: EDataType splits entries into values and descriptions,
 * EValueDataType gives the scale of a value number, and EDescriptionDataType sorts descriptions;
 * each of the last two ends with a None member.
 */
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
                    public enum EDataType
                    {
                        Value,
                        Description,
                    }

                    public enum EValueDataType
                    {
                        Integer,
                        Percent, //1% = 100
                        /// <summary>
                        /// Worked example: a stored 2500 reads as 25% under Percent and as 2.5‰
                        /// under Permill.
                        /// </summary>
                        Permill, //1‰ = 1000
                        None,
                    }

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
