/*
 * Quest dungeon handler for thema dungeon events, keyed "QuestDungeon", turning each event into
 * wait-room, panel, chat or system-message updates. Wait-room handlers work on the field's
 * QuestDungeonWaitRoom object and its Control. Most of them return early when either is missing.
 * Message handlers look up one code in both the system message and language tables, format the
 * text with the character name, and notify; invitation results also go to chat. DungeonDeserialize
 * reloads the user's quest dungeon state, then reapplies the dungeon and main UI flags through the
 * same methods used at runtime.
 */
using Swift.Infra;
using ClientLogic.Table.NFlyweight.NMessage;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameProcess
{
	namespace NField
	{
		namespace NFunction
		{
			namespace NStrategy
			{
				namespace NThemaDungeon
				{
					/// 퀘스트 던젼 처리 담당

					public class QuestDungeon : NThemaDungeon.IDungeon, Swift.Infra.NFlyweight.IStrategy
					{
						public QuestDungeon() { }


						/// IStrategy 상속
						public string Type
						{
							get
							{
								return "QuestDungeon";
							}
						}


						/// IDungeon 상속

						/// 대기실 오픈
						public void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt)
						{
							// The quest dungeon view is closed first, then the wait room opens
							// with the given room type, master, user count and auto-hunt setting.
							NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestDungeon.Close();
							NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.Open(isPrivateRoom, masterCharNo, userCount, autoHunt);
						}

						/// 대기실 해제
						public void ChangeRoom()
						{
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestDungeon_ChangePublicRoom");

							bool autoHunt = false;
							bool tutorial = false;

							// Needs the field's QuestDungeonWaitRoom and its Control to be
							// present. Only the room master reopens with auto-hunt on; everyone
							// else gets it off, and tutorial is always false.
							if (Logic.Static.Entity.User.Property.Player.CharNo == NGameObject.NObject.Static.Instance.Field.QuestDungeonWaitRoom.MasterCharNo)
							{
								autoHunt = true;    // 방장이 대기시간 연장하면 방장이 설정한 자동사냥이 설정되어야 하므로 true
							}

							NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.QuestDungeonWaitRoom.Control;
							waitRoom.OpenPublicRoom(tutorial, autoHunt);
						}

						/// 대기시간 연장
						public void ExtendTime(uint startCountdownSec)
						{
							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
							if (field.QuestDungeonWaitRoom == null)
								return;
							if (null == field.QuestDungeonWaitRoom.Control)
								return;

							NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.QuestDungeonWaitRoom.Control;
							// The unsigned seconds are cast to int for the countdown display.
							waitRoom.PublicRoom.SetCountDown((int)startCountdownSec);
						}

						/// 입장 메시지
						public void EnterMessage(string charName, int userCount)
						{
							// The entry notice is shown even when no wait room is open. Only the
							// count update below depends on the wait room and its Control.
							SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode("QuestDungeon_EnterUser");
							Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode("QuestDungeon_EnterUser");

							string msg = string.Format(lang.Msg.Value, charName);
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);

							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

							if (field.QuestDungeonWaitRoom == null)
								return;
							if (null == field.QuestDungeonWaitRoom.Control)
								return;

							field.QuestDungeonWaitRoom.UserCount = userCount;

							NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom waitRoom = field.QuestDungeonWaitRoom.Control;
							waitRoom.TextUserCounting.SetText(userCount);
						}

						/// 퇴장 메시지
						public void LeaveMessage(long nextMasterCharNo, string charName, int userCount)
						{
							SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode("QuestDungeon_LeaveUser");
							Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode("QuestDungeon_LeaveUser");

							string msg = string.Format(lang.Msg.Value, charName);
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);

							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

							if (field.QuestDungeonWaitRoom == null)
								return;

							// The new master is recorded on the wait room even when no Control is
							// loaded. The early return below only skips the UI updates.
							field.QuestDungeonWaitRoom.MasterCharNo = (ulong)nextMasterCharNo;

							if (null == field.QuestDungeonWaitRoom.Control)
								return;

							NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom waitRoom = field.QuestDungeonWaitRoom.Control;

							// 자신에게 방장이 옮겨지면 UI 교체
							if (nextMasterCharNo == (long)Logic.Static.Entity.User.Property.Player.CharNo)
							{
								// Only the client whose character becomes master swaps its
								// wait-room UI; other clients just take the new user count.
								field.QuestDungeonWaitRoom.MasterCharNo = (ulong)nextMasterCharNo;
								waitRoom.ChangeMaster();
							}

							field.QuestDungeonWaitRoom.UserCount = userCount;
							waitRoom.TextUserCounting.SetText(userCount);
						}

						/// 자동사냥 변경
						public void ChangeAutoHunt(bool autoHunt)
						{
							NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.ChangeAutoHuntButton(autoHunt);
						}

						/// 귀환
						public void ReturnPosition() { }

						/// 초대
						public void Invite(uint error, string charName)
						{
							if (0 == error)
							{
								SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode("QuestDungeon_InviteUser");
								Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode("QuestDungeon_InviteUser");

								string msg = string.Format(lang.Msg.Value, charName);
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);
								// A successful invite is reported both as a notice and as a system
								// chat line.
								NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
							}
							else
							{
								// Nonzero error codes become uppercase hex lookup keys: error 255
								// gives "0xFF", and that key is searched in both tables like any
								// other message code.
								string key = string.Format("0x{0}", error.ToString("X"));

								SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode(key);
								Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode(key);

								string msg = string.Format(lang.Msg.Value, charName);
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);
								NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
							}
						}

						/// 초대받음
						public void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex)
						{
							bool bResult;

							Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight themaDungeonElem = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(dungeonIndex);
							// Both the dungeon index and the mode index must exist in the tables;
							// the assertions flag an invitation naming either one that does not.
							Trace.Assert(null != themaDungeonElem);

							Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.ModeElement mode = null;

							bResult = themaDungeonElem.QuestDungeon.Flyweight.ModeTree.TryGetValue(modeIndex, out mode);
							Trace.Assert(true == bResult);

							string dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(themaDungeonElem.QuestDungeon.Flyweight.DungeonName.Value);

							SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode("QuestDungeon_InvitedDungeon");
							Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode("QuestDungeon_InvitedDungeon");

							string msg = string.Format(lang.Msg.Value, charName, dungeonName);
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);
							// The chat's invitation for this dungeon number is removed before the
							// new invitation is added. It then carries the inviter, dungeon name,
							// indexes and dungeon number.
							NGameProcess.NField.NFunction.NChat.Chat.ThemaDungeonInviteRemove(dungeonNo);
							NGameProcess.NField.NFunction.NChat.Chat.AddThemaDungeonInvite(charNo, charName, NGameObject.NControl.NChat.ThemaDungeonType.QuestDungeon, dungeonName, dungeonIndex, modeIndex, dungeonNo, localInfraIndex);
						}

						/// 초대 거절 메시지
						public void Refuse(string charName)
						{
							SystemMessage.Flyweight sysMsg = SystemMessage.Static.Instance.Container.SearchCode("QuestDungeon_RefuseInvitation");
							Language.BinaryFlyweight lang = Language.Static.Instance.Container.SearchCode("QuestDungeon_RefuseInvitation");

							string msg = string.Format(lang.Msg.Value, charName);
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, sysMsg.MessageType.Flyweight);
							NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
						}

						/// 끼인게임 UI 상태 바꾸기
						public void ChangeDungeonUI(bool visible)
						{
							// The flag is stored before the panel changes. Reopening uses the
							// user's current dungeon flyweight and mode index.
							Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.DungeonUI = visible;

							if (!visible)
							{
								NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.Close();
							}
							else
							{
								NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.Open(Logic.Static.Entity.User.ThemaDungeon.Flyweight, Logic.Static.Entity.User.ThemaDungeon.ModeIndex);
							}
						}

						/// 끼인게임 정보패널에 대한 Main UI 상태 바꾸기
						public void ChangeMainUI(bool isThemaDungeon)
						{
							// MainUI is stored inverted: switching to the dungeon view (true)
							// records MainUI as false.
							Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.MainUI = !isThemaDungeon;
							NGameProcess.NField.NFunction.NUI.MainInterface.ChangeMainUI(isThemaDungeon);
						}

						/// 정보 로드
						public void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader)
						{
							// Panel values are reset before the new state is read, so the
							// reapplied UI starts from fresh values.
							NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.ReSetUIValue();
							Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.Deserialize(reader);

							// UI
							ChangeDungeonUI(Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.DungeonUI);
							// The negation undoes the inversion in ChangeMainUI. A loaded MainUI
							// of false calls ChangeMainUI(true), which stores false again, so the
							// state round-trips.
							ChangeMainUI(!Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.MainUI);
						}
					}
				}
			}
		}
	}
}
