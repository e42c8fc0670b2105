/*
 * A MonoBehaviour that records itself as the static instance on Awake, so the copy awakened last
 * wins. It lets callers toggle its own GameObject and a child UIPanel, set that panel's depth, and
 * move itself along local z.
 */
using UnityEngine;
using NBase.NObject;

namespace UIBase 
{
  public class InputBlocker : MonoBehaviour 
  {
    public static InputBlocker Instance { get { return _instance; } }
    static InputBlocker _instance;
    public UIPanel Panel;

    private void Awake()
    {
      _instance = this;
    }

    public void SetDepth(float z)
    {
      Vector3 pos = transform.localPosition;
      pos.z = z;
      transform.localPosition = pos;
    }

    public void DisableBackground()
    {
      Panel.gameObject.SetActive(false);
    }

    public void SetPanelDepth(int depth)
    {
      Panel.depth = depth;
    }

    public void SetActive(bool isEnable, int depth = 0)
    {
      Panel.gameObject.SetActive(isEnable);
    }

    public void Enable()
    {
      if (gameObject.activeInHierarchy) return;
      gameObject.SetActive(true);
    }

    public void Disable()
    {
      if (!gameObject.activeInHierarchy) return;
      // Disable hides the panel too, so a later Enable brings the object back with the panel still
      // hidden until SetActive(true).
      Panel.gameObject.SetActive(false);
      gameObject.SetActive(false);
    }
  }

}
