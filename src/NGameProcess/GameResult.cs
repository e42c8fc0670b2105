/*
 * Lobby-side IGameResult implementation in which every method has an empty body. Combat damage,
 * resource changes, experience, level changes, effects, buffs, revives, combo counts and debris
 * movement arrive here and change nothing while the lobby handler is active. Several events come
 * in overloads that differ in whether an agent is named.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameResult : Logic.NEvent.IGameResult
                {
                    public GameResult()
                    {
                    }

                    /// <summary>
                    /// The three OnAttackDamage overloads are chosen by the attacker and defender
                    /// types: User against IAgent, IAgent against User, and IAgent against IAgent.
                    /// Only the IAgent-against-User form has no hitOffset.
                    /// </summary>
                    public void OnAttackDamage(Logic.NFeature.User attacker, Logic.NFeature.IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitCount, bool fromSkill)
                    {

                    }

                    public void OnAttackDamage(Logic.NFeature.IAgent attacker, Logic.NFeature.User defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, int splitCount, bool fromSkill)
                    {

                    }

                    public void OnAttackDamage(Logic.NFeature.IAgent attacker, Logic.NFeature.IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitCount, bool fromSkill)
                    {
                        
                    }

                    /// <summary>
                    /// The OnResource overload without an agent carries remainTick and startTick.
                    /// The agent overload does not.
                    /// </summary>
                    public void OnResource(long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana, ulong remainTick, ulong startTick)
                    {

                    }

                    public void OnResource(Logic.NFeature.IAgent agent, long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana)
                    {

                    }

                    public void OnExperience(int experience, long totalExperience)
                    {
                    }

                    /// <summary>
                    /// The experience overloads differ in whether party and normal experience are
                    /// reported separately or as a single amount. Both also carry the total.
                    /// </summary>
                    public void OnExperience(int PartyExperience, int NormalExperience, long totalExperience)
                    {
                    }

                    public void OnChangeLevel(ushort prev, ushort after)
                    {

                    }

                    /// <summary>
                    /// One OnChangeLevel overload gives previous and new levels, the other gives an
                    /// agent and its level.
                    /// </summary>
                    public void OnChangeLevel(Logic.NFeature.IAgent agent, ushort level)
                    {

                    }

                    public void OnEffectNoTarget(ulong tick, int index, uint markerHandle, Logic.NFeature.NResult.Target fromTarget, uint source3Handle, bool fromSkill)
                    {

                    }

                    public void OnEffectToTarget(ulong tick, uint timeLength, int index, uint markerHandle, uint toTargetMarkerHandle, Logic.NFeature.NResult.Target fromTarget, Logic.NFeature.NResult.Target toTarget, bool fromSkill)
                    {

                    }

                    /// <summary>
                    /// OnBuffEnter, OnBuffLeave and OnReviveReserve each have a form without an
                    /// agent and a form with an IAgent first.
                    /// </summary>
                    public void OnBuffEnter(Logic.NFeature.NResult.Buff buff)
                    {
                    }

                    public void OnBuffEnter(Logic.NFeature.IAgent agent, Logic.NFeature.NResult.Buff buff)
                    {

                    }

                    /// <summary>
                    /// temptationBuff defaults to false when omitted. It is ignored like the buff
                    /// itself.
                    /// </summary>
                    public void OnBuffLeave(Logic.NFeature.NResult.Buff buff, bool temptationBuff = false)
                    {
                    }

                    public void OnBuffLeave(Logic.NFeature.IAgent agent, Logic.NFeature.NResult.Buff buff)
                    {

                    }

                    public void OnBuffAttackCounterChanged(Logic.NFeature.NResult.Buff buff, int count)
                    {
                        
                    }

                    public void OnReviveReserve(int effect)
                    {

                    }

                    public void OnReviveReserve(Logic.NFeature.IAgent agent, int effect)
                    {

                    }

                    public void OnRemoveShotEffect(ulong tick, int effect, uint markerHandle, uint sourceHandle)
                    {

                    }

                    public void OnEffectFlash(Logic.NFeature.IAgent agent, ulong tick, int effect, int fromX, int fromY, int toX, int toY, int factorPercent, uint markerHandle)
                    {

                    }

                    /// <summary>
                    /// The positions, direction, vertical and Return flags of the wave shot are all
                    /// ignored.
                    /// </summary>
                    public void OnEffectWaveShot(Logic.NFeature.IAgent agent, ulong tick, int effect, uint timeLength, uint markerHandle, int fromX, int fromY, int toX, int toY, bool direction, bool vertical, bool Return)
                    {
                        
                    }

                    public void OnDebugWaveShot(Logic.NProtocol.NState.NRun.NResult.SN_DebugWaveShot.Data data)
                    {
                    }

                    public void OnComboCount(int prevCount, int currentCount)
                    {

                    }

                    public void OnCheckLiberaionKey()
                    {

                    }
                    /// <summary>
                    /// The tick, length and both agents are dropped, so no debris movement is drawn
                    /// in the lobby.
                    /// </summary>
                    public void OnMagicDebrisMove(ulong tick, uint timeLength, Logic.NFeature.IAgent fromAgent, Logic.NFeature.IAgent targetAgent)
                    {
                        
                    }
                }
            }
        }
    }
}
