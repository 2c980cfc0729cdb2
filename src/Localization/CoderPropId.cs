namespace SevenZip.Sdk
{
	/// <summary>
	/// The coder property identifiers taken by ICoderPropertiesSetter. No caller in this source
	/// names one, so it has no members.
	/// </summary>
	internal enum CoderPropId
	{
	}
}
