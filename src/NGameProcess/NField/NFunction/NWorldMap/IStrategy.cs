/*
 * World map strategy contract that reacts to a tab touch or to a touch on a map point.
 */
using NGameObject.NObject.NField.NControl.NMapSet.NWorldMap;

namespace NGameProcess.NField.NFunction.NWorldMap
{
    public interface IStrategy
    {
        void TouchTab();

        void TouchPoint(Point point);
    }
}
