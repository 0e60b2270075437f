/*
 * An empty class with no members.
 */
namespace Quamenix
{
	public class EditorExt
	{
	}
}
