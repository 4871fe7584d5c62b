// Stand-in for DOTween (DG.Tweening): the shortcuts the game calls on Transform, Camera, UI graphics,
// CanvasGroup and Material.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// A fixed seed gives every run the same shake directions, unlike DOTween, whose shakes
        /// vary from run to run.
        /// </summary>
        private static readonly System.Random s_ShakeRandom = new System.Random(0);

        private static Tweener vector(object i_Target, Func<Vector3> i_Getter, Action<Vector3> i_Setter, Vector3 i_End, float i_Duration)
        {
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                Vector3 start = i_Getter();
                Vector3 end = tweener.m_IsRelative ? start + i_End : i_End;
                return t => i_Setter(Vector3.LerpUnclamped(start, end, t));
            });
        }

        private static Tweener single(object i_Target, Func<float> i_Getter, Action<float> i_Setter, float i_End, float i_Duration)
        {
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                float start = i_Getter();
                float end = tweener.m_IsRelative ? start + i_End : i_End;
                return t => i_Setter(start + (end - start) * t);
            });
        }

        private static Vector3 with(Vector3 i_Vector, int i_Axis, float i_Value)
        {
            if (i_Axis == 0)
            {
                i_Vector.x = i_Value;
            }
            else
            {
                i_Vector.y = i_Value;
            }

            return i_Vector;
        }

        public static Tweener DOScale(this Transform i_Target, Vector3 i_EndValue, float i_Duration)
        {
            return vector(i_Target, () => i_Target.localScale, v => i_Target.localScale = v, i_EndValue, i_Duration);
        }

        public static Tweener DOScale(this Transform i_Target, float i_EndValue, float i_Duration)
        {
            return i_Target.DOScale(new Vector3(i_EndValue, i_EndValue, i_EndValue), i_Duration);
        }

        /// <summary>
        /// i_Snapping is ignored here and in every overload below that takes it; in DOTween true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform i_Target, Vector3 i_EndValue, float i_Duration, bool i_Snapping = false)
        {
            return vector(i_Target, () => i_Target.localPosition, v => i_Target.localPosition = v, i_EndValue, i_Duration);
        }

        public static Tweener DOMoveX(this Transform i_Target, float i_EndValue, float i_Duration, bool i_Snapping = false)
        {
            return single(i_Target, () => i_Target.position.x, x => i_Target.position = with(i_Target.position, 0, x), i_EndValue, i_Duration);
        }

        public static Tweener DOMoveY(this Transform i_Target, float i_EndValue, float i_Duration, bool i_Snapping = false)
        {
            return single(i_Target, () => i_Target.position.y, y => i_Target.position = with(i_Target.position, 1, y), i_EndValue, i_Duration);
        }

        public static Tweener DOLocalMoveX(this Transform i_Target, float i_EndValue, float i_Duration, bool i_Snapping = false)
        {
            return single(i_Target, () => i_Target.localPosition.x, x => i_Target.localPosition = with(i_Target.localPosition, 0, x), i_EndValue, i_Duration);
        }

        public static Tweener DOLocalMoveY(this Transform i_Target, float i_EndValue, float i_Duration, bool i_Snapping = false)
        {
            return single(i_Target, () => i_Target.localPosition.y, y => i_Target.localPosition = with(i_Target.localPosition, 1, y), i_EndValue, i_Duration);
        }

        /// <summary>Moves to the end value along i_NumJumps arcs that rise i_JumpPower above the straight line.</summary>
        private static Tweener jump(Transform i_Target, bool i_Local, Vector3 i_EndValue, float i_JumpPower, int i_NumJumps, float i_Duration)
        {
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                Vector3 start = i_Local ? i_Target.localPosition : i_Target.position;
                return t =>
                {
                    float arc = t * Math.Max(i_NumJumps, 1) % 1.0f;
                    Vector3 position = Vector3.LerpUnclamped(start, i_EndValue, t) + Vector3.up * (i_JumpPower * 4 * arc * (1 - arc));
                    if (i_Local)
                    {
                        i_Target.localPosition = position;
                    }
                    else
                    {
                        i_Target.position = position;
                    }
                };
            });
        }

        public static Tweener DOLocalJump(this Transform i_Target, Vector3 i_EndValue, float i_JumpPower, int i_NumJumps, float i_Duration, bool i_Snapping = false)
        {
            return jump(i_Target, true, i_EndValue, i_JumpPower, i_NumJumps, i_Duration);
        }

        public static Tweener DOJump(this Transform i_Target, Vector3 i_EndValue, float i_JumpPower, int i_NumJumps, float i_Duration, bool i_Snapping = false)
        {
            return jump(i_Target, false, i_EndValue, i_JumpPower, i_NumJumps, i_Duration);
        }

        /// <summary>Turns by the given angles about the local axes, from where it starts (RotateMode.LocalAxisAdd).</summary>
        public static Tweener DOLocalRotate(this Transform i_Target, Vector3 i_EndValue, float i_Duration, RotateMode i_Mode)
        {
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                Quaternion start = i_Target.localRotation;
                return t => i_Target.localRotation = start * Quaternion.Euler(i_EndValue * t);
            });
        }

        /// <summary>Shakes the camera around where it starts, fading out, and ends where it began.</summary>
        public static Tweener DOShakePosition(this Camera i_Target, float i_Duration, float i_Strength = 3, int i_Vibrato = 10, float i_Randomness = 90)
        {
            // i_Vibrato and i_Randomness are ignored here, and a new direction is drawn each frame
            // in the x-y plane; in DOTween they set how much it vibrates and how random the
            // directions are.
            Transform transform = i_Target.transform;
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                Vector3 start = transform.localPosition;
                return t =>
                {
                    Vector3 direction = new Vector3((float)s_ShakeRandom.NextDouble() - 0.5f, (float)s_ShakeRandom.NextDouble() - 0.5f, 0).normalized;
                    transform.localPosition = t >= 1 ? start : start + direction * (i_Strength * (1 - t));
                };
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this Graphic i_Target, float i_EndValue, float i_Duration)
        {
            return single(i_Target, () => i_Target.color.a, a => i_Target.color = new Color(i_Target.color.r, i_Target.color.g, i_Target.color.b, a), i_EndValue, i_Duration);
        }

        public static Tweener DOFade(this CanvasGroup i_Target, float i_EndValue, float i_Duration)
        {
            return single(i_Target, () => i_Target.alpha, a => i_Target.alpha = a, i_EndValue, i_Duration);
        }

        public static Tweener DOColor(this Material i_Target, Color i_EndValue, string i_Property, float i_Duration)
        {
            return new Tweener(i_Target, i_Duration, tweener =>
            {
                Color start = i_Target.GetColor(i_Property);
                return t => i_Target.SetColor(i_Property, Color.Lerp(start, i_EndValue, t));
            });
        }

        public static int DOKill(this Component i_Target, bool i_Complete = false)
        {
            return DOTween.Kill(i_Target, i_Complete);
        }
    }
}
