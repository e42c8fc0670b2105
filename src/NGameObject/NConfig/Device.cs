/*
 * Holds per-device quality and view settings and answers whether effects, servants and damage
 * numbers pass the view checks. Each check reads its setting from the shared NConfig.Static
 * Device, where only 1 enables it, and compares agents with Field.PC.LogicAgent. Handles are
 * resolved through the user entity and the agent container. AgentMaster follows servant, totem,
 * pet and magic-debris links to an owning agent.
 */
namespace NGameObject.NConfig
{
    using Logic;
    using Logic.NFeature;
    using NGameObject.NObject;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class Device
    {
        private int framerate;

        public int BigDummyQuality { get; set; }

        public int MyEffectQuality { get; set; }

        public int OthersEffectQuality { get; set; }

        public int Framerate
        {
            get
            {
                return this.framerate;
            }
            set
            {
                this.framerate = value;
                // A value of 1 gives a 60 target frame rate with vSyncCount 1, and any other
                // value, including 0, gives 30 with vSyncCount 2. The getter returns the stored
                // value, for example 2, not the frame rate.
                if (this.framerate == 1)
                {
                    Application.targetFrameRate = 60;
                    QualitySettings.vSyncCount = 1;
                }
                else
                {
                    Application.targetFrameRate = 30;
                    QualitySettings.vSyncCount = 2;
                }
            }
        }

        public int MyEffectView { get; set; }

        public int MyServantView { get; set; }

        public int MyDamageFontView { get; set; }

        public bool IsMyEffectView(IAgent attacker, IAgent defender)
        {
            // A null agent becomes handle 0, which AgentSearch turns into null.
            uint attackHandle = (attacker != null) ? attacker.Handle : 0;
            uint defenderHandle = (defender != null) ? defender.Handle : 0;
            return this.IsMyEffectView(attackHandle, defenderHandle);
        }

        public bool IsMyEffectView(uint attackHandle, uint defenderHandle)
        {
            IAgent agent = this.AgentSearch(attackHandle);
            IAgent agent2 = this.AgentSearch(defenderHandle);
            // The setting is read from NConfig.Static's Device, not from this instance, and only
            // the value 1 lets any check below return true.
            if (NGameObject.NConfig.Static.Instance.Device.MyEffectView == 1)
            {
                // Direct case: an attacker of type 1 against a type 0 defender that is not
                // Field.PC.LogicAgent.
                if (((agent != null) && (agent2 != null)) && ((agent.Type == 1) && (agent2.Type == 0)) && (object.ReferenceEquals(agent2, NGameObject.NObject.Static.Instance.Field.PC.LogicAgent) == false))
                {
                    return true;
                }
                // Otherwise the attacker is traced to its master. For example, a type 5 attacker
                // resolves through TotemMaster.MasterHandle, and if that master is type 0 and not
                // Field.PC.LogicAgent the result is true.
                if (agent != null)
                {
                    IAgent agent3 = this.AgentMaster(agent.Handle);
                    if (((agent3 != null) && (agent3.Type == 0)) && (object.ReferenceEquals(agent3, NGameObject.NObject.Static.Instance.Field.PC.LogicAgent) == false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsMyServantView(IAgent agent)
        {
            // True only when MyServantView is 1 and the agent is type 6 with either no
            // ServantMaster or a MasterAgent other than Field.PC.LogicAgent.
            return ((((NGameObject.NConfig.Static.Instance.Device.MyServantView == 1) && (agent != null)) && ((agent.Type == 6) && ((agent.Property.ServantMaster == null) || (object.ReferenceEquals(agent.Property.ServantMaster.MasterAgent, NGameObject.NObject.Static.Instance.Field.PC.LogicAgent) == false)))) ? true : false);
        }

        public bool IsMyDamageFontView(IAgent attacker, IAgent defender)
        {
            // Same rules as IsMyEffectView, but on agents already passed in, gated by
            // MyDamageFontView.
            if (NGameObject.NConfig.Static.Instance.Device.MyDamageFontView == 1)
            {
                if (((attacker != null) && (defender != null)) && ((attacker.Type == 1) && (defender.Type == 0)) && (object.ReferenceEquals(defender, NGameObject.NObject.Static.Instance.Field.PC.LogicAgent) == false))
                {
                    return true;
                }
                if (attacker != null)
                {
                    IAgent agent = this.AgentMaster(attacker.Handle);
                    if (((agent != null) && (agent.Type == 0)) && (object.ReferenceEquals(agent, NGameObject.NObject.Static.Instance.Field.PC.LogicAgent) == false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private IAgent AgentSearch(uint handle)
        {
            // Handle 0 never matches. The user entity is checked before the agent container.
            if (handle != 0)
            {
                if (handle == Logic.Static.Entity.User.Handle)
                {
                    return Logic.Static.Entity.User;
                }
                // Walks the container entries until a key equals the handle, or returns null if
                // none does.
                using (Dictionary<uint, IAgent>.Enumerator enumerator = Logic.NFeature.NAgent.Static.Container.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<uint, IAgent> current = enumerator.Current;
                        if (handle == current.Key)
                        {
                            return current.Value;
                        }
                    }
                }
            }
            return null;
        }

        private IAgent AgentMaster(uint handle)
        {
            if (handle != 0)
            {
                IAgent agent = this.AgentSearch(handle);
                if (agent == null)
                {
                    return null;
                }
                // A type 0 agent is its own master. Types 6 and 8 return the linked agent object
                // directly, and types 5 and 4 look the linked handle up again. Any other type, or
                // a missing link, gives null.
                if (agent.Type == 0)
                {
                    return agent;
                }
                if (agent.Type == 6)
                {
                    if (agent.Property.ServantMaster != null)
                    {
                        return agent.Property.ServantMaster.MasterAgent;
                    }
                }
                else if (agent.Type == 5)
                {
                    if (agent.Property.TotemMaster != null)
                    {
                        return this.AgentSearch(agent.Property.TotemMaster.MasterHandle);
                    }
                }
                else if (agent.Type == 4)
                {
                    if (agent.Property.PetMaster != null)
                    {
                        return this.AgentSearch(agent.Property.PetMaster.Handle);
                    }
                }
                else if (agent.Type == 8)
                {
                    if (agent.Property.MagicDebris != null)
                    {
                        return agent.Property.MagicDebris.OwnerAgent;
                    }
                }
            }
            return null;
        }
    }
}
