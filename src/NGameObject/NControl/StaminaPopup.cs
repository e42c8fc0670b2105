using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Stamina popup: the current stamina and the slider toward the next charge.
    /// </summary>
    public class StaminaPopup : IControl
    {
        public CUIButton BtnClose;
        public CUISlider RemainTimeSlide;
        public CUIText TextStamina;

        /// <summary>
        /// Shows the stamina as the logic reports it now.
        /// </summary>
        public void Reflash()
        {
            int stamina = 0;
            int remainStamina = 0;
            int maxStamina = 0;

            Logic.NPerform.NLogic.NProcess.Stamina.GetStamina(out stamina, out remainStamina, out maxStamina);

            TextStamina.SetText(stamina);
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
