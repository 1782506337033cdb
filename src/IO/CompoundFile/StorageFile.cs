using System;
using System.IO;
using System.Runtime.InteropServices;
using Solnetro.COM;

namespace Solnetro.IO.CompoundFile
{
	/// <summary>
	/// Opens and creates compound files through ole32; the Storage returned is the file's root.
	/// </summary>
	public static class StorageFile
	{
		/// <summary>
		/// True only for a compound file; a missing file throws instead of returning false.
		/// </summary>
		public static bool IsStorageFile(string path)
		{
			return Ole32.IsStorageFile(path);
		}

		/// <summary>
		/// Opens the file read-only; null when it can't be opened as a compound file.
		/// </summary>
		public static Storage OpenStorageFile(string path)
		{
			uint mode = (uint)StorageReadWriteMode.Read | (uint)StorageShareMode.ShareExclusive | (uint)StorageTransactedMode.Direct;
			IStorage storage;
			try
			{
				// Under Mono a failure comes back as null; on Windows it throws.
				storage = Ole32.StgOpenStorage(path, IntPtr.Zero, mode, IntPtr.Zero, 0);
			}
			catch (COMException)
			{
				return null;
			}

			return storage == null ? null : new Storage(storage, Path.GetFileNameWithoutExtension(path), StorageReadWriteMode.Read);
		}

		/// <summary>
		/// Creates the file, or overwrites it, for reading and writing; it is written when the
		/// Storage returned is disposed.
		/// </summary>
		public static Storage CreateStorageFile(string path)
		{
			uint mode = (uint)StorageCreateMode.Create | (uint)StorageReadWriteMode.ReadWrite | (uint)StorageShareMode.ShareExclusive | (uint)StorageTransactedMode.Direct;
			IStorage storage = Ole32.StgCreateDocfile(path, mode, 0);
			if (storage == null)
				throw new IOException("Can not create the storage file " + path + ".");

			return new Storage(storage, Path.GetFileNameWithoutExtension(path), StorageReadWriteMode.ReadWrite);
		}
	}
}
