// Stand-in for Daikon Forge GUI: the df* controls that src/ uses. Mouse events reach the scripts
// through the handlers that the host binds; this file only keeps the controls' state.
using System;
using UnityEngine;

public class dfControl : MonoBehaviour
{
	// A hidden control's object is inactive, so its scripts get no calls until it is shown.
	public bool IsVisible
	{
		get => gameObject.activeSelf;
		set => gameObject.SetActive(value);
	}

	public bool IsEnabled = true;
	public float Opacity = 1;
}

public class dfButton : dfControl { }

public class dfPanel : dfControl { }

public class dfTextureSprite : dfControl
{
	float fill = 1;

	public float FillAmount
	{
		get => fill;
		set => fill = Math.Clamp(value, 0, 1);
	}
}

public class dfTouchJoystick : dfControl
{
	public static bool clicked;
}

public class dfMouseEventArgs { }

// Plays for half a second of game time.
public class dfTweenFloat : MonoBehaviour
{
	const float Length = 0.5f;
	public bool IsPlaying;
	float played;

	public void Play()
	{
		IsPlaying = true;
		played = 0;
	}

	void Update()
	{
		if (IsPlaying && (played += Time.deltaTime) >= Length) IsPlaying = false;
	}
}
