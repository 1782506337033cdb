using System;
using System.IO;
using System.Runtime.InteropServices;
using Solnetro.COM;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Solnetro.IO.CompoundFile
{
	/// <summary>
	/// A stream of a compound file. Dispose releases the COM object once, however often it is
	/// called.
	/// </summary>
	public class StorageStream : Stream
	{
		/// <summary>
		/// Null once disposed; the Can* properties then report false and Check throws.
		/// </summary>
		private IStream _stream;

		internal StorageStream(IStream stream)
		{
			_stream = stream;
		}

		public override bool CanRead
		{
			get { return _stream != null; }
		}

		public override bool CanSeek
		{
			get { return _stream != null; }
		}

		public override bool CanWrite
		{
			get { return _stream != null; }
		}

		public override long Length
		{
			get
			{
				STATSTG stat;
				Check().Stat(out stat, (int)StorageConst.STATFLAG_NONAME);
				return stat.cbSize;
			}
		}

		public override long Position
		{
			get { return Seek(0, SeekOrigin.Current); }
			set { Seek(value, SeekOrigin.Begin); }
		}

		public override void Flush()
		{
			Check().Commit((int)StgcMode.Default);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			CheckRange(buffer, offset, count);
			// IStream.Read always fills from index zero, so a non-zero offset needs a scratch
			// buffer that is copied in afterwards.
			byte[] data = offset == 0 ? buffer : new byte[count];
			int read;
			// Receives the number of bytes actually read, which can be less than count at the end
			// of the stream.
			IntPtr pcbRead = Marshal.AllocCoTaskMem(sizeof(int));
			try
			{
				Check().Read(data, count, pcbRead);
				read = Marshal.ReadInt32(pcbRead);
			}
			finally
			{
				Marshal.FreeCoTaskMem(pcbRead);
			}

			if (data != buffer)
				Array.Copy(data, 0, buffer, offset, read);
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			CheckRange(buffer, offset, count);
			byte[] data = buffer;
			if (offset != 0)
			{
				data = new byte[count];
				Array.Copy(buffer, offset, data, 0, count);
			}
			// IntPtr.Zero: the count of bytes written is not asked for.
			Check().Write(data, count, IntPtr.Zero);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			long position;
			// Receives the new absolute position, so a zero offset from Current yields Position.
			IntPtr plibNewPosition = Marshal.AllocCoTaskMem(sizeof(long));
			try
			{
				// SeekOrigin's values are those of STREAM_SEEK_SET, _CUR and _END.
				Check().Seek(offset, (int)origin, plibNewPosition);
				position = Marshal.ReadInt64(plibNewPosition);
			}
			finally
			{
				Marshal.FreeCoTaskMem(plibNewPosition);
			}
			return position;
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (_stream != null)
			{
				Marshal.ReleaseComObject(_stream);
				_stream = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every COM call goes through here, so a disposed stream throws ObjectDisposedException
		/// rather than NullReferenceException.
		/// </summary>
		private IStream Check()
		{
			if (_stream == null)
				throw new ObjectDisposedException(GetType().Name);
			return _stream;
		}

		private static void CheckRange(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			// Written as a subtraction so offset + count cannot overflow int.
			if (offset < 0 || count < 0 || buffer.Length - offset < count)
				throw new ArgumentOutOfRangeException("count");
		}
	}
}
