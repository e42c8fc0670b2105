using System;
using System.Collections.Generic;
using UnityEngine;
using Logic.NFeature;
using Select = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select;
using Suspect = NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect;
using HitOffset = Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea
{
    /// <summary>
    /// Area selection shared by the selecters: every field agent the relation accepts and the
    /// select's area shape contains, measured from a given position and direction. A box is
    /// centred on its x and stands on its y, as the target detector measures it.
    /// </summary>
    public static class Area
    {
        public enum EFourDirection
        {
            Left,
            Right,
            Up,
            Down,
        }

        public static void SelectAll(UInt64 tick, IAgent attacker, Vector3 position, Boolean direction, Select flyweight, List<Suspect.Data> dataList)
        {
            SelectAll(tick, attacker, position, direction ? EFourDirection.Right : EFourDirection.Left, flyweight, dataList);
        }

        /// <summary>
        /// Adds one Data per selected agent, for its nearest hit box; distance is from position to
        /// the box along the direction's axis.
        /// </summary>
        public static void SelectAll(UInt64 tick, IAgent attacker, Vector3 position, EFourDirection direction, Select flyweight, List<Suspect.Data> dataList)
        {
            IArea area = flyweight.origin.Area as IArea;
            NRelative.IRelative relative = flyweight.origin.Relative as NRelative.IRelative;
            // A select without a rect has no area and selects nobody.
            if (null == area)
            {
                return;
            }

            bool horizontal = EFourDirection.Left == direction || EFourDirection.Right == direction;
            foreach (KeyValuePair<UInt32, IAgent> item in Logic.NFeature.NAgent.Static.Container)
            {
                IAgent agent = item.Value;
                NGameObject.NObject.NField.Agent objTarget = agent.Pair as NGameObject.NObject.NField.Agent;
                if (null == objTarget || null == objTarget.transform || null == agent.Property.Actor)
                {
                    continue;
                }

                if (!relative.CanSelect(tick, attacker, agent))
                {
                    continue;
                }

                Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight actor = agent.Property.Actor.Flyweight;
                Suspect.Data nearest = null;
                int boxCount = Math.Max(1, actor.HitOffset.Count);
                for (int i = 0; i < boxCount; ++i)
                {
                    HitOffset hitOffset = (0 < actor.HitOffset.Count) ? actor.HitOffset[i] : null;
                    Vector3 targetPosition = objTarget.transform.position;
                    int width = actor.Width;
                    int height = actor.Height;
                    if (null != hitOffset)
                    {
                        targetPosition.x += hitOffset.RelativeX;
                        targetPosition.y += hitOffset.RelativeY;
                        width = hitOffset.Width;
                        height = hitOffset.Height;
                    }

                    int distance = (int)Math.Abs(horizontal ? targetPosition.x - position.x : targetPosition.y - position.y);
                    if (!area.IsSelected(position, direction, distance, targetPosition, width, height, flyweight))
                    {
                        continue;
                    }

                    if (null == nearest || distance < nearest.distance)
                    {
                        nearest = new Suspect.Data();
                        nearest.distance = distance;
                        nearest.agent = agent;
                        nearest.hitOffset = hitOffset;
                    }
                }

                if (null != nearest)
                {
                    dataList.Add(nearest);
                }
            }
        }

        /// <summary>
        /// Hits the nearest agents in the area at tick, at most MaxCount of them (none or less
        /// means no limit; with UseSelectMaxCount the attacker's SelectMaxCount option adds to it).
        /// skipAgent is never hit.
        /// </summary>
        public static void SelectMaxCount(UInt64 tick, IAgent attacker, Vector3 position, Boolean direction, Select flyweight, NGameObject.NObject.NField.NSkillPreProcessor.Result result, IAgent skipAgent = null)
        {
            List<Suspect.Data> dataList = new List<Suspect.Data>();
            SelectAll(tick, attacker, position, direction, flyweight, dataList);
            dataList.Sort(new Suspect.Data.Comparer());

            int maxCount = flyweight.origin.MaxCount;
            if (flyweight.origin.UseSelectMaxCount && 0 < maxCount)
            {
                maxCount += attacker.Property.Battler.Option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.SelectMaxCount);
            }

            int count = 0;
            foreach (Suspect.Data data in dataList)
            {
                if (data.agent == skipAgent)
                {
                    continue;
                }

                if (0 < maxCount && count >= maxCount)
                {
                    break;
                }

                NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                contact.tick = tick;
                contact.agent = data.agent;
                contact.hitOffset = data.hitOffset;
                result.ContactList.Add(contact);
                ++count;
            }
        }

        /// <summary>
        /// The rect shapes: along the direction the area runs from EmptyWidth/2 to Width/2 in front
        /// (front) and the same behind (back); across it, DownHeight below and UpHeight above.
        /// </summary>
        public static bool IsInRect(Vector3 from, EFourDirection direction, int distance, Vector3 target, int width, int height, Select flyweight, bool front, bool back)
        {
            Logic.NTable.NFlyweight.NBattle.NResult.BinarySelect.RectSub rect = flyweight.origin.Rect;
            float along, alongHalf, across, acrossHalf;
            Measure(from, direction, distance, target, width, height, out along, out alongHalf, out across, out acrossHalf);

            if (!Overlap(-rect.DownHeight, rect.UpHeight, across, acrossHalf))
            {
                return false;
            }

            bool inFront = front && Overlap(rect.EmptyWidth / 2, rect.Width / 2, along, alongHalf);
            bool inBack = back && Overlap(-(rect.Width / 2), -(rect.EmptyWidth / 2), along, alongHalf);
            return inFront || inBack;
        }

        /// <summary>
        /// The triangle: raised by TrianglePositionUp, it opens in front from a point to Width/2,
        /// where it spans DownHeight below and UpHeight above.
        /// </summary>
        public static bool IsInTriangle(Vector3 from, EFourDirection direction, int distance, Vector3 target, int width, int height, Select flyweight)
        {
            Logic.NTable.NFlyweight.NBattle.NResult.BinarySelect.RectSub rect = flyweight.origin.Rect;
            from.y += rect.TrianglePositionUp;
            float along, alongHalf, across, acrossHalf;
            Measure(from, direction, distance, target, width, height, out along, out alongHalf, out across, out acrossHalf);

            float length = rect.Width / 2;
            if (0 >= length || !Overlap(0, length, along, alongHalf))
            {
                return false;
            }

            // The widest part of the triangle that the box reaches is at its far edge.
            float reach = Math.Min(length, along + alongHalf) / length;
            return Overlap(-rect.DownHeight * reach, rect.UpHeight * reach, across, acrossHalf);
        }

        /// <summary>
        /// The box centre relative to from: along is positive in front, across is up (or, for a
        /// vertical direction, to the right); each with the box's half size on that axis.
        /// </summary>
        static void Measure(Vector3 from, EFourDirection direction, int distance, Vector3 target, int width, int height, out float along, out float alongHalf, out float across, out float acrossHalf)
        {
            float centerY = target.y + height / 2;
            switch (direction)
            {
                case EFourDirection.Left:
                case EFourDirection.Right:
                    bool right = EFourDirection.Right == direction;
                    along = ((target.x >= from.x) == right) ? distance : -distance;
                    alongHalf = width / 2;
                    across = centerY - from.y;
                    acrossHalf = height / 2;
                    break;
                default:
                    bool up = EFourDirection.Up == direction;
                    along = up ? centerY - from.y : from.y - centerY;
                    alongHalf = height / 2;
                    across = target.x - from.x;
                    acrossHalf = width / 2;
                    break;
            }
        }

        static bool Overlap(float low, float high, float center, float half)
        {
            return center + half >= low && center - half <= high;
        }
    }
}
