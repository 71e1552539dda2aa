using UnityEngine;

/// <summary>
/// Base of a game's manager: the HUD object it talks to, lives, health, pause, the game's IDs for
/// high scores and achievements, and the hooks of the game's flow that a game overrides.
/// </summary>
public class GmGameManager : MonoBehaviour
{
	public GameObject	_HUDObject;
	public int			_Lives;
	public int			_InitHealthNum;
	public string		_GameModuleName;
	public int			_GameModuleID;
	public int			_AchievementID;
	public bool			_Paused = false;

	public virtual void ResetGame()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnLevelReady()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnStartGame()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnHealthUpdate(int inHealth)
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnTimeUp()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnExit()
	{
		throw new System.NotImplementedException();
	}

	public virtual void PauseGame(bool t)
	{
		_Paused = t;
	}
}
