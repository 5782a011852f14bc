// Stand-in for NGUI, which cannot be had here: the label, sprite, slider and alpha tween that
// GameManager uses, with only the members it calls. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	float fill = 1f;

	/// <summary>Kept within 0..1, as NGUI does.</summary>
	public float fillAmount {
		get { return fill; }
		set { fill = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UISlider : MonoBehaviour {
	float current = 1f;

	/// <summary>Kept within 0..1, as NGUI does.</summary>
	public float value {
		get { return current; }
		set { current = Mathf.Clamp(value, 0f, 1f); }
	}
}

/// <summary>
/// Moves its alpha value to 1 (forward) or back to 0 (reverse) over its duration in unscaled time,
/// so it runs on while timeScale is 0.
/// </summary>
public class TweenAlpha : MonoBehaviour {
	public float duration = 0.5f;
	public float value;
	float direction;

	public void PlayForward () {
		direction = 1f;
	}

	public void PlayReverse () {
		direction = -1f;
	}

	void Update () {
		value = Mathf.Clamp(value + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
	}
}
