/*
 * Describes a navigation request for the navigation popup and exposes the loaded popup control
 * through a typed cast of GetControl.
 */
using Task = Logic.NTable.NFlyweight.NQuest.Task;
using Dummy = Logic.NTable.NFlyweight.NDummy.Dummy;
using Warp = Logic.NTable.NFlyweight.NWorld.Warp;
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class NavigationPopup : AObjectControl
        {

            /// <summary>
            /// Context bundles the destination: the target world, a target dummy, the list of warps
            /// to pass through and an optional quest task.
            /// </summary>
            public class Context
            {
                public global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = null;
                public Dummy.BinaryFlyweight targetDummy;
                /// <summary>
                /// path and task start as null, so readers must check them before use.
                /// </summary>
                public List<Warp.Flyweight> path = null;
                public Task.BinaryFlyweight task = null;
            }

            public NGameObject.NControl.NavigationPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.NavigationPopup;
                }
            }


            public Context context { get; set; }
        }
    }
}
