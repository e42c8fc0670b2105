/*
 * Creates and holds the pools and helpers used to show damage numbers under a given parent
 * transform. The constructor creates an empty "UsingDamageFont" object under the parent. It also
 * builds a critical-effect pool and two packages of pools keyed by font color. Each pool is built
 * from a resource name under "Fx/Static/UI_number/" with a size argument of 30. After that, the
 * class only exposes these objects through read-only properties and never replaces them.
 */
using UnityEngine;
using Swift;

namespace NGameObject.NObject.NField
{
    public class DamageFont
    {
        GameObject _using;

        NDamageFont.FontPool _criticalEffectPool;
        NDamageFont.FontPoolPackage _upperCasePackage;
        NDamageFont.FontPoolPackage _lowerCasePackage;

        NDamageFont.AnimationPackage _animationPackage;

        NDamageFont.FontLayer _fontLayer;

        public DamageFont(Transform parent)
        {
            _using = new GameObject("UsingDamageFont");
            _using.transform.parent = parent;

            // Every pool's resource name is built by appending to this prefix.
            string path = "Fx/Static/UI_number/";

            _criticalEffectPool = new NDamageFont.FontPool(parent, path + "NoCri1_Effect", 30);

            _upperCasePackage = new NDamageFont.FontPoolPackage();
            // The upper-case package gets one pool for each of four colors (red, blue, orange,
            // violet), each with its own resource name.
            _upperCasePackage.Add(NDamageFont.EFontColor.Red, new
                NDamageFont.FontPool(parent, path + "NoCri1", 30));
            _upperCasePackage.Add(NDamageFont.EFontColor.Blue, new
                NDamageFont.FontPool(parent, path + "NoBlue1", 30));
            _upperCasePackage.Add(NDamageFont.EFontColor.Orange, new
                NDamageFont.FontPool(parent, path + "NoRed1", 30));
            _upperCasePackage.Add(NDamageFont.EFontColor.Violet, new
                NDamageFont.FontPool(parent, path + "NoViolet1", 30));

            // The lower-case package covers the same four colors as the upper-case one, using a
            // separate set of resource names.
            _lowerCasePackage = new NDamageFont.FontPoolPackage();
            _lowerCasePackage.Add(NDamageFont.EFontColor.Red, new
                NDamageFont.FontPool(parent, path + "NoCri0", 30));
            _lowerCasePackage.Add(NDamageFont.EFontColor.Blue, new
                NDamageFont.FontPool(parent, path + "NoBlue0_heal", 30));
            _lowerCasePackage.Add(NDamageFont.EFontColor.Orange, new
                NDamageFont.FontPool(parent, path + "NoRed0_attack", 30));
            _lowerCasePackage.Add(NDamageFont.EFontColor.Violet, new
                NDamageFont.FontPool(parent, path + "NoViolet0_hit", 30));

            // The animation package and font layer are created with no arguments and are not tied
            // to the parent.
            _animationPackage = new NDamageFont.AnimationPackage();

            _fontLayer = new NDamageFont.FontLayer();
        }

        public GameObject Using
        {
            get { return _using; }
        }

        public NDamageFont.FontPool CriticalEffectPool
        {
            get { return _criticalEffectPool; }
        }

        public NDamageFont.FontPoolPackage UpperCasePackage
        {
            get { return _upperCasePackage; }
        }

        public NDamageFont.FontPoolPackage LowerCasePackage
        {
            get { return _lowerCasePackage; }
        }

        public NDamageFont.AnimationPackage AnimationPackage
        {
            get { return _animationPackage; }
        }

        public NDamageFont.FontLayer FontLayer
        {
            get { return _fontLayer; }
        }
    }
}
