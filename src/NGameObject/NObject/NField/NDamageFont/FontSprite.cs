
/*
 * Pairs one placed sprite with the animation it plays, its critical-mark flag and the pool it goes
 * back to. Layout uses the flag to pick a narrower step for critical marks, and destruction
 * enqueues the sprite into ReturnPool.
 */
namespace NGameObject.NObject.NField.NDamageFont
{
    public class FontSprite
    {
        private readonly bool _isCriticalMark;
        private readonly EzPackedSprite _packedSprite;
        private readonly string _animName;
        private FontPool _returnPool;

        public FontSprite(EzPackedSprite packedSprite, string animName, FontPool returnPool, bool isCriticalMark)
        {
            _packedSprite = packedSprite;
            _animName = animName;
            _returnPool = returnPool;
            _isCriticalMark = isCriticalMark;
        }

        public bool IsCriticalMark {get { return _isCriticalMark; }}

        public FontPool ReturnPool
        {
            get { return _returnPool; }
            set { _returnPool = value; }
        }

        public EzPackedSprite PackedSprite { get { return _packedSprite; } }
        public string AnimName { get { return _animName; } }
    }
}
