/*
 * Writes a dump of the current process through dbghelp's MiniDumpWriteDump. The constructor fixes
 * the root folder, the file name (appName plus ".dmp") and the dump type. Each Write call creates
 * a subfolder named from the local time and writes the dump file there.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace QUARONIX.Components
{
    public sealed class MinidumpWriter
    {
        private string _DumpPath;
        private string _DumpFileName;
        private MINIDUMP_TYPE _DumpType;

        public MinidumpWriter(string dumpPath, string appName, MINIDUMP_TYPE type)
        {
            _DumpPath = dumpPath;
            this._DumpFileName = appName + ".dmp";
            _DumpType = type;
        }

        public void Write()
        {
            var now = DateTime.Now;
            // The "s" format yields yyyy-MM-ddTHH:mm:ss, and removing the colons leaves
            // yyyy-MM-ddTHHmmss, which is usable as a folder name. Two writes in the same second
            // share a folder, and FileMode.Create overwrites the earlier file.
            var folderName = now.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo).Replace(":", null);
            var outputFolderPath = Path.Combine(_DumpPath, folderName);
            // CreateDirectory also succeeds when the folder already exists.
            Directory.CreateDirectory(outputFolderPath);
            using (FileStream fs = new FileStream(Path.Combine(outputFolderPath, _DumpFileName), FileMode.Create))
            {
                var process = System.Diagnostics.Process.GetCurrentProcess();
                // The raw handle is taken while the using block keeps the stream open. The
                // exception, user-stream and callback pointers are zero, so no exception record is
                // written.
                MiniDumpWriteDump(process.Handle, process.Id, fs.SafeFileHandle.DangerousGetHandle(), _DumpType, 
                                  IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            }
        }

        [DllImport("dbghelp.dll")]
        static extern bool MiniDumpWriteDump(IntPtr process,
                                      Int32 processId,
                                      IntPtr file,  // FileStream.SafeFileHandle.DangerousGetHandle()
                                      MINIDUMP_TYPE type,
                                      IntPtr exception,
                                      IntPtr userStream,
                                      IntPtr callback);

        /// <summary>
        /// Values are bit flags and can be combined with |. For example, MiniDumpWithDataSegs |
        /// MiniDumpWithHandleData gives 5.
        /// </summary>
        public enum MINIDUMP_TYPE
        {
            MiniDumpNormal = 0,
            MiniDumpWithDataSegs = 1,
            MiniDumpWithFullMemory = 2,
            MiniDumpWithHandleData = 4,
            MiniDumpFilterMemory = 8,
            MiniDumpScanMemory = 0x10,
            MiniDumpWithUnloadedModules = 0x20,
            MiniDumpWithIndirectlyReferencedMemory = 0x40,
            MiniDumpFilterModulePaths = 0x80,
            MiniDumpWithProcessThreadData = 0x100,
            MiniDumpWithPrivateReadWriteMemory = 0x200,
            MiniDumpWithoutOptionalData = 0x400,
            MiniDumpWithFullMemoryInfo = 0x800,
            MiniDumpWithThreadInfo = 0x1000,
            MiniDumpWithCodeSegs = 0x2000
        }
    }
}
