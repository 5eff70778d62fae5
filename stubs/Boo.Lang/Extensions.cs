// Stands in for UnityScript.Lang.Extensions of the UnityScript runtime: the "length" that
// UnityScript gives built-in arrays.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}
	}
}
