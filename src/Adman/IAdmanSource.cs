/*
 * Ad source contract: Request takes ids and a preview string; results are raised through OnFail or
 * OnSuccess.
 */
namespace Adman
{
	public interface IAdmanSource
	{
		void Request(AdmanId id, UserId userId, string preview);
		event OnErrorDelegate OnFail;
		event OnSuccessDelegate OnSuccess;
	}
}
