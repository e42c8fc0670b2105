/*
 * Reads the animation list from XML, then the PC and monster damage settings from their own XML
 * paths, each given the list's DicAnimation. The list must be read first, because both
 * DamagedActor reads receive its dictionary.
 */
using NDamage.NXml;

namespace NGameObject.NObject.NField.NDamageFont2 {
    public class AnimationPackage {
        AnimationList _animationList;
        DamagedActor _pcDamagedInfo;
        DamagedActor _monsterDamagedInfo;

        public AnimationPackage() {
            _animationList = new AnimationList();
            _animationList.ReadXml();
            _pcDamagedInfo = new DamagedActor();
            _pcDamagedInfo.ReadXml("Xml/DamageFont/PC", _animationList.DicAnimation);
            _monsterDamagedInfo = new DamagedActor();
            _monsterDamagedInfo.ReadXml("Xml/DamageFont/Monster", _animationList.DicAnimation);
        }

        public AnimationList AnimationList {
            get { return _animationList; }
        }

        public DamagedActor PcDamageInfo {
            get { return _pcDamagedInfo; }
        }

        public DamagedActor MonsterDamageInfo {
            get { return _monsterDamagedInfo; }
        }
    }
}
