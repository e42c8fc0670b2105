using UnityEngine;

namespace UIBase
{
  /// <summary>
  /// Box that the touch updater hit-tests each frame; among the boxes hit, only those of the
  /// highest Order take part, and of those the nearest.
  /// </summary>
  public class TouchBox : NComponent.IComponent
  {
    public enum TouchOrder { LOWEST = 0 }

    public TouchOrder Order = TouchOrder.LOWEST;

    /// <summary>
    /// Distance of this frame's hit, written by the touch updater before it compares boxes.
    /// </summary>
    public float Distance { get; set; }
  }
}
