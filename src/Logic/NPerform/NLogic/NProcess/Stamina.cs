/*
 * Reports stamina and auto-play length from the account on Static.Entity. Outside battle the
 * stored stamina is returned; in battle getStamina adds the whole thousands of ticks elapsed since
 * StaminaTick. GetAutoPlayTimeLength builds its outputs from ExpandStamina and a configured limit.
 */
using System;

namespace Logic.NPerform.NLogic.NProcess
{
	public class Stamina
	{
        #region Lifetime

        public Stamina()
        {
        }

        #endregion

        static private int getStamina()
        {
            if (Static.Entity.Account.Battle == false)
                return Static.Entity.Account.Stamina;

            UInt64 staminaTick = Static.Entity.Account.StaminaTick;

            Int32  offset = 0;

            // Only a StaminaTick in the past adds anything, and integer division drops the
            // remainder. StaminaTick 5000 with ServerTick 12500 gives offset 7; a StaminaTick at
            // or after ServerTick gives 0.
            if (staminaTick < Static.Entity.ServerTick)
                offset = (Int32)((Static.Entity.ServerTick - staminaTick) / 1000);

            return Static.Entity.Account.Stamina + offset;
        }

        static private int getExpandStamina()
        {
            if (Static.Entity.Account.Battle == false)
                return Static.Entity.Account.ExpandStamina;

            if (Static.Entity.Account.ExpandStamina <= 0)
                return Static.Entity.Account.ExpandStamina;

            return Static.Entity.Account.ExpandStamina;
        }

        public static Int32 GetStamina(out Int32 stamina, out Int32 remainStamina, out Int32 maxStamina)
        {
			stamina       = getStamina();
            remainStamina = 0;
            maxStamina    = 0;

            // remainStamina and maxStamina are always 0 here, and the return value is always 1.
            return 1;
        }

        public static void GetAutoPlayTimeLength(out Int32 stamina, out Int32 bonusStamina, out Int32 remainStamina, out Int32 maxStamina)
        {
            stamina = 0;
            // getExpandStamina returns Account.ExpandStamina on every path. remainStamina copies
            // that value, and maxStamina comes from the AutoPlayLimitTimeLength setting.
            bonusStamina  = getExpandStamina();
            remainStamina = 0;
            maxStamina    = 0;

            maxStamina    = Logic.NConfig.Static.NLogic.Account.AutoPlayLimitTimeLength;
            remainStamina = bonusStamina;
        }
	}
}
