/*
 * Draws the map's collision cells as rectangles and its terrain slopes as lines, for the world
 * currently loaded. Setting IsOn to true calls On, which instantiates one DebugRectDrawer per cell
 * listed for the world's code and one DebugLineDrawer per slope found in any terrain entry, all
 * under a shared Root object. Draw has to be called again each time to place the rectangles,
 * because it matches each cell to the drawer at the same index. Setting IsOn to false tears them
 * down. Initialize must run before IsOn is set to true, because On parents every drawer to Root.
 */
using NGameObject.NObject;
using NPhysics.NMatrix;
using static NPhysics.NTable.Map;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ClientLogic.NDebug
{
    public class DrawCell : IDraw
    {
        private bool isOn;
        private List<Flyweight> listFlyweight;
        private List<FlyweightSlope> listFlyweightSlope;
        private List<DebugRectDrawer> listCellObject = new List<DebugRectDrawer>();
        private List<DebugLineDrawer> listSlopeObject = new List<DebugLineDrawer>();
        private DebugRectDrawer _debugRect;
        private GameObject Root;

        /// <summary>
        /// The setter does more than store the flag. True builds every drawer and false destroys
        /// them.
        /// </summary>
        public bool IsOn
        {
            get
            {
                return isOn;
            }

            set
            {
                isOn = value;

                if (isOn)
                {
                    On();
                }
                else
                {
                    Off();
                }
            }
        }

        // Initialize
        public void Initialize()
        {
            // One parent for every cell and slope drawer, so destroying it removes them all.
            Root = new GameObject();
            Root.name = "DebugCell";
        }

        // Dispose
        public void Terminate()
        {
            // Destroying Root also destroys every drawer still parented under it.
            Object.Destroy(Root);
        }
        
        /// <summary>
        /// The i-th cell is drawn with the i-th drawer, which relies on On creating them in the
        /// same order. If no cell list was found for the world, it returns before the slopes.
        /// </summary>
        public void Draw()
        {
            if (listFlyweight == null)
            {
                return;
            }

            for (int i = 0; i < listFlyweight.Count; i++)
            {
                Flyweight Flyweight = listFlyweight[i];
                DebugRectDrawer debugRect = listCellObject[i];
                if (Flyweight.vertical)
                {
                    // As written, the vertical branch passes minY as the x and x as the y, with a
                    // fixed height of 10.
                    int draw_y = Flyweight.minY; ;
                    int draw_x = Flyweight.x;
                    int height = 10;
                    debugRect.Draw(8f, height, new Vector3(draw_y, draw_x), false);
                }
                else
                {
                    int draw_x = Flyweight.x;
                    int draw_y = Flyweight.minY;
                    // A zero-height cell is drawn 10 units tall so it stays visible.
                    int height = Flyweight.maxY - Flyweight.minY;
                    if (height == 0)
                        height = 10;

                    // Shifting x by 8, with a radius of 8, makes the rectangle span x to x + 16.
                    // Example: x 100, minY 50, maxY 80 gives a rectangle from x 100 to 116 and
                    // from y 50 to 80.
                    debugRect.Draw(8f, height, new Vector3(draw_x + 8f, draw_y), false);
                }
            }

            foreach (var slope in listSlopeObject)
            {
                // Each slope line draws from the endpoints On stored in its X1..Y2 fields.
                slope.Draw();
            }
        }

        private void On()
        {
            isOn = true;
            // The current world's code selects which cell list to visualise.
            string code = NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code;
            Object tObject = Resources.Load("Debug/DebugRectDrawer", typeof(DebugRectDrawer));
            // If there is no entry for the code, TryGetValue leaves `listFlyweight` null. On
            // returns before creating any drawers, and Draw then does nothing.
            if (!NPhysics.NTable.Static.Map.DicFlyweight.TryGetValue(code, out listFlyweight))
            {
                return;
            }
            //생성
            int i = 0;
            foreach (Flyweight Flyweight in listFlyweight)
            {
                // Each cell gets its own copy of the prefab. Initialize attaches it to Root and
                // colours it black.
                DebugRectDrawer debugRect = (DebugRectDrawer)Object.Instantiate(tObject);
                debugRect.name = "Cell_" + i.ToString();
                debugRect.Initialize(Root.transform, Color.black);
                listCellObject.Add(debugRect);
                i++;
            }

            Object lineObject = Resources.Load("Debug/DebugLineDrawer", typeof(DebugLineDrawer));
            int slopeCount = 0;
            // Walks every terrain entry, not just the one for the current code, so slopes from all
            // loaded terrain are drawn.
            foreach(var pair in NPhysics.NMatrix.Static.Map.DicTerrain)
            {
                foreach(Slope slope in pair.Value.ListSlope)
                {
                    DebugLineDrawer debugLine = (DebugLineDrawer)Object.Instantiate(lineObject);
                    // The magenta set here is replaced by yellow as soon as DebugLineDrawer.Draw
                    // runs.
                    debugLine.Initialize(Root.transform, Color.magenta);
                    debugLine.name = "Slope " + slopeCount;
                    debugLine.X1 = slope.aX;
                    debugLine.Y1 = slope.aY;
                    debugLine.X2 = slope.bX;
                    debugLine.Y2 = slope.bY;
                    listSlopeObject.Add(debugLine);
                    slopeCount++;
                }
            }
        }

        /// <summary>
        /// Terminates and destroys every drawer, then nulls `listFlyweight` so Draw returns early
        /// until On runs again.
        /// </summary>
        private void Off()
        {
            isOn = false;

            foreach (DebugRectDrawer Obj in listCellObject)
            {
                Obj.Terminate();
                Object.Destroy(Obj.gameObject);
            }
            listCellObject.Clear();
            listFlyweight = null;

            foreach (DebugLineDrawer slope in listSlopeObject)
            {
                slope.Terminate();
                Object.Destroy(slope.gameObject);
            }
            listSlopeObject.Clear();
        }

        /// <summary>
        /// Always reports true, and SetActive below does nothing, so this drawer can be shown or
        /// hidden only through IsOn.
        /// </summary>
        public bool IsActive()
        {
            return true;
        }

        public void SetActive(bool isActive)
        {
        }
    }
}
