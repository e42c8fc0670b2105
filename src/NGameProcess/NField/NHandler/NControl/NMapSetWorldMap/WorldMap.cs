/*
 * Handler for the world-map button inside the world map. Every input event, release included, does
 * nothing.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    public class WorldMap : IHandler
    {
        public WorldMap() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
        }
    }
}
