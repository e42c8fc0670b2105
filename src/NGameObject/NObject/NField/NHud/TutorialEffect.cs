/*
 * Instantiates a tutorial effect prefab under a parent, at the parent's world position and on the
 * given layer. The prefab is loaded once into a static cache shared by all instances. The effect
 * starts hidden; SetActive toggles it and does nothing if Initialize has not run.
 */
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class TutorialEffect
    {
        GameObject gameObject;

        static Object s_TutorialEffect = null;

        public void Initialize(GameObject parent, int layer)
        {
            if (null == s_TutorialEffect)
            {
                s_TutorialEffect = Resources.Load("UI_Hud/TutorialEffect/TutorialEffect", typeof(GameObject)) as GameObject;
            }
            GameObject o = Object.Instantiate(s_TutorialEffect) as GameObject;

            gameObject = o;
            gameObject.transform.parent = parent.transform;
            Layer.ChangeLayersRecursively(gameObject.transform, layer);

            Vector3 pos = parent.transform.position;
            gameObject.transform.position = pos;
            gameObject.SetActive(false);
        }

        public void SetActive(bool active)
        {
            if (null == gameObject)
                return;

            gameObject.SetActive(active);
        }
    }
}
