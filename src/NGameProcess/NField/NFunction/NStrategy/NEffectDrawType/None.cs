/*
 * Draws the visual element once, at the context's own position and tick with a zero offset, for
 * both the world path and the UI path.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class None : IStrategy
    {
        #region Constructor
        public None()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "None";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.IStrategy Member
        public void AddVisual(Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
            context.AddVisual(flyweight, context.Tick, offset);
        }

        public void AddVisualUI(UnityEngine.GameObject rootObject, Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
            context.AddVisualUI(rootObject, flyweight, context.Tick, offset);
        }
        #endregion
    }
}
