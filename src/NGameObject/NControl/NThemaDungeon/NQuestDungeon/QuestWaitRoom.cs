/*
 * Switches the quest wait room between its private and public room views, either at once or after
 * a delay. OpenPrivateRoom and OpenPublicRoom store the local player's role and, when delayed, a
 * deadline 1000 Ticker ticks ahead. LateUpdate polls both deadlines each frame; once one is
 * reached it shows that room's master or entry controls and hides the other room and the exit
 * object. The public room also starts its countdown from the configured expedition value, and
 * ChangeMaster later switches the visible room to master controls.
 */
using Swift.Infra.Clock;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon
{
	public class QuestWaitRoom : IControl
	{
		public UIBase.NComponent.CUIText TextExpeditionName;
		public UIBase.NComponent.CUIText TextUserCounting;
		public UIBase.NComponent.CUIText TextMaxUserCounting;

		public UnityEngine.GameObject PrivateRoomGameObject;
		public NQuestWaitRoom.PrivateRoom PrivateRoom;

		public UnityEngine.GameObject PublicRoomGameObject;
		public NQuestWaitRoom.PublicRoom PublicRoom;

		public UnityEngine.GameObject ExitObject;
		public NQuestWaitRoom.Exit Exit;

		public NQuestWaitRoom.InvitePopup InvitePopup;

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
			delayOpenPrivateTick = (ulong)(Ticker.TickCount + 1000);
		}

		private void ShowRoomRole(UnityEngine.GameObject masterObject, UnityEngine.GameObject entryObject)
		{
			// Exactly one of the two control groups is visible, chosen by isMaster, which must be
			// set before this call.
			masterObject.SetActive(isMaster);
			entryObject.SetActive(!isMaster);
		}

		private void UpdateOpenPrivateRoom()
		{
			if (!delayOpenPrivate)
			{
				return;
			}

			if ((ulong)Ticker.TickCount < delayOpenPrivateTick)
			{
				return;
			}

			ShowRoomRole(PrivateRoom.MasterObject, PrivateRoom.EntryObject);

			ExitObject.SetActive(false);
			PrivateRoomGameObject.SetActive(true);
			PublicRoomGameObject.SetActive(false);

			if (isMaster)
			{
				PrivateRoom.Open();
			}

			// Resetting the flags makes the delayed open fire once; the public path, by contrast,
			// leaves isMaster set.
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
			// Example: with a tick count of 5000, the public room opens on the first LateUpdate at
			// which the count is 6000 or more.
			delayOpenPublicTick = (ulong)Ticker.TickCount + delayTime;
		}

		private void NoDelayOpenPublicRoom()
		{
			ShowRoomRole(PublicRoom.MasterObject, PublicRoom.EntryObject);

			ExitObject.SetActive(false);
			PrivateRoomGameObject.SetActive(false);
			PublicRoomGameObject.SetActive(true);

			int nStartCountdown = Logic.NConfig.Static.NLogic.Expedition.StartCountdown;

			PublicRoom.SetCountDown(nStartCountdown);
			PublicRoom.TextBtnSecond.SetText(nStartCountdown.ToString(), false);
		}

		private void UpdateOpenPublicRoom()
		{
			if (!delayOpenPublic)
			{
				return;
			}

			if ((ulong)Ticker.TickCount < delayOpenPublicTick)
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

		public void ChangeMaster()
		{
			// The private room is checked first; if it is not active, the public room is assumed.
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
		/// The private check runs first, so if both opens come due together, the public room ends
		/// up shown.
		/// </summary>
		private void LateUpdate()
		{
			UpdateOpenPrivateRoom();
			UpdateOpenPublicRoom();
		}
	}
}
