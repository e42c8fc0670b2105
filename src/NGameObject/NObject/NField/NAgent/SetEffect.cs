/*
 * Pairs an item set-effect table entry with an animation name.
 */
namespace NGameObject.NObject.NField.NAgent
{
    public class SetEffect
    {
		public ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight Effect { get; set; }
		public string AnimationName { get; set; }
    }
}
