// Stand-in for the Adman SDK's UserId: an empty type that src/Adman names.
namespace Adman
{
	public class UserId { }
}
