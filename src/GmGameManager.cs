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

	// The lives a game starts with: _Lives as set before the first reset.
	private int			mStartLives = -1;

	/// <summary>
	/// Gives back the starting lives and full health, shows them on the HUD and ends any pause.
	/// </summary>
	public virtual void ResetGame()
	{
		if (mStartLives < 0)
		{
			mStartLives = _Lives;
		}
		_Lives = mStartLives;
		_Paused = false;

		_HUDObject.SendMessage("SetLives", _Lives);
		_HUDObject.SendMessage("UpdateHealth", _InitHealthNum);
	}

	// The hooks below are the game's own; the base has nothing to do for them.

	public virtual void OnLevelReady()
	{
	}

	public virtual void OnStartGame()
	{
		_Paused = false;
	}

	public virtual void OnHealthUpdate(int inHealth)
	{
	}

	public virtual void OnTimeUp()
	{
	}

	public virtual void OnExit()
	{
	}

	/// <summary>
	/// The HUD's timer stops while the game is paused.
	/// </summary>
	public virtual void PauseGame(bool t)
	{
		_Paused = t;
		_HUDObject.SendMessage("PauseTimer", t, SendMessageOptions.DontRequireReceiver);
	}
}
