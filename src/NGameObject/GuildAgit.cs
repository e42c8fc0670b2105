/*
 * Tracks whether a guild agit is open and whether the player has entered it, and holds the command
 * that requests entry. Open creates the enter command and Close clears all of it. TryEnter runs
 * the command only while open and not yet entered, and SetEnter records the entry. Update also
 * unloads the elite dungeon start and win panels once the server tick reaches their close ticks.
 * It closes the agit after an entered player arrives in a world whose emigrater type is not
 * GuildAgit.
 */
namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            public class GuildAgit
            {                
                bool open = false;
                bool enter = false;
                ushort returnInfraIndex = 0;
                Logic.NPerform.ICommand enterCommand = null;
                public ulong ZakumStartCloseTick = 0;
                public ulong ZakumFinishCloseTick = 0;
                public UIBase.NHud.GuildBanquetHostName BanquetHostNameLabel = null;

                public bool IsOpen { get { return open; } }
                public bool IsEnter { get { return enter; } }
                public ushort ReturnInfraIndex { get { return returnInfraIndex; } }

                public void TryEnter()
                {
                    // A null command means no agit is open; once entered, further calls do
                    // nothing.
                    if (enterCommand == null || enter == true)
                    {
                        return;
                    }

                    enterCommand.Execute();
                }

                public void Open(ushort placeIndex, ushort returnInfraIndex)
                {
                    // Open and Close must alternate; a second Open without a Close trips this
                    // assertion.
                    Swift.Infra.Trace.Assert(open == false);

                    open = true;
                    enter = false;
                    enterCommand = new Logic.NPerform.NGame.NGuild.QA_EnterAgit(placeIndex);
                    this.returnInfraIndex = returnInfraIndex;
                }

                public void SetEnter()
                {
                    enter = true;
                }

                public void Close()
                {
                    bool test = true;
                    Swift.Infra.Trace.Assert(test == open);
                    open = false;
                    enter = false;
                    enterCommand = null;
                    returnInfraIndex = 0;
                }

                public void Update()
                {
                    Field field = Static.Instance.Field;
                    // A panel is unloaded only if it exists with a loaded control and the server
                    // tick has reached its close tick. The field reference is then cleared so
                    // later updates skip it.
                    if (field.EliteDungeonStart != null &&
                        null != field.EliteDungeonStart.Control &&
                        Logic.Static.Entity.ServerTick >= ZakumStartCloseTick)
                    {
                        NGameProcess.NField.NFunction.NResource.NUI.Loader<NControl.EliteDungeonStart>.Unload(field.EliteDungeonStart);
                        field.EliteDungeonStart = null;
                    }

                    if (field.EliteDungeonWin != null &&
                        null != field.EliteDungeonWin.Control &&
                        Logic.Static.Entity.ServerTick >= ZakumFinishCloseTick)
                    {
                        NGameProcess.NField.NFunction.NResource.NUI.Loader<NControl.EliteDungeonWin>.Unload(field.EliteDungeonWin);
                        field.EliteDungeonWin = null;
                    }

                    // Leaving: once entered, if the PC's ActionNew reports an enter into a world
                    // not of the GuildAgit type, the agit state is reset.
                    if (enter == true)
                    {
                        if (field.PC.ActionNew.IsEnter == true)
                        {
                            if (field.World.Flyweight.Logic.Emigrater.eType != Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.GuildAgit)
                            {
                                Close();
                            }
                        }
                    }
                }
            }
        }
    }
}
