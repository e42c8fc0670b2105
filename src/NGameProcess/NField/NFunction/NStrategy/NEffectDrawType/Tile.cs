/*
 * Lays DrawCount copies of a visual element on a grid inside the draw rect, filling row by row
 * with DrawWidthCount columns. All copies share the context tick, so they start together.
 * AddVisual and AddVisualUI are identical except for the context method they call.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{    
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class Tile : IStrategy
    {
        #region Constructor
        public Tile()
        {                              
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "Tile";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.IStrategy Member
        public void AddVisual(Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            ulong tick = context.Tick;
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;

            for (int index = 0; index < flyweight.DrawCount; index++)
            {
                #region 연출 타점 결정
                // When either grid count is zero, no offset is computed and every copy is drawn at
                // the zero offset.
                if (flyweight.DrawRect.DrawWidthCount != 0 && flyweight.DrawRect.DrawHeightCount != 0)
                { 
                    // The index maps row-major to a column and a row. If DrawCount exceeds the
                    // column count times DrawHeightCount, the row keeps growing and extra copies
                    // land above the rectangle.
                    int countWidth = index % flyweight.DrawRect.DrawWidthCount;
                    int countHeight = index / flyweight.DrawRect.DrawWidthCount;

                    // Multiplying before dividing keeps integer precision. For example, with 3
                    // columns, 2 rows, Width 90, UpHeight 40 and DownHeight 20, index 4 is column
                    // 1, row 1, giving offset (1*90/3-45, 1*60/2-20) = (-15, 10).
                    int offsetWidth = countWidth * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount - flyweight.DrawRect.Width / 2;
                    int offsetHeight = countHeight * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount - flyweight.DrawRect.DownHeight;

                    offset = new UnityEngine.Vector3(offsetWidth, offsetHeight);
                }
                #endregion

                // The tick is never changed, so all tiles start at the context tick.
                context.AddVisual(flyweight, tick, offset);
            }
        }

        public void AddVisualUI(UnityEngine.GameObject rootObject, Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            ulong tick = context.Tick;
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;

            for (int index = 0; index < flyweight.DrawCount; index++)
            {
                #region 연출 타점 결정
                // Same grid rules as AddVisual.
                if (flyweight.DrawRect.DrawWidthCount != 0 && flyweight.DrawRect.DrawHeightCount != 0)
                {
                    int countWidth = index % flyweight.DrawRect.DrawWidthCount;
                    int countHeight = index / flyweight.DrawRect.DrawWidthCount;

                    int offsetWidth = countWidth * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount - flyweight.DrawRect.Width / 2;
                    int offsetHeight = countHeight * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount - flyweight.DrawRect.DownHeight;

                    offset = new UnityEngine.Vector3(offsetWidth, offsetHeight);
                }
                #endregion

                context.AddVisualUI(rootObject, flyweight, tick, offset);
            }
        }
        #endregion
    }
}
