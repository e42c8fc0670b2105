/*
 * Gives out z layers that step down by 0.1 from -30 on each read, so the first read returns -30.1.
 * Once the value drops below -70 it wraps to -30.
 */
namespace NGameObject.NObject.NField.NDamageFont2
{
    public class FontLayer
    {
        float _current = -30;
        public float Current
        {
            get
            {
                _current -= 0.1f;
                if (_current < -70)
                    _current = -30;

                return _current;
            }
        }
    }
}
