/*
 * Field-effect handler exposing Start and Update, both of which take no arguments and return
 * nothing.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NBattler;
using Logic.NFeature.NProperty;
using Logic;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NEffect
            {
                public interface IHandler
                {
                    void Start();
                    void Update();
                }
            }
        }
    }
}
