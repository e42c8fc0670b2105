/*
 * Holds a character's control state: an enable flag, a world-navigation flag, an optional
 * immortality deadline and a homing target. The Enable setter asserts that navigation is off
 * whenever control is being disabled. GetImmortal expires the immortality record lazily once the
 * server tick reaches its end tick. DeserializeEnter resets the state and then reads the two flags
 * in order.
 */
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	public class Control
	{
		public void Clear()
		{
			enable = false;
			navigateWorld = false;
			// HomingTarget is left as it is by Clear.
			Immortal = null;
		}

		//! 프로퍼티
		public THomingTarget HomingTarget { get; set; }
		#region Property
		public bool Enable 
		{
			get { return enable; }
			set
			{
				// Disabling control while NavigateWorld is true fails this assertion; enabling it
				// is never checked.
				if (value == false)
				{
					Logic.NSystem.Static.Trace.Assert(navigateWorld == false, string.Empty);
				}

				enable = value; 
			}
		}

		public bool NavigateWorld
		{
			get { return navigateWorld; }
			set { navigateWorld = value; }
		}
		#endregion

		//! 변수
		#region Var
		private bool enable;
		private bool navigateWorld;
		// 무적
		public class TImmortal
		{
			public ulong endTick;
		}
		/// <summary>
		/// Replaces any earlier record, so a later call can shorten immortality as well as extend
		/// it.
		/// </summary>
		public void SetImmortal(ulong endTick)
		{
			Immortal = new TImmortal();
			Immortal.endTick = endTick;
		}
		public TImmortal GetImmortal()
		{
			if( Immortal == null )
				return null;
			// Example: with endTick 1000, a call at server tick 999 returns the record, and a call
			// at tick 1000 drops it and returns null.
			if( Static.Entity.ServerTick >= Immortal.endTick )
			{
				Immortal = null;
				return  null;
			}
			return Immortal;
		}
		TImmortal Immortal;
		// 유도 타겟
		public class THomingTarget
		{
			public IAgent agent;
			public Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement hitOffset;

			public THomingTarget(IAgent agent, Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement hitOffset)
			{
				this.agent = agent;
				this.hitOffset = hitOffset;
			}
		}
		#endregion

		//! 함수
		#region Func
		public Control()
		{
			enable = false;
			navigateWorld = false;
			Immortal = null;
		}
		#endregion
		
		public void DeserializeEnter(AReader reader)
		{
			const bool REQUIRE = true;
			
			Clear();
			
			bool bResult, enable, navigateWorld;
			
			bResult = reader.Read(out enable);
			bResult = reader.Read(out navigateWorld); Trace.Assert( REQUIRE == bResult );

			// Writing the fields directly bypasses the Enable setter and its assertion.
			this.enable = enable;
			this.navigateWorld = navigateWorld;
		}
	}
}
