/*
 * Implements the dead state of a field agent. Entering hides the character and spawns a tombstone
 * effect plus a ghost figure; exiting shows the character again, destroys those effects and plays
 * a revive effect. While dead, OnUpdate moves the ghost up and down with its sprite animation, and
 * it returns the live state once the action no longer reports death. For the player's own agent it
 * also decides when to show a revive popup, picks the popup kind from the world type, reads the
 * buff-freezer checkbox from whichever popup is open, and sends the revive request. Per-death data
 * lives in agent.DeadEffect, which OnEntry creates and OnExit clears.
 */
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NObject.NField;
using static NGameObject.NObject.NField.AgentObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NCreature;
using ClientLogic.NXml.NCharacter;
using Agent = NGameObject.NObject.NField.Agent;

namespace NGameProcess.NField.NHandler.NAgent.NUser
{
    public class Tomb : IState
    {
        /// <summary>
        /// Local offset of the ghost from the agent. The x value is mirrored when LookDirection is
        /// true, so the ghost then sits at (-7, 42, -10). Being static and public, it is shared by
        /// every Tomb. The methods copy this Vector3 struct into a local before changing it, so the
        /// stored value stays put.
        /// </summary>
        public static Vector3 GhostOrigin = new Vector3( 7f , 42f , -10f );

        /// <summary>
        /// Result of the last SetBuffFreezer call, passed as the last argument of each revive
        /// request this class sends.
        /// </summary>
        public bool buffFreezer = false;

        /// <summary>
        /// Always false, so this state never reports itself as pending.
        /// </summary>
        public bool IsPending
        {
            get{ return ( false );}
        }

        public void OnEntry(NGameObject.NObject.NField.Agent agent)
        {
            // Hides the character body; the tomb and ghost effects stand in for it until OnExit
            // reactivates it.
            agent.Creature.GameObject.SetActive( false );
            NGameObject.NObject.NField.NAgent.CharacterEffect.InitEquipItem( agent , false );

            // An existing DeadEffect is reused and keeps its DeadActionTick. Only a fresh one
            // takes the current DeadTick, which OnUpdate later compares to detect a new death.
            if ( null == agent.DeadEffect )
            {
                agent.DeadEffect = new Agent.TDeadEffect();
                agent.DeadEffect.DeadActionTick = agent.ActionNew.DeadTick;
            }

            // Records the world the agent died in and the entry time. OnUpdate uses WorldFlyweight
            // to spot a world change, DeadWorld to hold back the popup in some themed dungeons,
            // and FromTick for the 500 ms popup delay.
            agent.DeadEffect.WorldFlyweight = NGameObject.NObject.Static.Instance.Field.World.Flyweight;
            agent.DeadEffect.DeadWorld = NGameObject.NObject.Static.Instance.Field.World.Flyweight.Logic;
            agent.DeadEffect.FromTick = System.Environment.TickCount;

            // 무덤 이펙트
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight tombEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( Logic.NConfig.Static.NLogic.Battle.TombStandEffect );
            if ( null != tombEffect )
            {
                // The tomb effect is loaded only when the table lookup finds it; a missing entry
                // leaves TombEffect unset, which OnExit checks for.
                agent.DeadEffect.TombEffect = NFunction.EffectNew.NormalAgentLoad( Logic.Static.Entity.ServerTick , tombEffect , agent , agent.ActionNew.LookDirection , true , false );
            }

            //유령 이펙트
            GameObject ghostObj = null;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight ghostEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( Logic.NConfig.Static.NLogic.Battle.GhostEffect );
            if ( null != ghostEffect )
            {
                agent.DeadEffect.GhostEffect = NFunction.EffectNew.NormalAgentLoad( Logic.Static.Entity.ServerTick, ghostEffect , agent , agent.ActionNew.LookDirection , true , false );
                // Takes the first node in the ghost effect tree that has a GameObject; that object
                // becomes the host of the ghost character.
                foreach(var normal in agent.DeadEffect.GhostEffect.Tree )
                {
                    if ( null != normal.GameObject )
                    {
                        ghostObj = normal.GameObject;
                        break;
                    }
                }
            }

            // Without a host object no ghost creature is created and the positioning, resource and
            // face steps are skipped.
            if ( null != ghostObj)
            {
                // Attaches a character component to the effect object, using the agent's own logic
                // agent and layer, so the ghost can be dressed and given a face like a character.
                agent.DeadEffect.GhostCreature = NGameProcess.NCreature.Character.AddFieldCreatureComponent( ghostObj , agent.LogicAgent , agent.LogicAgent , agent.gameObject.layer , null );

                Vector3 ghostPos = GhostOrigin;
                // Mirrors the x offset for the look direction, the same computation OnUpdate
                // repeats every frame.
                if (agent.ActionNew.LookDirection)
                {
                    ghostPos.x *= -1;
                }
                agent.DeadEffect.GhostCreature.GameObject.transform.localPosition = ghostPos;

                // Clears the resources of every character setting node except those whose parent
                // is the Head node, which keep theirs.
                foreach (KeyValuePair<string, CharacterSetting.Node> node in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree)
                {
                    if (node.Value.Parent == ClientLogic.NXml.XmlData.CharacterSetting.Head)
                    {
                        continue;
                    }

                    agent.DeadEffect.GhostCreature.ClearResource(node.Value);
                }

                // Queues the ghost facial expression on the ghost creature's face.
                agent.DeadEffect.GhostCreature.Face.Reserve(ClientLogic.Table.NFlyweight.NCharacter.Facial.Static.Instance.Ghost);
            }
        }

