// Stand-in for the studio's web services: the status of a parent account in a login answer.
public enum MembershipUserStatus
{
	Success,
	WrongPassword,
	Locked,
	Unknown,
	// A registration's email belongs to an account already.
	DuplicateEmail,
	// The re-login code's name for an accepted login.
	MEMSTATUS_ACTIVE = Success
}
