using System.IO;

namespace Solnetro.IO
{
	public static class IOUtils
	{
		/// <summary>
		/// True for a non-empty, well-formed path of an existing file.
		/// </summary>
		public static bool IsValidFilePath(string path)
		{
			return !string.IsNullOrEmpty(path) && File.Exists(path);
		}

		/// <summary>
		/// Creates the folder and its parents; an empty path does nothing.
		/// </summary>
		public static void CreateFolder(string path)
		{
			if (!string.IsNullOrEmpty(path))
				Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Writes the stream's bytes, from its start to its end, to the file, which is created or
		/// overwritten.
		/// </summary>
		public static void WriteStreamToFile(string path, Stream stream)
		{
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				stream.Seek(0, SeekOrigin.Begin);
				stream.CopyTo(fs);
			}
		}

		public static void WriteStreamToImage(string path, Stream stream)
		{
			WriteStreamToFile(path, stream);
		}
	}
}
