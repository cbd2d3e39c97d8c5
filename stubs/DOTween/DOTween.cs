// Replacement for DOTween's DG.Tweening: only what the scripts call, Transform.DOMove and
// OnComplete. The tween moves the transform to the target over the duration, frame by frame on
// the engine's clock (out-quad easing, DOTween's default), then runs its OnComplete callback.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween : IAnimated
    {
        internal TweenCallback m_OnComplete;
        readonly Transform m_Target;
        readonly Vector3 m_From, m_To;
        readonly float m_Duration;
        readonly bool m_Snapping;
        float m_Elapsed;

        internal Tween(Transform target, Vector3 to, float duration, bool snapping)
        {
            m_Target = target;
            // The start point is read here, at creation. DOTween reads a tween's start value when
            // it first starts playing, so a move made before the first update changes it there but
            // not in this stub.
            m_From = target.position;
            m_To = to;
            m_Duration = duration;
            m_Snapping = snapping;
            EngineHost.Animate(this);
        }

        bool IAnimated.Advance(float dt)
        {
            if (!m_Target) return false;
            m_Elapsed += dt;
            float t = m_Duration <= 0 ? 1 : Mathf.Clamp01(m_Elapsed / m_Duration);
            Vector3 p = Vector3.Lerp(m_From, m_To, t * (2 - t));
            if (m_Snapping) p = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
            m_Target.position = p;
            if (t < 1) return true;
            if (m_OnComplete != null) EngineHost.Guard(() => m_OnComplete());
            return false;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, Vector3 to, float duration, bool snapping) : base(target, to, duration, snapping) { }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, endValue, duration, snapping);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }
    }
}
