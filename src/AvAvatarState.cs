/// <summary>
/// NONE is 0, so an unset field of this type reads as NONE.
/// </summary>
public enum AvAvatarState
{
	NONE
}
