/*
 * Undoes the transfer tutorial's fake data. It writes the world flyweight saved in the transfer
 * Context back to the user's world property. It then clears the transfer UI and reopens the map
 * for the focused NPC's dummy and world group set.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 이동에 가짜데이터를 제거하는 전략
    /// </summary>
    public class ClearFake : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Transfer_ClearFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            if(null == field.Transfer || null == field.Transfer.Control) { return; }

            NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.Context context = field.SystemTutorial.ActiveSubject.Context as NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.Context;

            // The user's world is set from the saved context before the map is rebuilt.
            global::Logic.Static.Entity.User.Property.World.Flyweight = context.WorldFlyweight;

            // The group set comes from the focused NPC's world, not from the user's world that was
            // just restored.
            var groupSetFlyweight = field.Transfer.FocusNpc.Property.World.Flyweight.WorldGroup.WorldGroupSet;
            var dummyFlyweight = field.Transfer.FocusNpc.Property.Dummy.Flyweight;
            // Clear runs before OpenMap, so the map is rebuilt from an empty state.
            NFunction.Transfer.Clear();
            NFunction.Transfer.OpenMap(dummyFlyweight, groupSetFlyweight);
        }
    }
}