        public void OnExit(NGameObject.NObject.NField.Agent agent)
        {
            // Returns before any restore or cleanup when the character has no GameObject.
            if ( null == agent.Creature.GameObject )
            {
                return;
            }

            // Reactivates the body and reinitializes equipment only when it is hidden, so an
            // already visible character is left as it is.
            if( false == agent.Creature.GameObject.activeInHierarchy )
            {
                agent.Creature.GameObject.SetActive( true );
                NGameObject.NObject.NField.NAgent.CharacterEffect.InitEquipItem( agent , true );
            }

            // Destroys the GameObject of every node in the tomb and ghost effect trees.
            if ( null != agent.DeadEffect )
            {
                //무덤이펙트 삭제
                if ( null != agent.DeadEffect.TombEffect )
                {
                    foreach(var normal in agent.DeadEffect.TombEffect.Tree )
                    {
                        GameObject.Destroy( normal.GameObject );
                    }
                }
                //유령이펙트 삭제
                if ( null != agent.DeadEffect.GhostEffect )
                {
                    foreach(var normal in agent.DeadEffect.GhostEffect.Tree )
                    {
                        GameObject.Destroy( normal.GameObject );
                    }
                }

                // Dropping DeadEffect makes the next OnEntry build a new one seeded from the
                // current DeadTick.
                agent.DeadEffect = null;
            }

            //부활이펙트
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight reviveEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( Logic.NConfig.Static.NLogic.Battle.ReviveEffect );
            // Plays the revive effect at the current server tick; its handle is not kept.
            if ( null != reviveEffect )
            {
                NFunction.EffectNew.NormalAgentLoad( Logic.Static.Entity.ServerTick , reviveEffect , agent , agent.ActionNew.LookDirection , false , false );
            }

            // Closes any revive popup the player's agent still has open.
            ClearRevivePopup( agent );
        }

        /// <summary>
        /// Unloads each of the five revive-related popups that is loaded and nulls its field, so
        /// later null checks and SetBuffFreezer see no popup. Does nothing for agents other than
        /// the field's PC.
        /// </summary>
        private void ClearRevivePopup( NGameObject.NObject.NField.Agent agent )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if ( NGameObject.NObject.Static.Instance.Field.PC != agent )
            {
                return;
            }

            if ( null != field.ExpeditionRevivePopup )
            {
                NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ExpeditionRevivePopup >.Unload( field.ExpeditionRevivePopup );
                field.ExpeditionRevivePopup = null;
            }
            if ( null != field.ExpeditionReviveLimitPopup )
            {
                NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup >.Unload( field.ExpeditionReviveLimitPopup );
                field.ExpeditionReviveLimitPopup = null;
            }
            if ( null != field.MiniDungeonExitPopup )
            {
                NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.MiniDungeonExitPopup >.Unload( field.MiniDungeonExitPopup );
                field.MiniDungeonExitPopup = null;
            }
            if ( null != field.RevivePopup )
            {
                NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.RevivePopup >.Unload( field.RevivePopup );
                field.RevivePopup = null;
            }
            if ( null != field.ReviveLimitPopup )
            {
                NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ReviveLimitPopup >.Unload( field.ReviveLimitPopup );
                field.ReviveLimitPopup = null;
            }
        }

