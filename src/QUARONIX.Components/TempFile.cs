/*
 * Wraps a temporary file path and deletes that file on dispose, so a using block bounds its
 * lifetime.
 */
using System;
using System.IO;

namespace QUARONIX.Components
{
	public class TempFile: IDisposable
	{
		public TempFile(string name = null)
		{
			if (name == null) {
				File = Path.GetTempFileName();
			}
			else {
				File = name;
				// A given name is created, or truncated to empty if it exists.
				System.IO.File.WriteAllText(File, "");
			}
		}

		public void Dispose()
		{
			System.IO.File.Delete(File);
		}


		public string File { get; private set; }

		public static TempFile AtTempPath(string baseName)
		{
			return new TempFile(Path.Combine(Path.GetTempPath(), baseName));
		}
	}
}
