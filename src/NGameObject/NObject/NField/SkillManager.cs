/*
 * Keeps per-key activator records for a field object, plus a skill action frame counter. Each
 * activator holds a dictionary from uint keys to SmartGameObject instances. Assigning
 * SkillActionFrame always resets ClearExpiredEffect to false, so that flag stays true only until
 * the next frame assignment.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public class SkillManager
    {
        int skillActionFrame = 0;   //! 스킬 행동 프레임에 따른 효과생성 제어.

        /// <summary>
        /// Nothing in this class adds or removes entries; callers fill and empty it through
        /// ActivatorTree, which returns this same dictionary.
        /// </summary>
        system::Collections.Generic.Dictionary<int, Activator> activatorTree = new system::Collections.Generic.Dictionary<int, Activator>();

        public SkillManager() { }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  public.
        ///////////////////////////////////////////////////////////////////////////////////////
        public system::Collections.Generic.Dictionary<int, Activator> ActivatorTree { get { return this.activatorTree; } }
        public int SkillActionFrame
        {
            get { return this.skillActionFrame; }
            set {
                this.skillActionFrame = value;
                // Resetting here means a ClearExpiredEffect value set for an earlier frame never
                // carries over to a newly assigned frame.
                ClearExpiredEffect = false;
            }
        }
        public bool ClearExpiredEffect { get; set; }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  inner class.
        ///////////////////////////////////////////////////////////////////////////////////////
        public class Activator
        {
            public Activator() { }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  private.
            ///////////////////////////////////////////////////////////////////////////////////////
            system::Collections.Generic.Dictionary<uint, NGameObject.NResource.SmartGameObject> objectTree = new system::Collections.Generic.Dictionary<uint, NGameObject.NResource.SmartGameObject>();

            ///////////////////////////////////////////////////////////////////////////////////////
            //  public.
            ///////////////////////////////////////////////////////////////////////////////////////
            public system::Collections.Generic.Dictionary<uint, NGameObject.NResource.SmartGameObject> ObjectTree { get { return this.objectTree; } }
        }
    }
}
