/*
 * Quiz (OX) dungeon handler for thema dungeon events, keyed "QuizDungeon". Only the wait room, the
 * main UI switch and the state load do work; every other event is accepted and ignored.
 * ChangeMainUI moves the chat panel, movement controller and jump button between the main anchor
 * root and the sub anchor root. Both OpenWaitRoom and DungeonDeserialize end by switching to the
 * sub root.
 */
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
					/// 퀴즈 던젼 처리 담당

					public class QuizDungeon : NThemaDungeon.IDungeon, Swift.Infra.NFlyweight.IStrategy
					{
						public QuizDungeon() { }


						/// IStrategy 상속
						public string Type
						{
							get
							{
								return "QuizDungeon";
							}
						}


						/// IDungeon 상속

						/// 대기실 오픈
						public void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt)
						{
							NOxQuiz.OxQuizFunc.oxQuiz_Interface_Open_WaitingRoom();
							ChangeMainUI(true);	// 대기실에서 Main UI 조정
						}

						/// 대기실 해제
						public void ChangeRoom() { }

						/// 대기시간 연장
						public void ExtendTime(uint startCountdownSec) { }

						/// 입장 메시지
						public void EnterMessage(string charName, int userCount) { }

						/// 퇴장 메시지
						public void LeaveMessage(long nextMasterCharNo, string charName, int userCount) { }

						/// 자동사냥 변경
						public void ChangeAutoHunt(bool autoHunt) { }

						/// 귀환
						public void ReturnPosition() { }

						/// 초대
						public void Invite(uint error, string charName) { }

						/// 초대받음
						public void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex) { }

						/// 초대 거절 메시지
						public void Refuse(string charName) { }

						/// 끼인게임 UI 상태 바꾸기
						public void ChangeDungeonUI(bool visible) { }

						/// 끼인게임 정보패널에 대한 Main UI 상태 바꾸기
						public void ChangeMainUI(bool isThemaDungeon)
						{
							NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
							NGameObject.NControl.MainInterface control = field.MainInterface.Control;

							NGameObject.NControl.NMainInterface.AnchorRoot anchorRootMain = control.AnchorRootMain;
							NGameObject.NControl.NMainInterface.AnchorRoot anchorRootThemaDungeon = control.AnchorRootSub;

							if (isThemaDungeon)
							{
								// 끼인게임 중
								anchorRootThemaDungeon.Bottom.gameObject.transform.position = anchorRootMain.Bottom.gameObject.transform.position;
								anchorRootThemaDungeon.BottomLeft.gameObject.transform.position = anchorRootMain.BottomLeft.gameObject.transform.position;
								anchorRootThemaDungeon.BottomRight.gameObject.transform.position = anchorRootMain.BottomRight.gameObject.transform.position;

								// The sub root's bottom anchors were just moved to the main
								// anchors' positions. Assigning transform.parent keeps world
								// position, so the chat panel, controller and jump button stay
								// where they were on screen.
								control.ChattingPanel.gameObject.transform.parent = anchorRootThemaDungeon.Bottom.gameObject.transform;
								control.ControlContainer.Controller.gameObject.transform.parent = anchorRootThemaDungeon.BottomLeft.gameObject.transform;
								control.ControlContainer.JumpButtonOver.gameObject.transform.parent = anchorRootThemaDungeon.BottomRight.gameObject.transform;
								// The jump button is shown only in the dungeon layout and is
								// hidden again in the normal branch.
								control.ControlContainer.JumpButtonOver.gameObject.SetActive(true);

								anchorRootMain.gameObject.SetActive(false);
								anchorRootThemaDungeon.gameObject.SetActive(true); // 루트 먼저
							}
							else
							{
								// 평상시
								anchorRootMain.Bottom.gameObject.transform.position = anchorRootThemaDungeon.Bottom.gameObject.transform.position;
								anchorRootMain.BottomRight.gameObject.transform.position = anchorRootThemaDungeon.BottomRight.gameObject.transform.position;
								anchorRootMain.BottomLeft.gameObject.transform.position = anchorRootThemaDungeon.BottomLeft.gameObject.transform.position;

								// Reverse of the branch above: the main anchors take the sub
								// anchors' positions before the controls move back under them.
								control.ChattingPanel.gameObject.transform.parent = anchorRootMain.Bottom.gameObject.transform;
								control.ControlContainer.Controller.gameObject.transform.parent = anchorRootMain.BottomLeft.gameObject.transform;
								control.ControlContainer.JumpButtonOver.gameObject.transform.parent = anchorRootMain.BottomRight.gameObject.transform;
								control.ControlContainer.JumpButtonOver.gameObject.SetActive(false);

								anchorRootMain.gameObject.SetActive(true);
								anchorRootThemaDungeon.gameObject.SetActive(false);
							}
						}

						/// 정보 로드
						public void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader)
						{
							// State is deserialised first, so the in-game OX view and the
							// user-state call read the freshly loaded LastTotalUser and
							// LastRemainUser.
							Logic.Static.Entity.User.ThemaDungeon.QuizDungeon.Deserialize(reader);
							NGameProcess.NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_Open_InGame();
							NGameProcess.NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_setUserState(Logic.Static.Entity.User.ThemaDungeon.QuizDungeon.LastTotalUser,
																											Logic.Static.Entity.User.ThemaDungeon.QuizDungeon.LastRemainUser);
							ChangeMainUI(true);
						}
					}
				}
			}
		}
	}
}
