/*
 * Holds one shared registry of tutorial step objects, together with the arrow objects, effect
 * objects and effect records those steps use, all reached through the single Instance. Setup
 * empties everything through Clear and then registers a fixed set of step objects grouped under
 * sections 0000 to 0004, each split into maps. Clear is the teardown path: it empties the step
 * container and the focus state, drops the arrow and effect object lists, and unloads the resource
 * of every queued effect record. All lists are instance fields of that one object, so anything
 * added through the properties is visible to every caller until the next Clear or Setup.
 */
namespace NGameProcess.NField.NFunction.NTutorial
{
    /// <summary>
    /// The fields are not static, so the state is shared only because every caller goes through the
    /// one object behind Instance.
    /// </summary>
    public class Static
    {
        // Singleton
        //------------------------------------------------------------------------------
        private static Static instance = new Static();
        /// <summary>
        /// The static initializer creates the object when the class is first used and the field is
        /// never reassigned, so Instance is never null and always returns the same object.
        /// </summary>
        public static Static Instance { get { return instance; } }
        
        // member
        //------------------------------------------------------------------------------
        private Container container = new Container();
        /// <summary>
        /// Filled by Setup and emptied by Clear.
        /// </summary>
        public Container Container { get { return container; } }

        /// <summary>
        /// Reset by Clear together with the container; Setup touches it only through that call.
        /// </summary>
        private Focus focus = new Focus();
        public Focus Focus { get { return focus; } }

        /// <summary>
        /// The getter hands out the list itself, so callers add and remove entries directly, and
        /// Clear only empties it.
        /// </summary>
        private System.Collections.Generic.List<UnityEngine.GameObject> arrowList = new System.Collections.Generic.List<UnityEngine.GameObject>();
        public System.Collections.Generic.List<UnityEngine.GameObject> ArrowList { get { return arrowList; } }

        /// <summary>
        /// Shared the same way as ArrowList; these are GameObjects, while EffectList2 holds Effect
        /// records.
        /// </summary>
        private System.Collections.Generic.List<UnityEngine.GameObject> effectList = new System.Collections.Generic.List<UnityEngine.GameObject>();
        public System.Collections.Generic.List<UnityEngine.GameObject> EffectList { get { return effectList; } }

        /// <summary>
        /// Plain data record with no behaviour of its own: a parent object, a delay, a resource,
        /// and a local position and scale.
        /// </summary>
        public class Effect
        {
            public UnityEngine.GameObject parent = null;
            public float delay = 0;
            /// <summary>
            /// This is the value Clear passes to Resource.Unload for every record in EffectList2,
            /// so putting a record in that list hands its resource over to Clear.
            /// </summary>
            public NBase.NObject.Resource.GameObject resource = null;
            /// <summary>
            /// Defaults are Vector3.zero and Vector3.one, so a record that sets neither carries no
            /// offset and unit scale.
            /// </summary>
            public UnityEngine.Vector3 localPosition = UnityEngine.Vector3.zero;
            public UnityEngine.Vector3 localScale = UnityEngine.Vector3.one;
        }

        /// <summary>
        /// Clear unloads each record's resource before it empties this list.
        /// </summary>
        private System.Collections.Generic.List<Effect> effectList2 = new System.Collections.Generic.List<Effect>();
        public System.Collections.Generic.List<Effect> EffectList2 { get { return effectList2; } }

        // method
        //------------------------------------------------------------------------------
        public void Setup()
        {
            // Clearing first makes Setup repeatable: a second call leaves one set of steps rather
            // than two, and it also drops arrows, effects and focus left over from a previous run.
            this.Clear();

            // 0000
            //------------------------------------------------------------------------------
            // Map 01
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologue.NMap01.N01_Self());
            // The Add calls run in the listed order, section by section and map by map; this map
            // contributes N01 to N13, thirteen steps.
            this.Container.Add(new NPrologue.NMap01.N02_Right());
            this.Container.Add(new NPrologue.NMap01.N03_Move());
            this.Container.Add(new NPrologue.NMap01.N04_Self());
            this.Container.Add(new NPrologue.NMap01.N05_Self());
            this.Container.Add(new NPrologue.NMap01.N06_Quest());
            this.Container.Add(new NPrologue.NMap01.N07_Quest());
            this.Container.Add(new NPrologue.NMap01.N08_Self());
            this.Container.Add(new NPrologue.NMap01.N09_Rope());
            this.Container.Add(new NPrologue.NMap01.N10_Self());
            this.Container.Add(new NPrologue.NMap01.N11_Down());
            this.Container.Add(new NPrologue.NMap01.N12_Self());
            this.Container.Add(new NPrologue.NMap01.N13_Warp());            

