/*
 * Enum of control kinds, kept in the NDummySetItemData namespace of field effects.
 */
namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NEffect
            {
                namespace NDummySetItemData
                {
                    /// <summary>
                    /// Each value is written out as 0, 1 or 2, so reordering the members does not
                    /// change their numbers.
                    /// </summary>
                    public enum ControlType
                    {
                        CristalShop = 0,     //크리스탈 샵
                        SelectUser = 1,     //유저 선택
                        ExpeditionRanking = 2    //원정대 랭킹
                    }
                }
            }
        }
    }
}
