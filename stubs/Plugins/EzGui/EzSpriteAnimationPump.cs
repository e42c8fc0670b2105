// Stands in for EZ GUI: SpriteAnimationPump, which steps every animating sprite once per pump interval.
using System.Collections.Generic;
using UnityEngine;

public class EzSpriteAnimationPump : MonoBehaviour
{
    public static float animationPumpInterval = 0.03333f;

    static readonly List<EzAutoSpriteBase> sprites = new List<EzAutoSpriteBase>();
    static EzSpriteAnimationPump instance;
    float elapsed;

    internal static void Add(EzAutoSpriteBase sprite)
    {
        if (instance == null)
        {
            instance = new GameObject("SpriteAnimationPump").AddComponent<EzSpriteAnimationPump>();
        }
        if (!sprites.Contains(sprite)) sprites.Add(sprite);
    }

    internal static void Remove(EzAutoSpriteBase sprite)
    {
        sprites.Remove(sprite);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < animationPumpInterval) return;
        float step = elapsed;
        elapsed = 0f;
        foreach (EzAutoSpriteBase sprite in sprites.ToArray())
        {
            if (sprite == null || !sprite.StepAnim(step)) sprites.Remove(sprite);
        }
    }
}
