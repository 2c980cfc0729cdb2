// Stand-in for the encoded string store. The encoded string data is not part of this source,
// and this stand-in gives no text: Get returns null for every offset.
namespace EncodedStrings
{
	internal static class StringStore
	{
		public static string Get(int offset)
		{
			return null;
		}
	}
}
