/*
 * Loads damage font animation data once, at construction, and exposes it read-only: an animation
 * list, then damage settings for player characters and for monsters. Both sets of settings read
 * their XML against that list's animations.
 */
namespace NGameObject.NObject.NField.NDamageFont
{
    using NDamage.NXml;

    public class AnimationPackage
    {
        private AnimationList _animationList;
        public AnimationList AnimationList
        {
            get { return this._animationList; }
        }

        private DamagedActor _pcDamagedInfo;
        public DamagedActor PcDamageInfo
        {
            get { return this._pcDamagedInfo; }
        }

        private DamagedActor _monsterDamagedInfo;
        public DamagedActor MonsterDamageInfo
        {
            get { return this._monsterDamagedInfo; }
        }

        /// <summary>
        /// The animation list must be read first, because both actor loads take its DicAnimation
        /// dictionary.
        /// </summary>
        public AnimationPackage()
        {
            this._animationList = new AnimationList();
            this._animationList.ReadXml();

            this._pcDamagedInfo = new DamagedActor();
            this._pcDamagedInfo.ReadXml("Xml/DamageFont/PC", this._animationList.DicAnimation);

            this._monsterDamagedInfo = new DamagedActor();
            this._monsterDamagedInfo.ReadXml("Xml/DamageFont/Monster", this._animationList.DicAnimation);
        }
    }
}
