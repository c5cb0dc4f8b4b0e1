// Stand-in for the Adman SDK's AdmanData: an empty type that src/Adman names.
namespace Adman
{
	public class AdmanData { }
}
