/*
 * Describes a flight jump from a start point to a target point at a given speed, starting at
 * FromTick and followed by a fall speed. It always overwrites and always counts as jumping. Create
 * fills the seven fields from arguments or an AReader in one order, and Serialize writes them in
 * that same order. Destroy zeroes them before calling destroy. Unlike Chain, it stores no target
 * tick, only the start tick.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 飞行跳（符灌飞行）
    /// </summary>
    public class Fly : IJump
    {
        public ulong FromTick;

        public int FromX;

        public int FromY;

        public int ToX;

        public int ToY;

        public int Speed;

        public int AfterFallSpeed;

        public Fly()
        {
        }

        public override bool IsOverwrite { get { return true; } }

        public override Byte Type { get { return 4; } }

        public override String Name { get { return "Fly"; } }

        public void Init(ulong fromTick, int fromX, int fromY, int toX, int toY, int speed, int afterFallSpeed)
        {
            this.FromTick = fromTick;
            this.FromX = fromX;
            this.FromY = fromY;
            this.ToX = toX;
            this.ToY = toY;
            this.Speed = speed;
            this.AfterFallSpeed = afterFallSpeed;
        }

        /// <summary>
        /// Reads tick, start point, target point, speed and fall speed in the parameter order of
        /// the argument Init; the stream must hold them in exactly this order.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out FromX);
            result = reader.Read(out FromY);
            result = reader.Read(out ToX);
            result = reader.Read(out ToY);
            result = reader.Read(out Speed);
            result = reader.Read(out AfterFallSpeed);
            Trace.Assert(tag == result);
        }

        public override bool IsJumping { get { return true; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("FromX", FromX);
                formatter.Write("FromY", FromY);
                formatter.Write("ToX", ToX);
                formatter.Write("ToY", ToY);
                formatter.Write("Speed", Speed);
                formatter.Write("AfterFallSpeed", AfterFallSpeed);
            }
        }

        /// <summary>
        /// True only when FromTick is strictly greater than currentTick; FromTick 30 gives false
        /// once currentTick reaches 30.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public static Fly Create(ulong fromTick, int fromX, int fromY, int toX, int toY, int speed, int afterFallSpeed)
        {
            var obj = IWait.create<Fly>();
            obj.Init(fromTick, fromX, fromY, toX, toY, speed, afterFallSpeed);
            return obj;
        }

        public static Fly Create(AReader reader)
        {
            var obj = IWait.create<Fly>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            FromTick = 0;
            FromX = 0;
            FromY = 0;
            ToX = 0;
            ToY = 0;
            Speed = 0;
            AfterFallSpeed = 0;
            destroy<Fly>();
        }
    }
}
