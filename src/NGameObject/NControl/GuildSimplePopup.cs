/*
 * Small guild notice popup with one child panel for each eType value; ChangeType records the type
 * in Type and activates the matching panel.
 */
using NGameObject.NControl.NGuildMenu.SimpleNotice;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class GuildSimplePopup : IControl
    {
        public enum eType
        {    
            BuyBuffSkill,
            BuyFaile,
            MoveAgit,
            BanquetStart,
            BanquetStartFaile,
        }

        public BanquetStartFaile BanquetStartFaile;    
        public BuyBuffSkill BuyBuffSkill;
        public BuyFaile BuyFaile;
        public BanquetStart BanquetStart;    
        public MoveAgit MoveAgit;

        public eType Type;



        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Only activates the panel for type and never deactivates the others, so a panel shown by
        /// an earlier call stays active unless something else hides it; a value outside the five
        /// cases still updates Type but activates nothing.
        /// </summary>
        public void ChangeType(eType type)
        {
            Type = type;

            switch (type)
            {
                case eType.BuyBuffSkill:
                    {
                        BuyBuffSkill.gameObject.SetActive(true);
                    } break;
                case eType.BuyFaile:
                    {
                        BuyFaile.gameObject.SetActive(true);
                    } break;
                case eType.MoveAgit:
                    {
                        MoveAgit.gameObject.SetActive(true);
                    } break;
                case eType.BanquetStart:
                    {
                        BanquetStart.gameObject.SetActive(true);
                    } break;
                case eType.BanquetStartFaile:
                    {
                        BanquetStartFaile.gameObject.SetActive(true);
                    } break;
            }    
        }
    }
}
