/*
 * Switches a wait-room control between its private and public room views, either at once or after
 * a delay. OpenPrivateRoom and OpenPublicRoom call Enable(false), store whether the local player
 * is master and, when delayed, set a deadline 1000 Ticker ticks ahead. LateUpdate polls both
 * deadlines every frame; once one is reached it shows that room's master or entry variant and
 * hides the other room and the exit object. The public room also starts its countdown from the
 * configured expedition value.
 */
using Swift.Infra.Clock;

namespace NGameObject.NControl.NThemaDungeon.NNetPyramid
{
	public class WaitRoom : IControl
	{
		public UIBase.NComponent.CUIText TextExpeditionName;
		public UIBase.NComponent.CUIText TextUserCounting;
		public UIBase.NComponent.CUIText TextMaxUserCounting;

		public UnityEngine.GameObject PrivateRoomGameObject;
		public NWaitRoom.PrivateRoom PrivateRoom;

		public UnityEngine.GameObject PublicRoomGameObject;
		public NWaitRoom.PublicRoom PublicRoom;

		public UnityEngine.GameObject ExitObject;
		public NWaitRoom.Exit Exit;

		public NWaitRoom.InvitePopup InvitePopup;

		/// <summary>
		/// Read when a pending room opens to choose between master and entry controls. The private
		/// path resets it to false afterwards, while the public path leaves it set.
		/// </summary>
		public bool isMaster { get; set; }

		public bool delayOpenPrivate { get; set; }

		public ulong delayOpenPrivateTick { get; set; }

		public uint waitsec { get; set; }

		public bool delayOpenPublic { get; set; }

		public ulong delayOpenPublicTick { get; set; }

		public override void SetBackButton()
		{
		}

        public void OpenPrivateRoom(bool master)
		{
			Enable(false);

			isMaster = master;
			delayOpenPrivate = true;
			// Deadline in Ticker.TickCount units; UpdateOpenPrivateRoom does nothing until the
			// count reaches it.
			delayOpenPrivateTick = (ulong)(Ticker.TickCount + 1000);
		}

		private void UpdateOpenPrivateRoom()
		{
			if (!delayOpenPrivate)
			{
				return;
			}

			ulong tickCount = (ulong)Ticker.TickCount;
			if (tickCount < delayOpenPrivateTick)
			{
				return;
			}

			if (isMaster)
			{
				PrivateRoom.MasterObject.SetActive(true);
				PrivateRoom.EntryObject.SetActive(false);
			}
			else
			{
				PrivateRoom.MasterObject.SetActive(false);
				PrivateRoom.EntryObject.SetActive(true);
			}

			ExitObject.SetActive(false);
			PrivateRoomGameObject.SetActive(true);
			PublicRoomGameObject.SetActive(false);

			// Open is called on the private room only for the master.
			if (isMaster)
			{
				PrivateRoom.Open();
			}

			// Clearing the flags makes this fire once: later frames return at the first check
			// until OpenPrivateRoom is called again.
			isMaster = false;
			delayOpenPrivate = false;
			delayOpenPrivateTick = 0;
		}

		public void OpenPublicRoom(bool delay, bool master)
		{
			Enable(false);

			isMaster = master;

			if (!delay)
			{
				NoDelayOpenPublicRoom();
				return;
			}

			uint delayTime = 1000;

			delayOpenPublic = true;
			delayOpenPublicTick = (ulong)Ticker.TickCount + delayTime;
		}

		private void NoDelayOpenPublicRoom()
		{
			if (isMaster)
			{
				PublicRoom.MasterObject.SetActive(true);
				PublicRoom.EntryObject.SetActive(false);
			}
			else
			{
				PublicRoom.MasterObject.SetActive(false);
				PublicRoom.EntryObject.SetActive(true);
			}

			ExitObject.SetActive(false);
			PrivateRoomGameObject.SetActive(false);
			PublicRoomGameObject.SetActive(true);

			int nStartCountdown = Logic.NConfig.Static.NLogic.Expedition.StartCountdown;

			PublicRoom.SetCountDown(nStartCountdown);
			// The in-room label and the button label both start from the same configured countdown
			// value.
			PublicRoom.TextBtnSecond.SetText(nStartCountdown.ToString(), false);
		}

		private void UpdateOpenPublicRoom()
		{
			if (!delayOpenPublic)
			{
				return;
			}

			ulong tickCount = (ulong)Ticker.TickCount;
			if (tickCount < delayOpenPublicTick)
			{
				return;
			}

			NoDelayOpenPublicRoom();

			delayOpenPublic = false;
			delayOpenPublicTick = 0;
		}

		public void Close()
		{
			PrivateRoomGameObject.SetActive(false);
			PublicRoomGameObject.SetActive(false);
			ExitObject.SetActive(false);
			Disable();
		}

        /// <summary>
        /// Switches whichever room is currently shown to its master controls. The private room is
        /// checked first; if it is not active, the public room is assumed.
        /// </summary>
        public void ChangeMaster()
        {
			if (PrivateRoomGameObject.activeInHierarchy)
			{
                PrivateRoom.MasterObject.SetActive(true);
                PrivateRoom.EntryObject.SetActive(false);
				return;
			}

            PublicRoom.MasterObject.SetActive(true);
            PublicRoom.EntryObject.SetActive(false);
        }

		/// <summary>
		/// If both opens are pending and due on the same frame, the private room is shown first and
		/// then replaced by the public one.
		/// </summary>
		private void LateUpdate()
		{
			UpdateOpenPrivateRoom();
			UpdateOpenPublicRoom();
		}
	}
}
