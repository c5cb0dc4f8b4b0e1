// Stand-in for the Adman SDK's AdmanId: an empty type that src/Adman names.
namespace Adman
{
	public class AdmanId { }
}
