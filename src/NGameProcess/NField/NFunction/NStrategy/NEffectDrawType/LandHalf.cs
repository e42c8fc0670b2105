/*
 * Spreads one visual element over the terrain cells that lie under a rectangle around the context
 * position. Both methods build the rectangle from the draw rect's width and its up and down
 * heights. They ask the physics matrix for the cells in that rectangle, grouped by terrain, thin
 * those cells by DrawInterval, and add one visual per kept cell. Each visual is offset from the
 * context position to the cell and delayed by a random number of ticks. AddVisual sends results to
 * context.AddVisual and AddVisualUI to context.AddVisualUI under a root object; the steps are
 * otherwise identical, so a change to one should be made in both.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{
    using System;    
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class LandHalf : IStrategy
    {
        #region Constructor
        public LandHalf()
        {                                
        }
        #endregion

        #region Property
        public string Type
        {
            get
            {                
                return "LandHalf";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.IStrategy Member
        public void AddVisual(Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            float positionX = context.Position.x;
            float positionY = context.Position.y;
            int drawWidth = flyweight.DrawRect.Width;

            #region 방향값 적용
            // When Direction is false the width is negated, so the rectangle reaches left of the
            // position instead of right.
            if (!context.Direction)
            {
                drawWidth = -drawWidth;
            }
            #endregion

            #region 사각 영역 구성
            float fromX = positionX;
            // A negative width moves the left edge back so from/to stay ordered: at x 100 with
            // width 40, Direction true gives 100..140 and Direction false gives 60..100.
            if (drawWidth < 0)
            {
                fromX += drawWidth;
            }
            // The vertical span runs from DownHeight below the position to UpHeight above it.
            float fromY = positionY - flyweight.DrawRect.DownHeight;

            float toX = fromX + Math.Abs(drawWidth);
            float toY = positionY + flyweight.DrawRect.UpHeight;
            #endregion

            Dictionary<NPhysics.NMatrix.Terrain, List<NPhysics.NMatrix.Cell>> findedRects;
            NPhysics.NMatrix.Static.Command.FindRectCell(fromX, fromY, toX, toY, out findedRects);

            #region 지형별로 시각효과를 출력한다.
            ulong tick = context.Tick;
            UnityEngine.Vector3 landOffset = UnityEngine.Vector3.zero;

            foreach (KeyValuePair<NPhysics.NMatrix.Terrain, List<NPhysics.NMatrix.Cell>> kv in findedRects)
            {
                // The spacing tracker resets for each terrain, so cells of different terrains at
                // the same X can each get a visual.
                float lastPositionX = 0;

                foreach (NPhysics.NMatrix.Cell cell in kv.Value)
                {                    
                    float cellPositionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);

                    // A cell is skipped when it is less than DrawInterval past the last drawn
                    // cell. With interval 30 and cells at 100, 110, 130, 140 in that order, 100
                    // and 130 draw, while 110 and 140 are skipped.
                    if (lastPositionX + flyweight.DrawRect.DrawInterval > cellPositionX)
                    {
                        continue;
                    }

                    lastPositionX = cellPositionX;

                    float cellPositionY = NPhysics.NMatrix.Convert.ToPositionY(cell.CellY);

                    #region 지형 기준으로 효과를 누적 출력한다.
                    // The offset is relative to the context position, so the visual lands on the
                    // cell itself.
                    landOffset = new UnityEngine.Vector3(cellPositionX - positionX, cellPositionY - positionY);

                    int randomStartTime = 0;
                    // UnityEngine.Random.Range with ints excludes the maximum, so the delay falls
                    // in 0..RandomStartTimeLenth-1; a length of zero means no delay.
                    if (flyweight.DrawRect.RandomStartTimeLenth != 0)
                    {
                        randomStartTime = UnityEngine.Random.Range(0, flyweight.DrawRect.RandomStartTimeLenth);
                    }
                    // The tick is rebuilt from context.Tick for each cell, so delays do not
                    // accumulate across cells.
                    tick = context.Tick + (ulong)randomStartTime;

                    context.AddVisual(flyweight, tick, landOffset);
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Same rectangle, cell search, spacing and delay steps as AddVisual, but each visual is
        /// added under rootObject through the UI path.
        /// </summary>
        public void AddVisualUI(UnityEngine.GameObject rootObject, Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            float positionX = context.Position.x;
            float positionY = context.Position.y;
            int drawWidth = flyweight.DrawRect.Width;

            #region 방향값 적용
            if (!context.Direction)
            {
                drawWidth = -drawWidth;
            }
            #endregion

            #region 사각 영역 구성
            float fromX = positionX;
            if (drawWidth < 0)
            {
                fromX += drawWidth;
            }
            float fromY = positionY - flyweight.DrawRect.DownHeight;

            float toX = fromX + Math.Abs(drawWidth);
            float toY = positionY + flyweight.DrawRect.UpHeight;
            #endregion

            Dictionary<NPhysics.NMatrix.Terrain, List<NPhysics.NMatrix.Cell>> findedRects;
            NPhysics.NMatrix.Static.Command.FindRectCell(fromX, fromY, toX, toY, out findedRects);

            #region 지형별로 시각효과를 출력한다.
            ulong tick = context.Tick;
            UnityEngine.Vector3 landOffset = UnityEngine.Vector3.zero;

            foreach (KeyValuePair<NPhysics.NMatrix.Terrain, List<NPhysics.NMatrix.Cell>> kv in findedRects)
            {
                // Reset per terrain, as in AddVisual.
                float lastPositionX = 0;

                foreach (NPhysics.NMatrix.Cell cell in kv.Value)
                {
                    // 동일한 X 위치에 연속으로 출력하면 부담될수 있기 때문에 조절한다.
                    float cellPositionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);

                    if (lastPositionX + flyweight.DrawRect.DrawInterval > cellPositionX)
                    {
                        continue;
                    }

                    lastPositionX = cellPositionX;

                    #region 지형 기준으로 효과를 누적 출력한다.                    
                    float cellPositionY = NPhysics.NMatrix.Convert.ToPositionY(cell.CellY);

                    // Offset from the context position to the cell, as in AddVisual.
                    landOffset = new UnityEngine.Vector3(cellPositionX - positionX, cellPositionY - positionY);

                    int randomStartTime = 0;
                    if (flyweight.DrawRect.RandomStartTimeLenth != 0)
                    {
                        randomStartTime = UnityEngine.Random.Range(0, flyweight.DrawRect.RandomStartTimeLenth);
                    }
                    // Per-cell delay, not accumulated, as in AddVisual.
                    tick = context.Tick + (ulong)randomStartTime;

                    context.AddVisualUI(rootObject, flyweight, tick, landOffset);
                    #endregion
                }
            }
            #endregion
        }
        #endregion
    }
}
