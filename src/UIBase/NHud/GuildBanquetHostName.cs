/*
 * IHud that only adds a name text and a frame sprite for its prefab to fill.
 */
namespace UIBase.NHud
{
  public class GuildBanquetHostName : IHud
  {
    public UIBase.NComponent.CUIText Name;
    public UIBase.NComponent.CUISprite Frame;
  }
}
