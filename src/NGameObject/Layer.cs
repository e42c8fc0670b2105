/*
 * Names Unity layer numbers used by field objects and offers a helper that moves an object and all
 * its descendants onto one layer.
 */
namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            public class Layer
            {
                /// <summary>
                /// These are public static fields, not constants, so any code can reassign them.
                /// Values must stay within Unity's 0 to 31 layer range.
                /// </summary>
                public static int Default = 0;
                public static int PC_Hud = 8;
                public static int PC = 9;
                public static int Other_Hud = 10;
                public static int Effect = 11;
                public static int World_Forward = 12;
                public static int Effect_Backward = 13;
                public static int User_Hud = 14;
                public static int UI_Forward_1 = 15;
                public static int UI_Forward_2 = 16;
                public static int UI_Forward_0 = 17;
                public static int Hud = 18;
                public static int UIMain = 31;


                /// <summary>
                /// Sets layers depth-first: the given transform first, then each child's whole
                /// subtree in child order.
                /// </summary>
                public static void ChangeLayersRecursively(UnityEngine.Transform trans, int layer)
                {
                    trans.gameObject.layer = layer;

                    int index = trans.childCount;
                    for (int i = 0; i < index; ++i)
                    {
                        UnityEngine.Transform child = trans.GetChild(i);
                        ChangeLayersRecursively(child, layer);
                    }
                }
            }

        }
    }
}
