/*
 * Names the use-button handling for an item popup; NStrategy.IStrategy.GetBtnUseHandle returns one
 * of these for a popup Info. None comes first, and the remaining kinds follow in alphabetical
 * order, with the Etc_ group among them.
 */
namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NItemPopup
            {
                namespace NStrategy
                {
                    /// <summary>
                    /// Values are implicit: None is 0, AutoHuntPotion 1, Etc_AddBagSlot 5,
                    /// Etc_StepUpgrade 23, FeverBuffPotion 24 and WeatherEffect 34, for 35 members
                    /// in all. Inserting a member shifts every later number, which matters wherever
                    /// the number rather than the name is stored.
                    /// </summary>
                    public enum BtnUseHandleType
                    {
                        None,
                        AutoHuntPotion,
                        Box,
                        BuffPotion,
                        Elixir,
                        Etc_AddBagSlot,
                        Etc_AddCharSlot,
                        Etc_AddStorageSlot,
                        Etc_BeautyCoupon,
                        Etc_ClearDebuff,
                        Etc_ClearSkillPoint,
                        Etc_DirectUpgrade,
                        Etc_GrowthPotion,
                        Etc_Inocent,
                        Etc_JewelPageExpansion,
                        Etc_MasterPieceItem,
                        Etc_NamePlate,
                        Etc_NicknameChange,
                        Etc_PetPeriodExtension,
                        Etc_PotentialScroll,
                        Etc_PotentialStamp,
                        Etc_RandomBox,
                        Etc_RandomMoney,
                        Etc_StepUpgrade,
                        FeverBuffPotion,
                        KarmaScissors,
                        Megaphone,
                        Potion,
                        RebirthFlame,
                        Return,
                        SkillPotion,
                        Teleport,
                        Ticket,
                        Warp,
                        WeatherEffect,
                    }
                }
            }
        }
    }
}
