/*
 * Places copies of a visual element on the terrain cells inside a rectangle around the effect's
 * position, so the effect follows the ground. Both methods build the same box: half of Width on
 * either side of the centre, DownHeight below and UpHeight above. They ask NPhysics for the cells
 * in that box, grouped by terrain, and thin each terrain's cells to keep a horizontal gap of
 * DrawInterval. Each kept cell's offset from the centre, with a random start tick, goes to the
 * Context. AddVisual targets the world, and AddVisualUI targets a UI root.
 */
using System;
using System.Collections.Generic;
using NGameObject.NObject.NField.NEffect.NCommon;
using UnityEngine;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{
    class Land
        : IStrategy
    {
        public string Type { get { return "Land"; } }

        public void AddVisual(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, Context context)
        {
            //寻找范围内的cell
            Dictionary<Terrain, List<Cell>> cellInfo;
            float centerX = context.Position.x;
            float centerY = context.Position.y;
            // Width / 2 is an integer division done before widening to float, so an odd width such
            // as 101 extends 50 on each side.
            float minX = centerX - flyweight.DrawRect.Width / 2;
            float minY = centerY - flyweight.DrawRect.DownHeight;
            float maxX = centerX + flyweight.DrawRect.Width / 2;
            float maxY = centerY + flyweight.DrawRect.UpHeight;

            // Cells are visited in the order each list holds them, and the spacing rule below
            // depends on that order.
            NPhysics.NMatrix.Static.Command.FindRectCell(minX, minY, maxX, maxY, out cellInfo);

            ulong virtualTick = context.Tick;
            Vector3 position = Vector3.zero;

            //迭代范围内的地形
            foreach (var cellList in cellInfo)
            {//迭代范围内的cell
                // The spacing threshold restarts for each terrain, so cells on different terrains
                // are never thinned against each other.
                float minDrawX = 0;
                foreach (var cell in cellList.Value)
                {//判断是否在范围允许的坐标中
                    float cellPositionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);
                    // A cell is kept only if it lies at least DrawInterval past the last kept cell
                    // in this list. The first cell must reach DrawInterval measured from zero.
                    // Example: with interval 2 and cells at x 2, 3, 4, 7, the cells at 2, 4 and 7
                    // are kept.
                    if (minDrawX + flyweight.DrawRect.DrawInterval > cellPositionX)
                        continue;

                    minDrawX = cellPositionX;

                    // The Context receives the cell's position minus the centre, so each copy is
                    // placed relative to the effect.
                    float positionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);
                    float positionY = NPhysics.NMatrix.Convert.ToPositionY(cell.CellY);
                    //计算坐标
                    position = new UnityEngine.Vector3(positionX - centerX, positionY - centerY);

                    //计算开始时间点
                    int randomStartTime = 0;
                    // A fresh delay of 0..RandomStartTimeLenth-1 ticks is drawn for each kept
                    // cell, always counted from context.Tick.
                    if (flyweight.DrawRect.RandomStartTimeLenth != 0)
                        randomStartTime = UnityEngine.Random.Range(0, flyweight.DrawRect.RandomStartTimeLenth);
                    virtualTick = context.Tick + (ulong)randomStartTime;

                    //添加协程
                    context.AddVisual(flyweight, virtualTick, position);
                }
            }
        }


        /// <summary>
        /// Uses the same box, spacing and delay rules as AddVisual, and attaches each copy under
        /// rootObject.
        /// </summary>
        public void AddVisualUI(UnityEngine.GameObject rootObject, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, Context context)
        {
            //寻找范围内的cell
            Dictionary<Terrain, List<Cell>> cellInfo;
            float centerX = context.Position.x;
            float centerY = context.Position.y;
            float minX = centerX - flyweight.DrawRect.Width / 2;
            float minY = centerY - flyweight.DrawRect.DownHeight;
            float maxX = centerX + flyweight.DrawRect.Width / 2;
            float maxY = centerY + flyweight.DrawRect.UpHeight;

            NPhysics.NMatrix.Static.Command.FindRectCell(minX, minY, maxX, maxY, out cellInfo);

            ulong virtualTick = context.Tick;
            Vector3 position = Vector3.zero;

            //迭代范围内的地形
            foreach (var cellList in cellInfo)
            {//迭代范围内的cell
                float minDrawX = 0;
                foreach (var cell in cellList.Value)
                {//判断是否在范围允许的坐标中
                    float cellPositionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);
                    if (minDrawX + flyweight.DrawRect.DrawInterval > cellPositionX)
                        continue;

                    minDrawX = cellPositionX;

                    float positionX = NPhysics.NMatrix.Convert.ToPositionX(cell.CellX);
                    float positionY = NPhysics.NMatrix.Convert.ToPositionY(cell.CellY);
                    //计算坐标
                    position = new UnityEngine.Vector3(positionX - centerX, positionY - centerY);

                    //计算开始时间点
                    int randomStartTime = 0;
                    if (flyweight.DrawRect.RandomStartTimeLenth != 0)
                        randomStartTime = UnityEngine.Random.Range(0, flyweight.DrawRect.RandomStartTimeLenth);
                    virtualTick = context.Tick + (ulong)randomStartTime;

                    //添加协程
                    context.AddVisualUI(rootObject, flyweight, virtualTick, position);
                }
            }
        }
    }
}
