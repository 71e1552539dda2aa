// Stand-in for the studio's web services: the status of a parent account in a login answer.
public enum MembershipUserStatus
{
	Success,
	WrongPassword,
	Locked,
	Unknown,
	MEMSTATUS_ACTIVE
}
