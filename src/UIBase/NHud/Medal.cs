/*
 * IHud that only adds a frame sprite and a name text for its prefab to fill.
 */
namespace UIBase.NHud
{
  public class Medal : IHud
  {
    public UIBase.NComponent.CUISprite Frame;
    public UIBase.NComponent.CUIText Name;
  }
}
