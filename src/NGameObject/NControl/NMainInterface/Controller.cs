/*
 * Moves a virtual stick between a center point and eight compass points on a circle of Radius.
 * Initialize computes the nine target positions. It keeps the stick's starting local position as
 * Center and its z value at every point. SetPosition then tweens from the current direction's
 * point to the new one and remembers the new direction.
 */
namespace NGameObject.NControl.NMainInterface
{
    public class Controller : UnityEngine.MonoBehaviour
    {
        public enum EDirection
        {
            Center,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left,
            TopLeft,
        };

        public UnityEngine.GameObject Stick;
        public TweenPosition Animation;
        public int Radius;

        private EDirection currentDirection;
        private System.Collections.Generic.Dictionary<EDirection, UnityEngine.Vector3> positionTree;

        public void Initialize()
        {
            this.positionTree = new System.Collections.Generic.Dictionary<EDirection, UnityEngine.Vector3>();

            // Diagonal offset that puts the diagonal points on the same circle: x = y =
            // sqrt(R²/2). Radius*Radius/2 uses integer division, so Radius 100 gives sqrt(5000) ≈
            // 70.71 while Radius 3 gives sqrt(4) = 2.
            var square = UnityEngine.Mathf.Sqrt(this.Radius * this.Radius / 2);

            this.positionTree.Add(EDirection.Center     , this.Stick.transform.localPosition);
            this.positionTree.Add(EDirection.Top        , new UnityEngine.Vector3(                0,  this.Radius   , this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.TopRight   , new UnityEngine.Vector3(           square,       square, this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.Right      , new UnityEngine.Vector3( this.Radius   ,                0, this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.BottomRight, new UnityEngine.Vector3(           square, -      square, this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.Bottom     , new UnityEngine.Vector3(                0, -this.Radius   , this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.BottomLeft , new UnityEngine.Vector3( 0 - square, -      square, this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.Left       , new UnityEngine.Vector3(-this.Radius   ,                0, this.Stick.transform.localPosition.z));
            this.positionTree.Add(EDirection.TopLeft    , new UnityEngine.Vector3( 0 - square,        square, this.Stick.transform.localPosition.z));
        }

        /// <summary>
        /// Needs Initialize first, since positionTree is built there. currentDirection starts as
        /// Center, the enum default, so the first tween starts from Center. Asking again for the
        /// current direction returns early, so a held direction does not restart the tween.
        /// </summary>
        public void SetPosition(EDirection direction)
        {
            if (this.currentDirection == direction)
            {
                return;
            }

            this.Animation.ResetToBeginning();
            this.Animation.from = this.positionTree[this.currentDirection];
            this.Animation.to = this.positionTree[direction];
            this.Animation.PlayForward();

            this.currentDirection = direction;
        }
    }
}
