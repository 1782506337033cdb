namespace Solnetro.IO.CompoundFile
{
	/// <summary>
	/// The name and type of one element of a storage, as listed by Storage.GetChildElementsInfo.
	/// </summary>
	public class StgElementInfo
	{
		public string Name { get; private set; }

		public StgElementType StgType { get; private set; }

		internal StgElementInfo(string name, StgElementType stgType)
		{
			Name = name;
			StgType = stgType;
		}
	}
}
