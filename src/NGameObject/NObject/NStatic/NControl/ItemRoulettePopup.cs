/*
 * Holds the item roulette popup's index, which starts at 0, its EventRoulette table entry, and a
 * typed accessor to its control.
 */
namespace NGameObject.NObject.NStatic.NControl
{
    public class ItemRoulettePopup : AObjectControl
    {
        public int RouletteIndex;
        public Logic.NTable.NDynamic.EventRoulette RouletteFlyweight;

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public ItemRoulettePopup()
        {
        }
        /// <summary>
        /// ItemRoulettePopup.cs
        /// </summary>
        public NGameObject.NControl.ItemRoulettePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.ItemRoulettePopup;
            }
        }
    }
}
