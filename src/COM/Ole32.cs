/*
 * Declares ole32 structured-storage calls and turns the HRESULT of StgIsStorageFile into a bool;
 * the two storage calls return their interface directly and report failure by exception.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Solnetro.Util;

namespace Solnetro.COM
{
	internal sealed class Ole32
	{
		/// <summary>
		/// Here and in StgOpenStorage, PreserveSig=false makes the runtime throw for a failing
		/// HRESULT and return the interface from the trailing out parameter.
		/// </summary>
		[DllImport("ole32.dll", PreserveSig = false)]
		[return: MarshalAs(UnmanagedType.Interface)]
		internal static extern IStorage StgCreateDocfile(
			[MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
			uint grfMode,
			uint reserved);

		[DllImport("ole32.dll", PreserveSig = false)]
		[return: MarshalAs(UnmanagedType.Interface)]
		internal static extern IStorage StgOpenStorage(
			[MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
			IntPtr pstgPriority,
			uint grfMode,
			IntPtr snbExclude,
			uint reserved);

		[DllImport("ole32.dll")]
		private static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

		public static bool IsStorageFile(string fileName)
		{
			Validation.CheckForEmptyString("fileName", fileName);

			if (!File.Exists(fileName))
				throw new ArgumentException("File can not be found.", "fileName");

			int result = StgIsStorageFile(fileName);
			// Only S_OK counts; S_FALSE or any error code gives false.
			if (result == HRESULT.S_OK)
				return true;
			else
				return false;
		}
	}
}
