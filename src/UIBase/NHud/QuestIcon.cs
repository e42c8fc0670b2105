/*
 * IHud that adds a button plus packed icon and frame sprites for its prefab to fill.
 */
#region -Includes
using UI.NHud;
using NGameObject.NObject.NField.NAgent;

using NGameObject.NObject;


using UnityEngine;
#endregion

namespace UIBase.NHud
{
  public class QuestIcon : IHud
  {
    public UIBase.NComponent.CUIButton Button;
    public UIBase.NComponent.CUIPackedSprite IconSprite;
    public UIBase.NComponent.CUIPackedSprite FrameSprite;
  }
}
