/*
 * Stores a previous stamina value and an accumulator, but Update(interval) has an empty body and
 * changes neither of them.
 */
namespace NGameObject.NObject.NField
{
    public class Stamina
    {
        int prevStamina;
        float accum;

        public Stamina()
        {
        }

        public void Update(float interval)
        {
        }
    }
}
