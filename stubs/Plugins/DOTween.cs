// Replacement for DG.Tweening's DOFade (DOTween not in the repo): fades a sprite's alpha linearly on the engine's loop.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// This fade is linear and returns nothing, whereas DOTween returns the tween and eases
        /// with OutQuad by default.
        /// </summary>
        public static void DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float startValue = target.color.a, elapsed = 0f;
            if (duration <= 0f)
            {
                SetAlpha(target, endValue);
                return;
            }
            EngineLoop.AddTicker(() =>
            {
                if (!target) return false;
                elapsed = System.Math.Min(elapsed + Time.deltaTime, duration);
                SetAlpha(target, startValue + (endValue - startValue) * elapsed / duration);
                return elapsed < duration;
            });
        }

        static void SetAlpha(SpriteRenderer target, float alpha)
        {
            Color color = target.color;
            color.a = alpha;
            target.color = color;
        }
    }
}
