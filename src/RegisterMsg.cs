using System;

/// <summary>
/// The message that invites a guest to register, and the rewards registering gives.
/// </summary>
[Serializable]
public class RegisterMsg
{
	public string message;
	public RegisterReward[] rewardlist;
}
