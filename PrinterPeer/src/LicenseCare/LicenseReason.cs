/*
 * Names the possible results of a licence check, OK being zero.
 */
namespace LicenseCare 
{
	public enum LicenseReason
	{
		OK,
		Missing,
		Invalid,
		InvalidForThisMachine,
		Expired,
		Clock
	}
}
