namespace Solnetro.COM
{
	/// <summary>
	/// The constant collection of Storage.   
	/// These parameters are applied to several of the methods   
	/// supported by the Storage object. 
	/// </summary>
	internal static class StorageConst
	{
		/// <summary>   
		/// The move type
		/// </summary>
		public const uint STGMOVE_MOVE = 0;

		/// <summary>
		/// The copy type
		/// </summary>
		public const uint STGMOVE_COPY = 1;

		/// <summary>
		/// The shallow copy type
		/// </summary>
		public const uint STGMOVE_SHALLOWCOPY = 2;

		/// <summary>
		/// Default
		/// </summary>
		public const uint STATFLAG_DEFAULT = 0;

		/// <summary>
		/// Suppreses statstg.pwcsName should be set to NULL
		/// Saves memory usage.
		/// </summary>
		public const uint STATFLAG_NONAME = 1;

		/// <summary>
		/// Suppreses statstg.grfMode should be set to NULL
		/// Saves memory usage.
		/// </summary>
		public const uint STATFLAG_NOOPEN = 2;
	}
}
