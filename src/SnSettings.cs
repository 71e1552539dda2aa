/// <summary>
/// How a sound is played: the channel pool it goes to and its priority.
/// </summary>
[System.Serializable]
public class SnSettings
{
	public string	_Pool = "DEFAULT_POOL";
	public int		_Priority = 0;
}
