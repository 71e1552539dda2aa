public enum AvAvatarState
{
	NONE
}
