using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Solnetro.COM;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Solnetro.IO.CompoundFile
{
	/// <summary>
	/// A storage of a compound file, or its root. Children are opened with the access the storage
	/// itself has; Dispose commits and releases the COM object at once.
	/// </summary>
	public class Storage : IDisposable
	{
		private const int STG_E_FILENOTFOUND = unchecked((int)0x80030002);

		private IStorage _storage;
		private readonly StorageReadWriteMode _access;

		/// <summary>
		/// The element's own name; for the root, the package file's name without folder or
		/// extension.
		/// </summary>
		public string Name { get; private set; }

		internal Storage(IStorage storage, string name, StorageReadWriteMode access)
		{
			_storage = storage;
			_access = access;
			Name = name;
		}

		private uint OpenMode
		{
			get { return (uint)_access | (uint)StorageShareMode.ShareExclusive | (uint)StorageTransactedMode.Direct; }
		}

		private uint CreateMode
		{
			get { return (uint)StorageCreateMode.Create | (uint)StorageReadWriteMode.ReadWrite | (uint)StorageShareMode.ShareExclusive | (uint)StorageTransactedMode.Direct; }
		}

		/// <summary>
		/// Opens the child storage, matching its name without regard to case; null when there is no
		/// such storage.
		/// </summary>
		public Storage OpenStorage(string name)
		{
			IStorage child;
			int hr = _storage.OpenStorage(name, IntPtr.Zero, OpenMode, IntPtr.Zero, 0, out child);
			if (hr == STG_E_FILENOTFOUND)
				return null;
			Marshal.ThrowExceptionForHR(hr);

			return new Storage(child, GetName(child), _access);
		}

		/// <summary>
		/// Opens the child stream, matching its name without regard to case; null when there is no
		/// such stream.
		/// </summary>
		public StorageStream OpenStream(string name)
		{
			IStream child;
			int hr = _storage.OpenStream(name, IntPtr.Zero, OpenMode, 0, out child);
			if (hr == STG_E_FILENOTFOUND)
				return null;
			Marshal.ThrowExceptionForHR(hr);

			return new StorageStream(child);
		}

		/// <summary>
		/// Creates the child storage; a name already taken in this storage, in any case, throws.
		/// </summary>
		public Storage CreateStorage(string name)
		{
			IStorage child;
			_storage.CreateStorage(name, CreateMode, 0, 0, out child);
			return new Storage(child, name, StorageReadWriteMode.ReadWrite);
		}

		/// <summary>
		/// Creates the child stream; a name already taken in this storage, in any case, throws.
		/// </summary>
		public StorageStream CreateStream(string name)
		{
			IStream child;
			_storage.CreateStream(name, CreateMode, 0, 0, out child);
			return new StorageStream(child);
		}

		/// <summary>
		/// Lists the children in the compound file's own order: shorter names first, then by
		/// upper-case name.
		/// </summary>
		public List<StgElementInfo> GetChildElementsInfo()
		{
			List<StgElementInfo> list = new List<StgElementInfo>();
			IEnumSTATSTG enumerator;
			_storage.EnumElements(0, IntPtr.Zero, 0, out enumerator);
			try
			{
				STATSTG stat;
				uint fetched;
				while (enumerator.Next(1, out stat, out fetched) == HRESULT.S_OK && fetched == 1)
					list.Add(new StgElementInfo(stat.pwcsName, (StgElementType)stat.type));
			}
			finally
			{
				Marshal.ReleaseComObject(enumerator);
			}

			return list;
		}

		/// <summary>
		/// Commits and releases the storage; releasing a written root saves the file.
		/// </summary>
		public void Dispose()
		{
			if (_storage == null)
				return;

			try
			{
				_storage.Commit((uint)StgcMode.Default);
			}
			finally
			{
				Marshal.ReleaseComObject(_storage);
				_storage = null;
			}
		}

		private static string GetName(IStorage storage)
		{
			STATSTG stat;
			storage.Stat(out stat, StorageConst.STATFLAG_DEFAULT);
			return stat.pwcsName;
		}
	}
}