        /// <summary>
        /// Returns null; the move back to the live state comes from OnUpdate.
        /// </summary>
        public IState OnLeave(NGameObject.NObject.NField.Agent agent)
        {
            return null;
        }

        public IState OnUpdate(NGameObject.NObject.NField.Agent agent)
        {
            // Once the action no longer reports death, control passes to the shared live state.
            if ( false == agent.ActionNew.IsDead )
            {
                return Static.Instance.Live;
            }

            // The ghost moves with its sprite animation: frame 0 keeps the base height, and any
            // other frame shifts y by (index - 3) * 0.5. With LookDirection false, frame 5 gives y
            // = 42 + 1 = 43 and frame 1 gives 41.
            Vector3 ghostPos = GhostOrigin;
            if (agent.ActionNew.LookDirection)
            {
                ghostPos.x *= -1;
            }

            // Nodes with no sprite or no current animation are skipped. ghostPos is not reset
            // inside the loop, so offsets from several animated nodes add up, and the creature
            // ends at the value set by the last one.
            foreach(var normal in agent.DeadEffect.GhostEffect.Tree)
            {
                if ( null == normal.Visual.Anim || null == normal.Visual.Anim.Sprite )
                {
                    continue;
                }

                EzUVAnimation ezUVAnimation = normal.Visual.Anim.Sprite.GetCurAnim();

                if ( null == ezUVAnimation )
                {
                    continue;
                }

                int index = ezUVAnimation.GetCurrentFrameIndex();
                if ( index != 0 )
                {
                    ghostPos.y += ( ( index - 3 ) * 0.5f );
                }

                agent.DeadEffect.GhostCreature.GameObject.transform.localPosition = ghostPos;

                // Keeps the sprite at its node's x and y but sets z to ghostPos.z - 0.076, which
                // is -10.076 with the default origin.
                normal.Visual.Anim.Sprite.transform.localPosition = new Vector3(
                    normal.GameObject.transform.localPosition.x ,
                    normal.GameObject.transform.localPosition.y ,
                    ghostPos.z - 0.076f);
            }

            // Tick captured for the popup delay check below.
            int nTick = System.Environment.TickCount;

            // Everything below, popups and revive requests, applies only to the player's own
            // agent.
            if ( NGameObject.NObject.Static.Instance.Field.PC != agent )
            {
                return( this );
            }

            // A changed DeadTick means a new death while still in this state. The popup is closed
            // and ShowRevivePopup reset so the delay check below can show it again.
            if ( agent.ActionNew.DeadTick != agent.DeadEffect.DeadActionTick )
            {
                agent.DeadEffect.DeadActionTick = agent.ActionNew.DeadTick;
                agent.DeadEffect.ShowRevivePopup = false;

                ClearRevivePopup( agent );
            }

            // After entering a different world while dead, the old popup is closed and the new
            // world recorded, so the popup can be shown again for it.
            if ( agent.ActionNew.IsEnter
              && agent.DeadEffect.WorldFlyweight != NGameObject.NObject.Static.Instance.Field.World.Flyweight )
            {
                agent.DeadEffect.ShowRevivePopup = false;
                agent.DeadEffect.WorldFlyweight = NGameObject.NObject.Static.Instance.Field.World.Flyweight;
                this.ClearRevivePopup( agent );
            }

            // 사망했을때 테마 던전에 들어가 있으면 부활 팝업을 노출해 주지 않음
            if ( Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaDungeon == agent.DeadEffect.DeadWorld.Emigrater.eType
              && null != Logic.Static.Entity.User.ThemaDungeon.Flyweight)
            {
                // Marking ShowRevivePopup true and returning early in a daily dungeon or dojo
                // keeps the delayed popup from opening and also skips the ReviveState check below.
                if( null != Logic.Static.Entity.User.ThemaDungeon.Flyweight.DailyDungeon.Flyweight
                 || null != Logic.Static.Entity.User.ThemaDungeon.Flyweight.MulungDojo.Flyweight )
                {
                    agent.DeadEffect.ShowRevivePopup = true;
                    return( this );
                }
            }

            // Shows the popup once, on the first update more than 500 ms after entry. With
            // FromTick 10000 it appears at a tick of 10501 or later, and ShowRevivePopup then
            // blocks repeats.
            if ( false == agent.DeadEffect.ShowRevivePopup
              && nTick > agent.DeadEffect.FromTick + 500 )
            {
                agent.DeadEffect.ShowRevivePopup = true;
                ShowRevivePopup( agent );
            }

            // ReviveState asks for a revive. The flag is cleared before sending so the request
            // goes out once, carrying the buff-freezer choice read from whichever popup is open.
            if ( agent.LogicAgent.Property.World.ReviveState )
            {
                SetBuffFreezer();
                agent.LogicAgent.Property.World.ReviveState = false;

                // Sends the terrain index, the absolute x truncated to int, and the base
                // direction.
                Logic.NPerform.NGame.NWorld.CQ_Revive.Send(agent.ActionNew.Walker.Terrain.Index , (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection , buffFreezer );
            }

            return( this );
        }

        /// <summary>
        /// Reads the buff-freezer checkbox. An expedition revive-limit popup wins, otherwise the
        /// revive popup, then the revive-limit popup. The expedition revive popup's value survives
        /// only when none of those three has a control. With no popup at all the result is false;
        /// the value is stored in buffFreezer and returned.
        /// </summary>
        private bool SetBuffFreezer()
        {
            buffFreezer = false;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if( null != field.ExpeditionRevivePopup && null != field.ExpeditionRevivePopup.Control )
            {
                buffFreezer = field.ExpeditionRevivePopup.Control.CheckIconObject.activeInHierarchy;
            }
            if( null != field.ExpeditionReviveLimitPopup && null != field.ExpeditionReviveLimitPopup.Control )
            {
                buffFreezer = field.ExpeditionReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
            }
            else if( null != field.RevivePopup && null != field.RevivePopup.Control )
            {
                buffFreezer = field.RevivePopup.Control.CheckIconObject.activeInHierarchy;
            }
            else if( null != field.ReviveLimitPopup && null != field.ReviveLimitPopup.Control )
            {
                buffFreezer = field.ReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
            }

            return( this.buffFreezer );
        }

        private void ShowRevivePopup( NGameObject.NObject.NField.Agent agent )
        {
            // The action's extra data carries the auto-revive flag read below.
            Logic.NFeature.NProperty.NAction.NExtra.Dead extra = agent.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Dead;

            // 즉시 부활
            if ( true == extra.autoRevive )
            {
                // With auto-revive no popup is shown: the revive request is sent at once and the
                // auto-revive effect is played.
                SetBuffFreezer();
                Logic.NPerform.NGame.NWorld.CQ_Revive.Send(agent.ActionNew.Walker.Terrain.Index , (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection , buffFreezer );

                ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight reviveEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex( Logic.NConfig.Static.NLogic.Battle.AutoReviveEffect );
                if ( null != reviveEffect )
                {
                    // Uses DeadTick as the effect's start tick, where the other effects in this
                    // class use the server tick.
                    NFunction.EffectNew.NormalAgentLoad( agent.ActionNew.DeadTick , reviveEffect , agent , agent.ActionNew.LookDirection , false , false );
                }

                // 보급형 X 버튼 변경
                NFunction.CheerupPackagePopup.Update();

                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // 게임서버에서 리젠 지연 처리 되어지는 경우
            if ( agent.LogicAgent.Property.World.ReviveState )
            {
                // A revive that is already flagged is sent straight away. This path clears the
                // flag on the user entity's property rather than through agent.LogicAgent.
                Logic.Static.Entity.User.Property.World.ReviveState = false;
                SetBuffFreezer();
                Logic.NPerform.NGame.NWorld.CQ_Revive.Send(agent.ActionNew.Walker.Terrain.Index , (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection , buffFreezer );

                // 보급형 X 버튼 변경
                NFunction.CheerupPackagePopup.Update();
                return;
            }

            // The world's emigrater type string picks the popup. Expedition dungeons use the
            // expedition popups, mini dungeons use their own revive popup, and other worlds use a
            // revive-limit popup when ReviveCount is positive or the plain one otherwise.
            string type = agent.LogicAgent.Property.World.Flyweight.Emigrater.Type.Type;
            if ( type.Equals( "ExpeditionDungeon" ) )
            {
                // ReviveLimit.Use selects the limit variant of the expedition popup.
                if ( false == Logic.Static.Entity.User.Expedition.ReviveLimit.Use )
                {
                    // Loading finishes in the callback, whose assertion compares against this
                    // field, so the field must be assigned before the callback runs.
                    field.ExpeditionRevivePopup = NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ExpeditionRevivePopup >.Load
                    (
                        delegate( NGameObject.NObject.NField.NControl.ExpeditionRevivePopup objectControl )
                        {
                            LoadCompleteExpeditionRevivePopup( objectControl );
                        }
                    );
                }
                else
                {
                    field.ExpeditionReviveLimitPopup = NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup >.Load
                    (
                        delegate( NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup objectControl )
                        {
                            LoadCompleteExpeditionReviveLimitPopup( objectControl );
                        }
                    );
                }
            }
            else if ( type.Equals( "MiniDungeon" ) )
            {
                // Closes the mini dungeon exit dialog, then opens the mini dungeon's revive popup
                // and pushes it onto the control stack.
                NFunction.NMiniDungeon.MiniDungeon.OnMiniDungeonExitClose();
                field.NewMiniDungeon.Control.RevivePopup.Open();
                NGameObject.NControl.StackControl.Push( field.NewMiniDungeon.Control.RevivePopup );

                // 보급형 X 버튼 변경
                NFunction.CheerupPackagePopup.Update();
            }
            else
            {
                // 부활제한이 있을 때 부활횟수 부활제한팝업 없을때 일반팝업
                if ( 0 < agent.LogicAgent.Property.World.Flyweight.ReviveCount )
                {
                    // The callback reads WorldType from this field, so it relies on running after
                    // both this assignment and the one on the next line.
                    field.ReviveLimitPopup = NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.ReviveLimitPopup >.Load
                    (
                        delegate( NGameObject.NObject.NField.NControl.ReviveLimitPopup objectControl )
                        {
                            LoadCompleteReviveLimitPopup( objectControl );
                        }
                    );
                    field.ReviveLimitPopup.WorldType = type;
                }
                else
                {
                    NFunction.User.OpenRevivePopup();
                }
            }
        }

        /// <summary>
        /// Works out whether the player has enough ordinary and hyper revive items, wires the
        /// popup's four buttons with those results, pushes the popup and opens it. When no
        /// cash-revive data is found, both flags stay true.
        /// </summary>
        private void LoadCompleteReviveLimitPopup( NGameObject.NObject.NField.NControl.ReviveLimitPopup objectControl )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert( objectControl == field.ReviveLimitPopup );

            bool itemExist = true;
            bool hyperItemExist = true;

            Logic.NFeature.User user = Logic.Static.Entity.User;
            Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive = null;
            // Cash-revive data comes from the current quest dungeon in themed dungeons and from
            // the elite flyweight everywhere else.
            if ( true == field.ReviveLimitPopup.WorldType.Equals( "ThemaDungeon" ) )
            {
                if( null != Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon
                 && null != Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight )
                {
                    Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.Flyweight flyweight = Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight;
                    if ( null != flyweight )
                    {
                        cashRevive = flyweight.CashReviveCode.Flyweight;
                    }
                }
            }
            else
            {
                Logic.NTable.NFlyweight.NWorld.Elite.Flyweight eliteFlyweight = user.Property.Elite.GetEliteFlyweight();
                if( null != eliteFlyweight )
                {
                    cashRevive = eliteFlyweight.CashReviveCode.Flyweight;
                }
            }

            if( null != cashRevive )
            {
                Logic.NFeature.NProperty.Bag.Sort itemSort = null;
                // 불사조의깃털(디폴트 비용) 개수 체크
                if ( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( cashRevive.reviveItemCode , out itemSort ) )
                {
                    // 상용 부활 아이템 사용 회수 획득
                    int useReviveCount = user.Property.Elite.GetCashReviveCount();

                    // 마지막 사용 아이템 비용.
                    int lastUseReviveItemCost = cashRevive.LastItemCost;
                    // 현재 사용 회수에 해당하는 비용이 있는지 여부.
                    bool reviveItemUsed = cashRevive.ItemTree.ContainsKey( useReviveCount );
                    // The cost is the ItemTree entry for the current use count, falling back to
                    // LastItemCost. With ItemTree {0:1, 1:2} and LastItemCost 5, a count of 1
                    // costs 2 and a count of 3 costs 5; holding 3 items passes the first case and
                    // fails the second.
                    if ( true == reviveItemUsed )
                    {
                        cashRevive.ItemTree.TryGetValue( useReviveCount , out lastUseReviveItemCost );
                    }

                    // A cost of 0 notifies the player and returns before any button is wired or
                    // the popup opened.
                    if ( 0 == lastUseReviveItemCost )
                    {
                        NFunction.NUI.SystemMessage.Notify( "UnUsable_ReviveWorld" );
                        return;
                    }

                    int itemCount = itemSort.StackCount;
                    if ( itemCount < lastUseReviveItemCost )
                    {
                        itemExist = false;
                    }
                }
                else
                {
                    // Not owning the item at all counts as not having enough.
                    itemExist = false;
                }

                // 꽃의 정령 개수 체크
                itemSort = null;
                // The hyper item is checked the same way and against the same ItemTree costs; a
                // null code or a missing bag entry clears hyperItemExist.
                if ( null != cashRevive.HyperReviveItemCode
                 && true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( cashRevive.HyperReviveItemCode , out itemSort ) )
                {
                    // 상용 부활 아이템 사용 회수 획득
                    int useReviveCount = user.Property.Elite.GetCashReviveCount();
                    // 마지막 사용 아이템 비용.
                    int lastHyperReviveItemCost = cashRevive.LastItemCost;
                    // 현재 사용 회수에 해당하는 비용이 있는지 여부.
                    bool hyperReviveItemUsed = cashRevive.ItemTree.ContainsKey( useReviveCount );
                    if ( true == hyperReviveItemUsed )
                    {
                        cashRevive.ItemTree.TryGetValue( useReviveCount , out lastHyperReviveItemCost );
                    }

                    if ( 0 == lastHyperReviveItemCost )
                    {
                        NFunction.NUI.SystemMessage.Notify( "UnUsable_ReviveWorld" );
                        return;
                    }

                    int itemCount = itemSort.StackCount;
                    if ( itemCount < lastHyperReviveItemCost )
                    {
                        hyperItemExist = false;
                    }
                }
                else
                {
                    hyperItemExist = false;
                }
            }

            // The flags go into the button handlers; the second argument marks the hyper button.
            field.ReviveLimitPopup.Control.BtnGiveup.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnGiveup();
            field.ReviveLimitPopup.Control.BtnRevive.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive( itemExist , false );
            field.ReviveLimitPopup.Control.BtnReviveHyper.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive( hyperItemExist , true );
            field.ReviveLimitPopup.Control.BuffFreezerItemUseButton.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BuffFreezerCheck();

            // The popup is pushed onto the control stack before it is opened.
            NGameObject.NControl.StackControl.Push( field.ReviveLimitPopup.Control );

            NGameObject.NObject.Static.Instance.Field.ReviveLimitPopup.Control.Open();

            // 보급형 X 버튼 변경
            NFunction.CheerupPackagePopup.Update();
        }

        /// <summary>
        /// Checks item stock for the expedition revive popup using the cash-revive data of the
        /// dungeon and difficulty recorded at entry, then wires the buttons, pushes the popup and
        /// opens it. If either lookup fails, both flags stay true.
        /// </summary>
        private void LoadCompleteExpeditionRevivePopup( NGameObject.NObject.NField.NControl.ExpeditionRevivePopup objectControl )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert( objectControl == field.ExpeditionRevivePopup );

            bool itemExist = true;
            bool hyperItemExist = true;

            // 전역원정대 던전 종류.
            int playingFlyIndex = Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex;
            Logic.NTable.NDynamic.Expedition data = null;
            bool gotData = Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue( playingFlyIndex , out data );
            // 전역원정대 던전 입장시점에 설정된 난이도.
            if ( true == gotData )
            {
                int modeIndex = Logic.Static.Entity.User.Expedition.ModeIndex;
                Logic.NTable.NDynamic.Expedition.ModeData Playing = null;

                bool gotPlayingData = data.ModeTree.TryGetValue( modeIndex , out Playing );
                if ( true == gotPlayingData )
                {
                    Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive = Playing.CashReviveFlyweight;

                    // A null ordinary item code leaves itemExist true; a missing bag entry sets it
                    // false.
                    if ( null != cashRevive.reviveItemCode )
                    {
                        Logic.NFeature.NProperty.Bag.Sort itemSort = null;
                        if ( false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( cashRevive.reviveItemCode , out itemSort ) )
                        {
                            itemExist = false;
                        }

                        if ( true == itemExist )
                        {
                            // The stack count is compared with LastItemCost only when the
                            // cash-revive type is Item; for other types owning the item is enough.
                            if ( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item == cashRevive.eType )
                            {
                                if ( itemSort.StackCount < cashRevive.LastItemCost )
                                {
                                    itemExist = false;
                                }
                            }
                        }
                    }

                    if ( null != cashRevive.HyperReviveItemCode )
                    {
                        Logic.NFeature.NProperty.Bag.Sort itemSort = null;
                        if ( false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( cashRevive.HyperReviveItemCode , out itemSort ) )
                        {
                            hyperItemExist = false;
                        }

                        if ( true == hyperItemExist )
                        {
                            if ( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item == cashRevive.eType )
                            {
                                // The hyper item is compared with the same LastItemCost. With no
                                // hyper item code the hyper flag is false.
                                if ( itemSort.StackCount < cashRevive.LastItemCost )
                                {
                                    hyperItemExist = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        hyperItemExist = false;
                    }
                }
            }

            field.ExpeditionRevivePopup.Control.BtnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive( itemExist , false );
            field.ExpeditionRevivePopup.Control.BtnReviveHyper.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive( hyperItemExist , true );
            field.ExpeditionRevivePopup.Control.BuffFreezerItemUseButton.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BuffFreezerCheck();
            NGameObject.NControl.StackControl.Push( field.ExpeditionRevivePopup.Control );

            NGameObject.NObject.Static.Instance.Field.ExpeditionRevivePopup.Control.Open();

            // 보급형 X 버튼 변경
            NFunction.CheerupPackagePopup.Update();
        }

        /// <summary>
        /// Wires the three buttons and pushes the expedition limit popup first, then looks up the
        /// dungeon and mode. If either lookup fails, the method returns after the push without
        /// calling Open.
        /// </summary>
        private void LoadCompleteExpeditionReviveLimitPopup( NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup objectControl )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert( objectControl == field.ExpeditionReviveLimitPopup );

            field.ExpeditionReviveLimitPopup.Control.LeaveButton.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionReviveLimitPopup.Leave();
            field.ExpeditionReviveLimitPopup.Control.ReviveButton.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionReviveLimitPopup.Revive();
            field.ExpeditionReviveLimitPopup.Control.BuffFreezerUseButton.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionReviveLimitPopup.CheckBuffFreezer();

            NGameObject.NControl.StackControl.Push( field.ExpeditionReviveLimitPopup.Control );

            // 전역원정대 던전 종류.
            int playingFlyIndex = Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex;
            Logic.NTable.NDynamic.Expedition data = null;
            bool gotData = Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue( playingFlyIndex , out data );
            if ( false == gotData )
            {
                return;
            }

            // 전역원정대 던전 입장시점에 설정된 난이도.
            int modeIndex = Logic.Static.Entity.User.Expedition.ModeIndex;
            Logic.NTable.NDynamic.Expedition.ModeData playing = null;
            
            bool gotPlayingData = data.ModeTree.TryGetValue( modeIndex , out playing );
            if ( false == gotPlayingData )
            {
                return;
            }
            Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive = playing.CashReviveFlyweight;

            // Opens with the table's countdown value and the user's remaining revive count.
            field.ExpeditionReviveLimitPopup.Control.Open( cashRevive.CountDown.Value , Logic.Static.Entity.User.Expedition.ReviveLimit.RemainCount );

            // 보급형 X 버튼 변경
            NFunction.CheerupPackagePopup.Update();
        }
    }
}
