namespace NGameObject.NObject.NField.NEffect
{
    public class WeatherEffect : NBase.ALogicObject
    {
    }
}
