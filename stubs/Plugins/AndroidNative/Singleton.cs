// Stands in for the Android native plug-in's (SA) singleton base: the component type a manager derives from.
using UnityEngine;

namespace SA.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
    }
}
