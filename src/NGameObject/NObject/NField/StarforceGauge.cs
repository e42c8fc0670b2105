/*
 * Shows or hides the starforce gauge on the main interface and refreshes it from the user's
 * starforce count and the world's required count. The gauge is hidden when the world has no
 * starforce data or a count of zero, and shown otherwise. Two cached counts let Update skip the
 * slider and text refresh when nothing changed. They start at -1 and go back to -1 when the gauge
 * is hidden.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public class StarforceGauge
    {

        int lastUpdateStarforceCount = -1;
        int lastUpdateWorldStarforceCount = -1;

        public StarforceGauge()
        {
        }

        public void Update()
        {
            // Returns at once when no world data is loaded, so the gauge keeps whatever state it
            // had.
            var field = Static.Instance.Field;
            /// 월드정보가 있을때만 이후의 코드가 실행되야 한다.
            if(null == field.World.Flyweight)
                return;
                
            var controller = field.MainInterface.Control;

            /// 스타포스가 0개일 때는 UI비활성화.
            if (field.World.Flyweight.Logic.StarForce.Null || 0 == field.World.Flyweight.Logic.StarForce.Count)
            {
                // Deactivates and resets the cache only if the gauge is visible, so repeated calls
                // while there is no starforce do nothing further.
                if (controller.StarforceGauge.gameObject.activeInHierarchy)
                {
                    this.lastUpdateStarforceCount = -1;
                    this.lastUpdateWorldStarforceCount = -1;

                    controller.StarforceGauge.gameObject.SetActive(false);
                }

                return;
            }

            var refreshTime = false;
            
            /// 스타포스가 0 이상일 때는 UI활성화.
            if (false == controller.StarforceGauge.gameObject.activeInHierarchy)
            {
                // Becoming visible forces a redraw even when the cached counts already match the
                // current values.
                refreshTime = true;

                controller.StarforceGauge.gameObject.SetActive(true);
            }

            var starforceCount = Logic.Static.Entity.User.Property.Battler.Result.StarforceCount;
            var totalStarforceCount = field.World.Flyweight.Logic.StarForce.Count;

            if(false == refreshTime
                && lastUpdateStarforceCount == starforceCount
                && lastUpdateWorldStarforceCount == totalStarforceCount)
                return;

            // The cache is updated before drawing, so the next call with the same counts returns
            // early.
            this.lastUpdateStarforceCount = starforceCount;
            this.lastUpdateWorldStarforceCount = totalStarforceCount;

            /// 게이지
            var value = (float)starforceCount / (float)totalStarforceCount;
            // The total is nonzero here because zero returned earlier. Example: 3 of 5 gives a
            // slider value of 0.6.
            controller.StarforceGauge.Slider.SetValue(value);

            /// 수치
            var builder = new system::Text.StringBuilder();

            // At or above the total, the text is plain "count / total". Below it, each number is
            // wrapped in the color tag and closed with [-], so 3 of 5 yields "[ff3209]3[-] /
            // [ff3209]5[-]".
            if (starforceCount >= totalStarforceCount)
            {
                builder.Append(starforceCount);
                builder.Append(" / ");
                builder.Append(totalStarforceCount);
            }
            else
            {
                // color.
                builder.Append("[ff3209]");
                builder.Append(starforceCount);
                builder.Append("[-]");

                builder.Append(" / ");

                // color.
                builder.Append("[ff3209]");
                builder.Append(totalStarforceCount);
                builder.Append("[-]");
            }

            controller.StarforceGauge.ValueText.SetText(builder.ToString(), false);
        }
    }
}
