namespace UIBase.NHud
{
  /// <summary>
  /// HUD over a warp's destination; the world keeps them in listWarpHUD and shows or hides their
  /// objects together.
  /// </summary>
  public class WarpGoalPlace : IHud
  {
  }
}
