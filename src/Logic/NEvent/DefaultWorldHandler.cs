/*
 * Provides a do-nothing IGameWorld: every method body is empty and the class keeps no fields.
 * NEvent.Static installs it as the initial GameWorld. Until another handler is assigned, movement,
 * action, warp, ride, navigation, gauge, effect, fever buff and servant notifications are accepted
 * and discarded.
 */
namespace Logic.NEvent
{
	using System.Collections.Generic;

	using Logic.NFeature;
	using Logic.NFeature.NProperty;

	public class DefaultWorldHandler : IGameWorld
	{
		public void OnSync()
		{
		}

		public void OnEnter(IAgent agent)
		{
		}

		public void OnLeave(IAgent agent)
		{
		}

		/// <summary>
		/// Both OnAction overloads, with and without an agent, do nothing here, and the same holds
		/// for both OnActionDebug overloads.
		/// </summary>
		public void OnAction()
		{
		}

		public void OnAction(IAgent agent)
		{
		}

		public void OnActionDebug(Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{
		}

		public void OnActionDebug(IAgent agent, Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{
		}

		public void OnRevive()
		{
		}

		public void OnWarp(Logic.NTable.NFlyweight.NWorld.Place.Flyweight place)
		{
		}

		public void OnChangeShape(IAgent agent)
		{
		}

		public void OnChangeStatus(IAgent agent)
		{
		}

		public void OnPickStuff(IAgent agent)
		{
		}

		public void OnChangeItemQuickSlot(byte slotIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
		}

		public void OnTransfer()
		{
		}

		public void OnRideEnter(IAgent agent, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
		}

		public void OnRideLeave(IAgent agent)
		{
		}

		public void OnStartNavigateWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld)
		{
		}

		public void OnFinishNavigateWorld(bool arrive, ushort worldIndex, ushort terrainIndex, int terrainOffset)
		{
		}

		public void OnBroadcastAggro(IAgent agent)
		{
		}

		/// <summary>
		/// The gauge On and Off calls keep no state here, so calling Off without an earlier On, or
		/// On twice, is harmless. The lists and dictionary passed in are neither read nor kept.
		/// </summary>
		public void OnMultiBossGaugeOff()
		{
		}

		public void OnMultiBossGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, List<uint> monsterHandleList)
		{
		}

		public void OnSumHPGaugeOff()
		{
		}

		public void OnSumHPGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, Dictionary<ushort, long> dummyIndexTree)
		{
		}

		public void OnFXInDummy(IAgent agent)
		{
		}

		public void OnFXPlace(int fxIndex, int placeIndex, bool lookDirection, int positionZ)
		{
		}

		public void OnFXPosition(int fxIndex, int x, int y, bool lookDirection, int positionZ)
		{
		}

		public void OnBuyFeverBuff(FeverBuff.Data data)
		{
		}

		public void OnUseFeverBuff()
		{
		}

		public void OnChangeFeverBuffPoint()
		{
		}

		public void OnWorldReady()
		{
		}

		/// <summary>
		/// These servant-related calls ignore their tick and both agents, so a replacement handler
		/// has to implement all three to react to them.
		/// </summary>
		public void OnComebackMir(ulong tick, IAgent masterAgent, IAgent servantAgent)
		{
		}

		public void OnResetMir(ulong tick, IAgent masterAgent, IAgent servantAgent)
		{
		}

		public void OnChangeBaseServantMotion(ulong tick, IAgent masterAgent, IAgent servantAgent, ushort motionIndex)
		{
		}
	}
}
