using System.Runtime.InteropServices;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Solnetro.COM
{
	/// <summary>
	/// Enumerates the elements of a storage. Next is declared for one element at a time and returns
	/// S_FALSE (1) once the list is exhausted.
	/// </summary>
	[ComImport]
	[Guid("0000000D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IEnumSTATSTG
	{
		[PreserveSig]
		int Next(uint celt, out STATSTG rgelt, out uint pceltFetched);

		[PreserveSig]
		int Skip(uint celt);

		void Reset();

		void Clone(out IEnumSTATSTG ppenum);
	}
}
