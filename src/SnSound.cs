using UnityEngine;

/// <summary>
/// A sound clip with its play settings, as interfaces and items keep their click sound.
/// </summary>
[System.Serializable]
public class SnSound
{
	public AudioClip	_AudioClip;
	public SnSettings	_Settings = new SnSettings();
}
