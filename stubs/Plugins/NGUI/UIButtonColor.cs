// Stands in for NGUI: UIButtonColor, the states of a button.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
}
