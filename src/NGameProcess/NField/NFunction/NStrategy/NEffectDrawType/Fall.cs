/*
 * Scatters copies of a visual element over a rectangle around the effect and gives each one a
 * random start delay, then hands each position and tick to the Context. The rectangle spans Width
 * horizontally, centred on zero, and runs from DownHeight below to UpHeight above. It is cut into
 * a DrawWidthCount by DrawHeightCount grid. Draw number count fills the cells row by row, so the
 * copies spread evenly. AddVisual places DrawCount copies in the world, and AddVisualUI places a
 * third of them under a UI root with the same placement rules.
 */
using System;
using NGameObject.NObject.NField.NEffect.NCommon;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{
    class Fall
        : IStrategy
    {
        public string Type{get{ return "Fall"; }}

        /// <summary>
        /// Each offset is relative to the context's origin. If either grid count is zero, every
        /// copy stays at Vector3.zero, because position is only assigned inside the grid branch.
        /// </summary>
        public void AddVisual(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, Context context)
        {
            ulong virtualTick = context.Tick;
            Vector3 position = Vector3.zero;

            for (int count = 0; count < flyweight.DrawCount; ++count)
            {
                // Also guards the divisions by the grid counts below.
                if (flyweight.DrawRect.DrawWidthCount != 0 && flyweight.DrawRect.DrawHeightCount != 0)
                {//计算
                    //计算宽度
                    int x = count % flyweight.DrawRect.DrawWidthCount;
                    //计算高度
                    int y = count / flyweight.DrawRect.DrawWidthCount;

                    //宽度开始
                    int widthStart = x * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount;
                    //宽度结束
                    int widthEnd = (x + 1) * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount;

                    // Example: Width 100, DrawWidthCount 4 and count 5 give x 1 and y 1, so the
                    // column runs from 25 to 50. The swap only matters when Width is negative.
                    int min  = 0;
                    int max = 0;

                    if (widthStart < widthEnd)
                    {
                        min = widthStart;
                        max = widthEnd;
                    }
                    else
                    {
                        min = widthEnd;
                        max = widthStart;
                    }

                    // With ints, Random.Range excludes max, so the example yields 25..49, and
                    // subtracting half the width recentres it to -25..-1. When min equals max the
                    // result is min.
                    int positionX = UnityEngine.Random.Range(min,max) - flyweight.DrawRect.Width / 2;

                    //高度开始
                    int heightStart = y * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount;
                    //高度结束
                    int heightEnd = (y + 1) * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount;

                    // Rows split UpHeight + DownHeight. With Up 60, Down 40 and two rows, row 1
                    // spans 50 to 100. Once count reaches DrawWidthCount * DrawHeightCount, y
                    // passes the last row and copies land above UpHeight.
                    int min2 = 0;
                    int max2 = 0;

                    if (heightStart < heightEnd)
                    {
                        min2 = heightStart;
                        max2 = heightEnd;
                    }
                    else
                    {
                        min2 = heightEnd;
                        max2 = heightStart;
                    }
                    // Subtracting DownHeight puts row 0 at the bottom edge, so the example row
                    // gives 10..59.
                    int positionY = UnityEngine.Random.Range(min2, max2) - flyweight.DrawRect.DownHeight;
                    //计算坐标
                    position = new UnityEngine.Vector3(positionX, positionY);

                }


                //计算开始时间点
                int randomStartTime = 0;
                // The delay is 0..RandomStartTimeLenth-1 ticks. A zero length starts every copy at
                // context.Tick.
                if (flyweight.DrawRect.RandomStartTimeLenth != 0)
                    randomStartTime = UnityEngine.Random.Range(0, flyweight.DrawRect.RandomStartTimeLenth);
                // The tick is rebuilt from context.Tick on each pass, so delays do not add up
                // across copies.
                virtualTick = context.Tick + (ulong)randomStartTime;

                //添加协程
                context.AddVisual(flyweight, virtualTick, position);
            }
        }

        /// <summary>
        /// DrawCount is integer-divided by three, so fewer than three draws produce nothing. With
        /// 10 the loop runs 3 times and only uses grid cells 0..2, which all lie in the first row
        /// when DrawWidthCount is at least 3.
        /// </summary>
        public void AddVisualUI(UnityEngine.GameObject rootObject, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, Context context)
        {
            ulong virtualTick = context.Tick;
            Vector3 position = Vector3.zero;

            //只生成三分之一光点
            for (int count = 0; count < flyweight.DrawCount /3; ++count)
            {
                if (flyweight.DrawRect.DrawWidthCount != 0 && flyweight.DrawRect.DrawHeightCount != 0)
                {//计算
                    //计算宽度
                    int x = count % flyweight.DrawRect.DrawWidthCount;
                    //计算高度
                    int y = count / flyweight.DrawRect.DrawWidthCount;

                    //宽度开始
                    int widthStart = x * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount;
                    //宽度结束
                    int widthEnd = (x + 1) * flyweight.DrawRect.Width / flyweight.DrawRect.DrawWidthCount;

                    int min = 0;
                    int max = 0;

                    if (widthStart < widthEnd)
                    {
                        min = widthStart;
                        max = widthEnd;
                    }
                    else
                    {
                        min = widthEnd;
                        max = widthStart;
                    }

                    int positionX = UnityEngine.Random.Range(min, max) - flyweight.DrawRect.Width / 2;

                    //高度开始
                    int heightStart = y * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount;
                    //高度结束
                    int heightEnd = (y + 1) * (flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) / flyweight.DrawRect.DrawHeightCount;

                    int min2 = 0;
                    int max2 = 0;

                    if (heightStart < heightEnd)
                    {
                        min2 = heightStart;
                        max2 = heightEnd;
                    }
                    else
                    {
                        min2 = heightEnd;
                        max2 = heightStart;
                    }
                    int positionY = UnityEngine.Random.Range(min2, max2) - flyweight.DrawRect.DownHeight;
                    //计算坐标
                    position = new UnityEngine.Vector3(positionX, positionY);

                }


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
