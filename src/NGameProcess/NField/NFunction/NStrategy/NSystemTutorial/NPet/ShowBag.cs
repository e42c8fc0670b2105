/*
 * Re-enables the bag and suit controls that HideBag disables for the pet tutorial.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NPet
{
    using NGameObject.NObject;

    /// <summary>
    /// 애완동물의 인벤토리를 보이는 전략
    /// </summary>
    public class ShowBag : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Pet_ShowBag"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            // Nothing changes unless both the bag and the suit have loaded controls.
            if(null == field.Bag || null == field.Bag.Control ||
                null == field.Suit || null == field.Suit.Control) { return; }

            // Enable(true) is called only on a control that is currently disabled.
            if(false == field.Bag.Control.IsEnabled())
            {
                field.Bag.Control.Enable(true);
            }

            if(false == field.Suit.Control.IsEnabled())
            {
                field.Suit.Control.Enable(true);
            }
        }
    }
}
