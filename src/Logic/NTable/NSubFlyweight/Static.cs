/*
 * Holds one shared instance that lists the condition names accepted for switching. The private
 * constructor registers every name into SwitchConditionRegister, and the static initializer
 * creates the only instance. The names are stored as plain strings in the register. Several of
 * them, such as the StaggeringStrikes and Teleport_Upgrade series, use the same spelling as
 * members of Option.Type.EBoolean, though nothing in this class links the two.
 */
using Swift.Infra;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using UnityEngine;
using Logic.NTable.NFlyweight;
namespace Logic.NTable.NSubFlyweight
{
    public class Static
    {
        /// <summary>
        /// Filled entirely by the constructor. The field is public and can still be changed after
        /// construction.
        /// </summary>
        public Swift.Infra.NFlyweight.Register SwitchConditionRegister = new Swift.Infra.NFlyweight.Register();
        #region Constructor
        /// <summary>
        /// Private, so the static field below is the only instance that exists.
        /// </summary>
        private Static()
        {
            SwitchConditionRegister.Regist("PolingMoon");
            SwitchConditionRegister.Regist("RisingSun");
            SwitchConditionRegister.Regist("Ground");
            SwitchConditionRegister.Regist("Air");
            SwitchConditionRegister.Regist("AdrenalineBoost");
            SwitchConditionRegister.Regist("AutoHunt");
            SwitchConditionRegister.Regist("BeyondLink1");
            SwitchConditionRegister.Regist("BeyondLink2");
            SwitchConditionRegister.Regist("BeyondLink3");
            SwitchConditionRegister.Regist("CheckLinkSkill");
            SwitchConditionRegister.Regist("KeyDownLeft");
            SwitchConditionRegister.Regist("KeyDownRight");
            SwitchConditionRegister.Regist("KeyDownLeftRight");
            SwitchConditionRegister.Regist("SmashSwingLink");
            SwitchConditionRegister.Regist("Teleport_Upgrade1");
            SwitchConditionRegister.Regist("Teleport_Upgrade2");
            SwitchConditionRegister.Regist("Teleport_Upgrade3");
            SwitchConditionRegister.Regist("Teleport_Upgrade4");
            SwitchConditionRegister.Regist("Teleport_Upgrade5");
            SwitchConditionRegister.Regist("KeyDownDown");
            SwitchConditionRegister.Regist("KeyDownUp");
            SwitchConditionRegister.Regist("StaggeringStrikes1");
            SwitchConditionRegister.Regist("StaggeringStrikes2");
            SwitchConditionRegister.Regist("StaggeringStrikes3");
            SwitchConditionRegister.Regist("StaggeringStrikes4");
            SwitchConditionRegister.Regist("StaggeringStrikes5");
            SwitchConditionRegister.Regist("StaggeringStrikes6");
            SwitchConditionRegister.Regist("StaggeringStrikes7");
            SwitchConditionRegister.Regist("StaggeringStrikes8");
            SwitchConditionRegister.Regist("StaggeringStrikes9");
            SwitchConditionRegister.Regist("StaggeringStrikes10");
            // BooleanOption and ServantBooleanOption are registered as ordinary names alongside
            // the skill and key conditions.
            SwitchConditionRegister.Regist("BooleanOption");
            SwitchConditionRegister.Regist("ServantBooleanOption");
            SwitchConditionRegister.Regist("ServantCheckIngSkill");
            SwitchConditionRegister.Regist("ServantCheckNotUseSkill");
        }
        #endregion

        /// <summary>
        /// Created by the static initializer, before Instance is first read, so the register is
        /// already full when any caller can reach it.
        /// </summary>
        static Static instance = new Static();
        public static Static Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
