/*
 * A file path that the base class deletes through the delete action passed to it.
 */
using System;
using System.IO;

namespace Mars.Common.Tools
{
	public class TempFile: Disposable
	{
		public string Path { get; protected set; }

		public TempFile() : this(System.IO.Path.GetTempFileName())
		{
		}

		public TempFile(string path) : base(() => File.Delete(path))
		{
			Path = path;
		}

		public Stream GetStream()
		{
			// FileMode.Open throws if the file is already gone.
			return new FileStream(Path, FileMode.Open);
		}
	}
}
