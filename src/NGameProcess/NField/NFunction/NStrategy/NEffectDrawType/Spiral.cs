/*
 * Draws a visual element DrawCount times around the context position. The first copy uses a zero
 * offset and the context tick. Each later copy gets a random offset inside the draw rect and
 * starts later by the sum of that offset's components. AddVisual and AddVisualUI repeat the same
 * steps and differ only in the context method they call.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{    
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class Spiral : IStrategy
    {
        #region Constructor
        public Spiral()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "Spiral";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.IStrategy Member
        public void AddVisual(Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            ulong tick = context.Tick;
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;

            // A DrawCount of zero draws nothing.
            for (int index = 0; index < flyweight.DrawCount; index++)
            {
                #region 연출 타점 결정
                // Index 0 keeps the zero offset and the unmodified tick, so one copy always sits
                // exactly at the position.
                if (index != 0)
                {
                    // The lower bound of the random range rises by 10 per index before centring.
                    // With Width 100 and index 3, Range(30, 100) gives 30..99, and subtracting 50
                    // gives -20..49.
                    int randWidth = UnityEngine.Random.Range(index * 10, flyweight.DrawRect.Width) - flyweight.DrawRect.Width / 2;
                    int randHeight = UnityEngine.Random.Range(index * 10, flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) - flyweight.DrawRect.DownHeight;
                    
                    offset = new UnityEngine.Vector3(randWidth, randHeight);
                    // The start delay equals randWidth plus randHeight, so copies further right
                    // and higher begin later.
                    tick = context.Tick + (ulong)randWidth + (ulong)randHeight;
                }

                context.AddVisual(flyweight, tick, offset);    
                #endregion
            }
        }

        public void AddVisualUI(UnityEngine.GameObject rootObject, Table.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NGameObject.NObject.NField.NEffect.NCommon.Context context)
        {
            ulong tick = context.Tick;
            UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;

            for (int index = 0; index < flyweight.DrawCount; index++)
            {
                #region 연출 타점 결정
                if (index != 0)
                {
                    // Same offset rules as AddVisual.
                    int randWidth = UnityEngine.Random.Range(index * 10, flyweight.DrawRect.Width) - flyweight.DrawRect.Width / 2;
                    int randHeight = UnityEngine.Random.Range(index * 10, flyweight.DrawRect.UpHeight + flyweight.DrawRect.DownHeight) - flyweight.DrawRect.DownHeight;

                    offset = new UnityEngine.Vector3(randWidth, randHeight);
                    tick = context.Tick + (ulong)randWidth + (ulong)randHeight;
                }

                context.AddVisualUI(rootObject, flyweight, tick, offset);
                #endregion
            }
        }
        #endregion
    }
}
