using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace QUARONIX.Components
{
	public static class TarGZip
	{
		// Provides tar GZip routines
		/// <summary>
		/// Create a tar gzip file given an existing directory
		/// </summary>
		/// <param name="outFileName"></param>
		/// <param name="path"></param>
		public static void CreateFromDirectory(string outFileName, string path)
		{
			using (Stream outStream = File.Create(outFileName))
			using (Stream gzoStream = new GZipOutputStream(outStream))
			using (TarArchive tarArchive = TarArchive.CreateOutputTarArchive(gzoStream))
			{
				DirectoryInfo di = new DirectoryInfo(path);
				// Only top-level files are included, and subfolders are skipped.
				FileInfo[] fi = di.GetFiles();

				foreach (var fileInfo in fi)
				{
					TarEntry tarEntry = TarEntry.CreateEntryFromFile(fileInfo.FullName);
					// Entries are stored by bare file name, so files with the same name overwrite
					// each other when extracted.
					tarEntry.Name = fileInfo.Name;
					tarArchive.WriteEntry(tarEntry, false);
				}
			}
		}

		/// <summary>
		/// Create a tar.gz from a list of files
		/// </summary>
		/// <param name="outFileName">output file name</param>
		/// <param name="files">list of files</param>
		public static void Create(string outFileName, List<string> files)
		{
			using (Stream outStream = File.Create(outFileName))
			using (Stream gzoStream = new GZipOutputStream(outStream))
			using (TarArchive tarArchive = TarArchive.CreateOutputTarArchive(gzoStream))
			{
				foreach (var fi in files)
				{
					FileInfo fileInfo = new FileInfo(fi);
					TarEntry tarEntry = TarEntry.CreateEntryFromFile(fileInfo.FullName);
					tarEntry.Name = fileInfo.Name;
					tarArchive.WriteEntry(tarEntry, false);
				}
			}
		}
	}

	public static class ZipFile 
	{
		/// <summary>
		/// Open ZIP file and extract contents to directory name
		/// </summary>
		/// <returns>true on success or throw an error</returns>
		public static bool Extract(string inZip, string outputDir)
		{
			if (!File.Exists(inZip))
			{ throw new FileNotFoundException("Could not find file: " + inZip); }

			// The trailing separator stops a sibling folder such as "out2" from passing the prefix
			// check for "out".
			string baseDir = Path.GetFullPath(string.IsNullOrEmpty(outputDir) ? "." : outputDir);
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{ baseDir += Path.DirectorySeparatorChar; }

			ICSharpCode.SharpZipLib.Zip.ZipFile zf = null;
			try
			{
				FileStream fs = File.OpenRead(inZip);
				zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(fs);
				foreach (ZipEntry zipEntry in zf)
				{
					if (!zipEntry.IsDirectory)
					{
						byte[] buffer = new byte[4096];     // 4K is optimum
						Stream zipStream = zf.GetInputStream(zipEntry);

						// Handle contained path directories
						string fullZipToPath = Path.GetFullPath(Path.Combine(baseDir, zipEntry.Name));
						// Any entry whose resolved path escapes baseDir, for example through "..",
						// stops the whole extraction with an exception. Files already written stay
						// on disk.
						if (!fullZipToPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
						{ throw new InvalidDataException("Zip entry is outside of the output directory: " + zipEntry.Name); }
						string directoryName = Path.GetDirectoryName(fullZipToPath);
						if (directoryName.Length > 0)
						{ Directory.CreateDirectory(directoryName); }

						// Handle file copy
						using (FileStream streamWriter = File.Create(fullZipToPath))
						{
							StreamUtils.Copy(zipStream, streamWriter, buffer);
						}
					}
				}
				return true;
			}
			finally
			{
				if (zf != null)
				{
					// The FileStream is not wrapped in a using, so closing it is left to ZipFile.
					zf.IsStreamOwner = true; // Makes close also shut the underlying stream
					zf.Close(); // Ensure we release resources
				}
			}
		}
		/// <summary>
		/// Give a list of files, returns a new zip file with those files
		/// </summary>
		public static void Create(string outFileName, IEnumerable<string> files) {
			using (FileStream fileStream = File.Create(outFileName)) {
				using (ZipOutputStream zipStream = new ZipOutputStream(fileStream)) {
					// Compression level 3 is chosen as a balance between speed and size.
					zipStream.SetLevel(3);//0-9, 9 being the highest level of compression
					foreach (var fi in files) {
						FileInfo fileInfo = new FileInfo(fi);
						ZipEntry entry = new ZipEntry(ZipEntry.CleanName(fileInfo.Name));
						//Set Date modified to modified date as seen in the file stystem
						entry.DateTime = fileInfo.LastWriteTime;
						// Setting the size ahead of time lets the header be written without going
						// back later. Exactly this many bytes must then follow.
						entry.Size = fileInfo.Length;
						zipStream.PutNextEntry(entry);
						using (FileStream fs = new FileStream(fi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
							// FileShare.ReadWrite lets files that are still open elsewhere, such
							// as logs, be read. Only the length captured earlier is copied, so the
							// entry matches entry.Size.
							fs.CopyTo(zipStream, fileInfo.Length);
						}
						// Required or the next entry will be appended to this one
						zipStream.CloseEntry();
					}
				}
			}
		}
	}
}
