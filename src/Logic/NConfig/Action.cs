namespace Logic.NConfig
{
	public static partial class Static
	{
		public static class Action
		{
			public static class Property
			{
				/// <summary>
				/// What drives the base action, by the Type code of its stock
				/// (Logic.NFeature.NProperty.NAction.NBase): standing, a move the player steers,
				/// a walk to a set point (warp), a push (forced move), and hanging on the map's
				/// ladders and ropes (map).
				/// </summary>
				public static class BaseType
				{
					public const byte ByStand = 1;		// Stand
					public const byte ByMove = 2;		// MoveDirection
					public const byte ByWarp = 3;		// MoveTo
					public const byte ByForcedMove = 5;	// KnockBack
					public const byte ByMap = 6;		// Vertical
				}
			}
		}
	}
}
