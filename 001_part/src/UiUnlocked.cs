/// <summary>
/// Dialog that shows the weapon a finished track has unlocked.
/// </summary>
public class UiUnlocked : UiInterface
{
	public void Show( int inItemIdUnlocked, bool isWeaponAlreadyUnlocked, bool isAllFireShotsAlreadyUnlocked)
	{
		throw new System.NotImplementedException();
	}
}
