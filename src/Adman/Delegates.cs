/*
 * Callback signatures for ad code: empty and string notifications, progress with position and
 * length, errors, success, and state changes.
 */
namespace Adman
{
	public delegate void BannerEmptyDelegate();
	public delegate void BannerStringDelegate(string val);
	public delegate void ChangeProgressDelegate(float position, float length);
	public delegate void OnErrorDelegate(string msg);
	public delegate void OnSuccessDelegate(AdmanData data);
	public delegate void StateChangedDelegate(AdmanState state);
}
