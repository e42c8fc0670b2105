/*
 * Road-map touch strategy: TouchTab takes no arguments, and TouchPoint receives the touched
 * field-map Point through the NMapPoint alias.
 */
using NMapPoint = NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NRoadMap
            {
                public interface IStrategy
                {
                    void TouchTab();
                    void TouchPoint(NMapPoint point);
                }
            }
        }
    }
}
