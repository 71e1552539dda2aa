using System;

/// <summary>
/// One reward for registering: its kind ("credits", "shots", "weapons"), the item id and the amount.
/// </summary>
[Serializable]
public class RegisterReward
{
	public string rewardItem;
	public int rewardItemId;
	public int amount;
}
