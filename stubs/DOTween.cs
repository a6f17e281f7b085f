// 替身: DOTween 动画库 (DG.Tweening); 这里没有渲染, 所以没有动画。
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public class Tweener
    {
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween scales the transform over the duration; this stub changes nothing.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener();
        }
    }
}
