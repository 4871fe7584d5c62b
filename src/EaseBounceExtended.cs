/*
 * Computes an extended bounce easing curve from a list of bounces, each with a relative width and
 * a height, and exposes it as DOTween ease callbacks. BounceOutExtended first normalizes the
 * widths so they sum to 1 and caches them in m_widths. The first segment is a rising parabola, and
 * each later segment is a dip that starts and ends at 1. BounceInExtended mirrors the out curve,
 * and the implicit conversion hands DOTween the out variant wherever an EaseFunction is expected.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core.Easing;

public class EaseBounceExtended {
    // // >> ============================== INSPECTOR PROPERTIES/FIELDS

    public Bounce[] Bounces = new Bounce[] {
        new Bounce(1f, 1f),
        new Bounce(1f, 0.25f),
        new Bounce(0.5f, 0.0625f),
        new Bounce(0.25f, 0.015625f),
    };
    /// <summary>
    /// When true, the widths are renormalized on every evaluation, so edits to Bounces take effect
    /// at once.
    /// </summary>
    public bool RecalculateAlways; // Used if you want to set Bounces from editor

    // // >> ============================== PRIVATE FIELDS

	float[] m_widths;

    // // >> ============================== PUBLIC METHODS

	// Returns the eased value of the extended bounce
	public float BounceOutExtended( float time ) {
        SetNormalizedWidths();
        if ( time < 0 ) return 0;
		// In the first segment the value is (t/w0)², which reaches 1 at the boundary; for example,
		// t = 0.18 with w0 ≈ 0.364 gives about 0.245.
		if ( time < m_widths[0]) {
			// Below first boundary
			time /= m_widths[0];
			return time*time;
		}
		for ( int i = 1; i < m_widths.Length; ++i ) {
			// over first boundary
			time -= m_widths[i-1];
			if ( time < m_widths[i]) {
				float halfW = m_widths[i] / 2;
				time -= halfW;
				halfW *= halfW;
				float height = Bounces[i].Height;
				// This parabola is centred in the segment and gives 1 at both ends and 1 - height
				// at the middle, so with the defaults segment 1 bottoms out at 0.75.
				return time*time*(height/halfW) + (1-height);
			}
		}
		// Times past the last segment (t ≥ 1) yield 1.
		return 1;
	}
	public float BounceInExtended( float time ) {
		return 1 - BounceOutExtended(1-time);
	}

    // // >> ============================== PRIVATE METHODS

	void SetNormalizedWidths() {
		bool recalc = RecalculateAlways;
		// The cache is rebuilt when it is missing or when the number of bounces has changed.
		if ( m_widths==null || m_widths.Length!=Bounces.Length ) {
			m_widths = new float[Bounces.Length];
			recalc = true;
		}
		if ( recalc ) {
			float tot = 0;
			for ( int i = 0; i < Bounces.Length; ++i ) {
				tot += Bounces[i].Width;
			}
			for ( int i = 0; i < Bounces.Length; ++i ) {
				m_widths[i] = Bounces[i].Width/tot;
			}
		}
	}

    // // >> ============================== PUBLIC METHODS

    public void RecalculateOnce() {
        m_widths = null;
    }

    public struct Bounce {
        public float Width;
        public float Height;
        public Bounce( float w, float h ) { Width = w; Height = h; }
    }
	
	public float DOEaseOutBounce(float time, float duration, float unusedOvershootOrAmplitude, float unusedPeriod) {
		// Dividing by duration turns elapsed time into the 0..1 range; the last two parameters are
		// there only to match the EaseFunction signature.
		return BounceOutExtended(time/duration);
	}
	
	public float DOEaseInBounce(float time, float duration, float unusedOvershootOrAmplitude, float unusedPeriod) {
		return BounceInExtended(time/duration);
	}

    public static implicit operator EaseFunction(EaseBounceExtended p_this)
    {
        return p_this.DOEaseOutBounce;
    }
}
