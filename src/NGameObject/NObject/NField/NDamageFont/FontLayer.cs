/*
 * Supplies a value that drops by 0.1 on every read of Current, starting at -30.1, and wraps back
 * to -30 once it falls below -70.
 */
namespace NGameObject.NObject.NField.NDamageFont
{
    public class FontLayer
    {
        private float _current = -30.0f;

        public float Current
        {
            get
            {
                this._current -= 0.1f;

                if (this._current < -70)
                    this._current = -30.0f;

                return this._current;
            }
        }
    }
}
