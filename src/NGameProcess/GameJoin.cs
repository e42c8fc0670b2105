/*
 * Lobby-side IGameJoin implementation. It moves the game into the field, moves between the
 * character create and select screens, and passes account data to the Tapjoy and Toy banner
 * integrations. Character create, delete and cancel-delete results all end with CharacterSelect
 * refreshing or reselecting. Nickname blocking and renaming open or close the nickname change
 * popup and set the blockNickName flag in the account's CharacterTree. Kicks go through the
 * field's notice and failure-message functions.
 */
using Logic.NEvent;
using Logic.NFeature;
using static Logic.NFeature.Account;
using Logic.NFeature.NProperty;
using static Logic.Static;
using Logic.NFeature.NAgent;
using Logic.NTable.NBanner;
using Flyweight = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight;
using System;

namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameJoin : IGameJoin
                {
                    public GameJoin()
                    {
                    }

                    public void OnJoinLobby()
                    {
                    }

                    public void OnJoinField()
                    {
						var table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");

                        // The association is "online" when the account holds a MapleOnline stock
                        // and "nothing" otherwise.
                        var association = "nothing";
                        if (Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline) != null)
                            association = "online";

                        // The association, job code and level are all given to Tapjoy before the
                        // field starts.
                        NGameObject.NTapjoy.TapjoyListener.SetAssociation(association);
                        NGameObject.NTapjoy.TapjoyListener.SetJobCode(Logic.Static.Entity.User.Property.Player.Job.Code.Value);
                        NGameObject.NTapjoy.TapjoyListener.SetUserLevel(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value);

                        NField.Facade.Start();
                    }

                    public void OnAwayDisconnect()
                    {
                    }

                    public void OnAwayFail()
                    {
                    }

                    public void OnCreateCharacterFail()
                    {
                        // Clearing sendCreate after a failed create lets the nickname dialog send
                        // another create request.
                        NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2.Control.NickNameDialog.sendCreate = false;
                    }

                    public void OnCreateCharacter(LobbyUser agent)
                    {
                        // Closing create, opening select and selecting the new character all
                        // happen inside the fade-out callback, so the screen switch is hidden
                        // behind the fade.
                        NBase.NObject.Static.Instance.Fader.FadeOut(() => 
                        {
                            NGameProcess.NLobby.NFunction.CharacterCreate.Close();
                            NGameProcess.NLobby.NFunction.CharacterSelect.Open();
                            NGameProcess.NLobby.NFunction.CharacterSelect.SelectCharacter(agent);
                        }, true);
                    }

                    public void OnDeleteCharacter(long charNo)
                    {
                        // Delete and cancel-delete share this sequence: close the popup, rebuild
                        // all slots from the account, then call SelectCharacter with no argument.
                        // The charNo is not used in either one.
                        NGameProcess.NLobby.NFunction.LobbyPopup.Close();
                        NGameProcess.NLobby.NFunction.CharacterSelect.RefreshAllSlots();
                        NGameProcess.NLobby.NFunction.CharacterSelect.SelectCharacter();
                    }

                    public void OnCancelDeleteCharacter(long charNo)
                    {
                        NGameProcess.NLobby.NFunction.LobbyPopup.Close();
                        NGameProcess.NLobby.NFunction.CharacterSelect.RefreshAllSlots();
                        NGameProcess.NLobby.NFunction.CharacterSelect.SelectCharacter();
                    }

                    public void SearchUserEqualWorld(IAgent agent, bool existParty)
                    {
                    }

                    public void OnUpdateDuty(Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight, int taskIndex, int count)
                    {
                    }

                    public void OnUpdateStamina(bool battle, int stamina)
                    {
                    }

                    public void OnInitStaminaPurchaseInfo(int purchaseCount, Flyweight flyweight)
                    {
                        
                    }

                    public void OnPurchaseStamina(int stamina, int purchaseCount, Flyweight flyweight)
                    {
                        
                    }

                    public void OnCompleteView(Logic.NConfig.UserView.Info info)
                    {
                    }

                    public void OnAdjustCash()
                    {
                    }

                    public void OnAdjustMoney()
                    {
                    }

                    public void OnAdjustGoldLeaf()
                    {
                    }

                    public void OnBuyCharacterSlot()
                    {
                        // The slots are rebuilt first so that the purchased slot exists when the
                        // effect plays.
                        NLobby.NFunction.CharacterSelect.RefreshAllSlots();
                        NLobby.NFunction.CharacterSelect.ShowBuySlotEffect();
                    }

                    public void OnInitBanner()
                    {
                        // The Main singleton's TapjoyListener is used here, while OnJoinField
                        // calls static TapjoyListener members.
                        Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.CreatePlacement();
                    }

                    public void OnShowTapjoyBanner(Logic.NTable.NBanner.Tapjoy tapjoy)
                    {
                        Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestContent(tapjoy);
                    }

                    public void OnShowToyBanner(ushort index)
                    {
                        // The index is turned into a decimal string, so index 12 becomes banner ID
                        // "12".
                        var bannerID = Convert.ToString(index);
                        NGameObject.NToy.Static.Instance.Facade.ShowBanner(bannerID);
                    }

                    public void OnCustomEvent(string name, string category, string p1, string p2)
                    {
                        // Category is passed before name, which is the reverse of this method's
                        // parameter order. The value is always 0.
                        NGameObject.NTapjoy.TapjoyListener.TrackEvent(category, name, p1, p2, 0L);
                    }

                    public void OnKick(uint errorCode)
                    {
                        // An error code of zero shows the generic kick notice. Any other code goes
                        // to the field's failure message with that code.
                        if (errorCode == 0u)
                        {
                            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Notice_Kick");
                        }
                        else
                        {
                            NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(errorCode);
                        }
                    }

                    public void OnFirstFriends()
                    {
                        var friendCount = Logic.Static.Entity.User.Friend.Tree.Count;
                        NGameObject.NTapjoy.TapjoyListener.SetUserFreindCount(friendCount);
                    }

                    public void OnChangeCharacterName(long charNo, string charName)
                    {
                        // The success notice comes first, then the nickname change popup closes
                        // and the slots are rebuilt.
                        NLobby.NFunction.NUI.SystemMessage.Notify("ChangeCharacterName_Success");

                        NGameProcess.NStatic.NFunction.NickNameChangePopup.Close();

                        NLobby.NFunction.CharacterSelect.RefreshAllSlots(true);
						NLobby.NFunction.CharacterSelect.SelectLastCharacter();

                        CharacterData data = null;
                        // If charNo is not in CharacterTree, the flag is left alone and no error
                        // is raised.
                        if (Entity.Account.CharacterTree.TryGetValue(charNo, out data))
                            data.blockNickName = false;
                    }

                    public void OnBlockNickName(long charNo)
                    {
                        // The fade-in runs before the nickname change popup opens, so the popup
                        // appears on a visible screen.
                        NBase.NObject.Static.Instance.Fader.FadeIn();
                        NGameProcess.NStatic.NFunction.NickNameChangePopup.Open(charNo);

                        CharacterData data = null;
                        if (Entity.Account.CharacterTree.TryGetValue(charNo, out data))
                            data.blockNickName = true;
                    }

                    public void OnPing(ulong diff)
                    {
                    }

                    public void OnPreventMacro(int cautionCount)
                    {
                    }

                    public void OnChangeCrystal()
                    {
                        var CharacterSelect = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
                        // Only the cash text on the character select screen is updated from the
                        // account's current cash.
                        CharacterSelect.CashText.SetText(Logic.Static.Entity.Account.Cash);
                    }

                    public void OnAwayPending()
                    {
                    }
                }
            }
        }
    }
}
