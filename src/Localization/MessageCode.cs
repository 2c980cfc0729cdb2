namespace MessageCodes
{
	/// <summary>
	/// The key type of the message table. Its codes are only ever used as cast numbers, so it
	/// names none.
	/// </summary>
	internal enum MessageCode
	{
	}
}
