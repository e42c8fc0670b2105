/*
 * A second damage-number holder. Under the given parent it creates an empty "UsingDamageFont2"
 * object, then builds a single font pool, an animation package, a font layer and a damage pool,
 * and exposes each through a read-only property. Unlike DamageFont, it uses one pool built from
 * the parent alone instead of per-color pools.
 */
using UnityEngine;
using Swift;


namespace NGameObject.NObject.NField
{
    public class DamageFont2
    {
        GameObject _using;

        NDamageFont2.FontPool pool;
        NDamageFont2.AnimationPackage _animationPackage;
        NDamageFont2.FontLayer _fontLayer;

        NDamageFont2.Damage.Pool damagePool;

        public DamageFont2(Transform parent)
        {
            _using = new GameObject("UsingDamageFont2");
            _using.transform.parent = parent;

            pool = new NDamageFont2.FontPool(parent);

            _animationPackage = new NDamageFont2.AnimationPackage();
            _fontLayer = new NDamageFont2.FontLayer();

            damagePool = new NDamageFont2.Damage.Pool();
        }

        public GameObject Using
        {
            get { return _using; }
        }

        public NDamageFont2.FontPool Pool
        {
            get { return pool; }
        }

        public NDamageFont2.AnimationPackage AnimationPackage
        {
            get { return _animationPackage; }
        }

        public NDamageFont2.FontLayer FontLayer
        {
            get { return _fontLayer; }
        }

        public NDamageFont2.Damage.Pool DamagePool
        {
            get { return damagePool; }
        }
    }
}
