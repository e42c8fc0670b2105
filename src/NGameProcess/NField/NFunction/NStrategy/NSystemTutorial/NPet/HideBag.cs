/*
 * Disables both the bag control and the suit control for the pet tutorial. ShowBag does the
 * reverse.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NPet
{
    using NGameObject.NObject;

    /// <summary>
    /// 애완동물의 인벤토리를 숨기는 전략
    /// </summary>
    public class HideBag : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Pet_HideBag"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            // Nothing changes unless both the bag and the suit have loaded controls, so the two
            // are never left in mixed states by this call.
            if(null == field.Bag || null == field.Bag.Control||
                null == field.Suit || null == field.Suit.Control) { return; }

            // Disable is called only on a control that is currently enabled, so repeated runs are
            // harmless.
            if(true == field.Bag.Control.IsEnabled())
            {
                field.Bag.Control.Disable();
            }

            if(true == field.Suit.Control.IsEnabled())
            {
                field.Suit.Control.Disable();
            }
        }
    }
}
