/// <summary>
/// How a sound is played: the channel pool it goes to, its priority and volume.
/// </summary>
[System.Serializable]
public class SnSettings
{
	public string	_Pool = "DEFAULT_POOL";
	public int		_Priority = 0;
	public float	_Volume = 1f;
}
