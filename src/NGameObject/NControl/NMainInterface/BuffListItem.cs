/*
 * Shows one buff's attack counter and, for timed buffs, a slider filled by how much of its
 * duration has passed, redrawn no more often than UpdatePeriodTick.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using UIBase.NObject;
using Swift.Infra;

namespace NGameObject.NControl.NMainInterface
{
    public class BuffListItem : UIListItem
    {
        public NGameObject.NObject.NField.NAgent.BuffManager.Buff Buff
        {
            get;
            set;
        }
        
        public CUISprite Icon;
        public CUIItemIcon ItemIcon;
        public CUISlider Slider;
        public UILabel label;
        public long UpdatePeriodTick;
        private long lastUpdateTick;
        
        public CUIText Counter;

        /// <summary>
        /// The counter is updated every frame; an unlimited buff stops there and its slider is left
        /// alone.
        /// </summary>
        private void Update()
        {
            if (this.Buff == null)
                return;
            
            this.Counter.SetText((long)this.Buff.LogicBuff.AttackCounter, false);
            
            if (this.Buff.LogicBuff.Unlimited == true)
                return;

            long totalTick = (long)(this.Buff.LogicBuff.EndTick - this.Buff.LogicBuff.StartTick);
            long remainTick = (long)this.Buff.LogicBuff.EndTick - (long)Logic.Static.Entity.ServerTick;
                
            // Elapsed fraction: start 100, end 200 and server tick 150 give remain 50 and total
            // 100, so value 0.5.
            float value = 1f - ((float)remainTick / (float)totalTick);

            if (value < 0f)
                value = 0f;
            else if (value > 1f)
                value = 1f;

            // Throttles slider writes; lastUpdateTick starts at 0, so the first write happens once
            // the server tick reaches the period.
            long updateTick = (long)Logic.Static.Entity.ServerTick - this.lastUpdateTick;
            if (updateTick < this.UpdatePeriodTick)
                return;
            
            this.lastUpdateTick = (long)Logic.Static.Entity.ServerTick;
            this.Slider.SetValue(value);
        }
    }
}
