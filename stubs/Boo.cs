// Stand-in for the Boo runtime that Data.cs names in a using; nothing of it is called.
namespace Boo.Lang.Runtime
{
	internal class RuntimeServices
	{
	}
}