            // Map 02
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologue.NMap02.N01_Self());
            // Numbering jumps from N01 to N05 and skips N06; only the eight classes listed are
            // registered for this map.
            this.Container.Add(new NPrologue.NMap02.N05_OpenBag());
            this.Container.Add(new NPrologue.NMap02.N07_EquipPotion());
            this.Container.Add(new NPrologue.NMap02.N08_Self());
            this.Container.Add(new NPrologue.NMap02.N09_Self());
            this.Container.Add(new NPrologue.NMap02.N10_OpenSkill());
            this.Container.Add(new NPrologue.NMap02.N11_Self());
            this.Container.Add(new NPrologue.NMap02.N12_Warp());

            // Map 04
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologue.NMap04.N01_Move());
            // Section 0000 has no map 03 entries: after map 02 it continues with map 04, three
            // steps.
            this.Container.Add(new NPrologue.NMap04.N02_SkipReward());
            this.Container.Add(new NPrologue.NMap04.N03_Self());

            // 0001
            //------------------------------------------------------------------------------
            // Map 01
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueCygnus.NMap01.N01_Self());
            // Section 0000 ends at 24 steps; section 0001 switches to the NPrologueCygnus
            // namespace, and its map 01 has nine steps, N01 to N09.
            this.Container.Add(new NPrologueCygnus.NMap01.N02_Left());
            this.Container.Add(new NPrologueCygnus.NMap01.N03_Move());
            this.Container.Add(new NPrologueCygnus.NMap01.N04_Self());
            this.Container.Add(new NPrologueCygnus.NMap01.N05_Self());
            this.Container.Add(new NPrologueCygnus.NMap01.N06_Quest());
            this.Container.Add(new NPrologueCygnus.NMap01.N07_Quest());
            this.Container.Add(new NPrologueCygnus.NMap01.N08_Self());
            this.Container.Add(new NPrologueCygnus.NMap01.N09_Warp());

            // Map 02
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueCygnus.NMap02.N01_Self());
            // Map 02 of this section has eleven steps and, unlike its map 01, no Warp step at its
            // end.
            this.Container.Add(new NPrologueCygnus.NMap02.N02_Camera());
            this.Container.Add(new NPrologueCygnus.NMap02.N03_MoveDown());
            this.Container.Add(new NPrologueCygnus.NMap02.N04_MoveUp());
            this.Container.Add(new NPrologueCygnus.NMap02.N05_Self());
            this.Container.Add(new NPrologueCygnus.NMap02.N06_OpenBag());
            this.Container.Add(new NPrologueCygnus.NMap02.N07_EquipPotion());
            this.Container.Add(new NPrologueCygnus.NMap02.N08_Self());
            this.Container.Add(new NPrologueCygnus.NMap02.N09_Self());
            this.Container.Add(new NPrologueCygnus.NMap02.N10_OpenSkill());
            this.Container.Add(new NPrologueCygnus.NMap02.N11_Self());

            // Map 03
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueCygnus.NMap03.N01_SkipReward());
            // With three map 03 steps, section 0001 registers 23 steps in all.
            this.Container.Add(new NPrologueCygnus.NMap03.N02_Self());
            this.Container.Add(new NPrologueCygnus.NMap03.N03_Clear());

            // 0002
            //------------------------------------------------------------------------------
            // Map 01
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueAran.NMap01.N01_Self());
            // Section 0002 uses NPrologueAran; its map 01 holds four steps.
            this.Container.Add(new NPrologueAran.NMap01.N02_Self());
            this.Container.Add(new NPrologueAran.NMap01.N03_Move());
            this.Container.Add(new NPrologueAran.NMap01.N04_Warp());

            // Map 02
            //------------------------------------------------------------------------------            
            this.Container.Add(new NPrologueAran.NMap02.N01_Self());
            // Map 02 has eleven steps, and the map 03 that follows registers a single step.
            this.Container.Add(new NPrologueAran.NMap02.N02_Quest());
            this.Container.Add(new NPrologueAran.NMap02.N03_Self());
            this.Container.Add(new NPrologueAran.NMap02.N04_OpenBag());
            this.Container.Add(new NPrologueAran.NMap02.N05_EquipPotion());
            this.Container.Add(new NPrologueAran.NMap02.N06_Self());
            this.Container.Add(new NPrologueAran.NMap02.N07_Self());
            this.Container.Add(new NPrologueAran.NMap02.N08_Self());
            this.Container.Add(new NPrologueAran.NMap02.N09_OpenSkill());
            this.Container.Add(new NPrologueAran.NMap02.N10_Self());
            this.Container.Add(new NPrologueAran.NMap02.N11_Warp());

            // Map 03
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueAran.NMap03.N01_Quest());

            // Map 04
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueAran.NMap04.N01_Quest());
            // Four map 04 steps close section 0002 at 20 steps.
            this.Container.Add(new NPrologueAran.NMap04.N02_Cinema());
            this.Container.Add(new NPrologueAran.NMap04.N03_SkipReward());
            this.Container.Add(new NPrologueAran.NMap04.N04_Clear());

            // 0003
            //------------------------------------------------------------------------------
            // Map 01
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueMercedes.NMap01.N01_Self());
            // Section 0003 uses NPrologueMercedes; its map 01 has three steps and its map 02 two.
            this.Container.Add(new NPrologueMercedes.NMap01.N02_Self());
            this.Container.Add(new NPrologueMercedes.NMap01.N03_Quest());

            // Map 02
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueMercedes.NMap02.N01_Self());
            this.Container.Add(new NPrologueMercedes.NMap02.N02_Move());

            // Map 03
            //------------------------------------------------------------------------------            
            this.Container.Add(new NPrologueMercedes.NMap03.N01_Self());
            // This map 03 is the longest group in any section: fourteen steps, N01 to N14.
            this.Container.Add(new NPrologueMercedes.NMap03.N02_Quest());
            this.Container.Add(new NPrologueMercedes.NMap03.N03_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N04_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N05_OpenBag());
            this.Container.Add(new NPrologueMercedes.NMap03.N06_EquipPotion());
            this.Container.Add(new NPrologueMercedes.NMap03.N07_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N08_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N09_OpenSkill());
            this.Container.Add(new NPrologueMercedes.NMap03.N10_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N11_Self());
            this.Container.Add(new NPrologueMercedes.NMap03.N12_Quest());
            this.Container.Add(new NPrologueMercedes.NMap03.N13_Quest());
            this.Container.Add(new NPrologueMercedes.NMap03.N14_Warp());

            // Map 04
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueMercedes.NMap04.N01_Self());
            // Four map 04 steps bring section 0003 to 23.
            this.Container.Add(new NPrologueMercedes.NMap04.N02_Cinema());
            this.Container.Add(new NPrologueMercedes.NMap04.N03_SkipReward());
            this.Container.Add(new NPrologueMercedes.NMap04.N04_Clear());

            // 0004
            //------------------------------------------------------------------------------
            // Map 01
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueEvan.NMap01.N01_Self());
            // Section 0004 uses NPrologueEvan, with nine map 01 steps.
            this.Container.Add(new NPrologueEvan.NMap01.N02_Self());
            this.Container.Add(new NPrologueEvan.NMap01.N03_Quest());
            this.Container.Add(new NPrologueEvan.NMap01.N04_Self());
            this.Container.Add(new NPrologueEvan.NMap01.N05_OpenBag());
            this.Container.Add(new NPrologueEvan.NMap01.N06_EquipPotion());
            this.Container.Add(new NPrologueEvan.NMap01.N07_Self());
            this.Container.Add(new NPrologueEvan.NMap01.N08_Self());
            this.Container.Add(new NPrologueEvan.NMap01.N09_Warp());

            // Map 02
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueEvan.NMap02.N01_Self());
            this.Container.Add(new NPrologueEvan.NMap02.N02_Move());

            // Map 03
            //------------------------------------------------------------------------------
            this.Container.Add(new NPrologueEvan.NMap03.N01_Self());
            // Nine map 03 steps end section 0004 at 20, so Setup registers 110 steps in all.
            this.Container.Add(new NPrologueEvan.NMap03.N02_Quest());
            this.Container.Add(new NPrologueEvan.NMap03.N03_Self());
            this.Container.Add(new NPrologueEvan.NMap03.N04_Cinema());
            this.Container.Add(new NPrologueEvan.NMap03.N05_Self());
            this.Container.Add(new NPrologueEvan.NMap03.N06_OpenSkill());
            this.Container.Add(new NPrologueEvan.NMap03.N07_Self());
            this.Container.Add(new NPrologueEvan.NMap03.N08_SkipReward());
            this.Container.Add(new NPrologueEvan.NMap03.N09_Clear());

        }

        /// <summary>
        /// Teardown used by Setup and callable on its own; afterwards the registry, the focus and
        /// all three lists are empty.
        /// </summary>
        public void Clear()
        {
            this.Container.Clear();
            this.Focus.Clear();

            // List.Clear drops only the references; the arrow and effect GameObjects themselves
            // are not destroyed here.
            this.ArrowList.Clear();

            this.EffectList.Clear();
            // Unloading has to come before EffectList2.Clear, because after the clear the records
            // and their resource references are gone; with two records queued, two Unload calls
            // run and then the list becomes empty.
            foreach(Effect effect in this.EffectList2)
            {
                NBase.NProcess.NPerform.Resource.Unload(effect.resource);
            }
            this.EffectList2.Clear();
        }
    }
}
