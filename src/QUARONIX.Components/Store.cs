/*
 * Wraps a native stream library loaded from quaronix_store.dll so managed code can push arrays of
 * 32-bit words into a file. On the first CreateStream, a binary file writer plugin and a mapping
 * buffer parser plugin are registered with the native side. A native stream is then opened on the
 * given file name, after creating its folder if it is missing. WriteStream hands each buffer, with
 * its byte length, to that stream, and DestroyStream, Dispose or the finalizer release the handle.
 * A nonzero handle is the only marker of an open stream, and native failures surface as
 * StoreException.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace QUARONIX.Components
{
    public class Store
    {
        /// <summary>
        /// Every native call reports zero on success; any other value is treated as an error status
        /// and put into StoreException.
        /// </summary>
        private const int QUARONIX_XS_SUCCESS = 0;

        /// <summary>
        /// The names map to native plugin aliases through PluginTypeToString, and unknown_plugin
        /// marks a plugin not yet registered.
        /// </summary>
        private enum PluginType
        {
            null_plugin = 0,
            binary_file = 1,
            mapping_buffer = 2,
            unknown_plugin = 3
        }

        string _FileName;
        PluginType _WriterType;
        PluginType _ParserType;
        /// <summary>
        /// IntPtr.Zero means no stream is open, which StreamIsReady and every guard below rely on.
        /// </summary>
        IntPtr _StreamHandle;
        bool _AlreadyDisposed;

        //declaration of dll functions
        [DllImport("quaronix_store.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr quaronix_create_stream(String parserType, String writerType,
            String connectionString, String loggerName);

        [DllImport("quaronix_store.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int quaronix_process_stream(IntPtr streamHandle,
            UInt32 streamLength, UInt32[] data);

        [DllImport("quaronix_store.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int quaronix_destroy_stream(ref IntPtr streamHandle);

        [DllImport("quaronix_store.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int quaronix_register_plugin(String alias, String lib);

        #region Public routines

        public Store()
        {
            _WriterType = PluginType.unknown_plugin;
            _ParserType = PluginType.unknown_plugin;
        }

        /// <summary>
        /// The finalizer also releases the native stream, because the handle is unmanaged and would
        /// otherwise leak.
        /// </summary>
        ~Store()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            // GC no longer needs to call object's finalizer.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_AlreadyDisposed)
                return;

            // The disposing flag is not consulted, since the only resource held is the native
            // handle.
            if (StreamIsReady)
                DestroyStream();

            _AlreadyDisposed = true;
        }

        public void DestroyStream()
        {
            if (!StreamIsReady)
                return;

            //destroy stream
            quaronix_destroy_stream(ref _StreamHandle);
            // The field is zeroed here as well, so StreamIsReady turns false and repeated
            // DestroyStream or Dispose calls do nothing; the native status is ignored.
            _StreamHandle = IntPtr.Zero;
        }

        #endregion

        #region Private routines

        private string PluginTypeToString(PluginType type)
        {
            switch (type)
            {
                case PluginType.null_plugin:
                    return "null";
                case PluginType.binary_file:
                    return "binary_file";
                case PluginType.mapping_buffer:
                    return "mapping_buffer";
            }
            // unknown_plugin and any unlisted value yield null.
            return null;
        }

        #endregion

        #region Public properties

        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;

                // check if folder exists, otherwise create it
                string folderName = Path.GetDirectoryName(_FileName);
                // GetDirectoryName gives an empty string for a bare name like "out.bin", so
                // nothing is created; for "logs/out.bin" the "logs" folder is created.
                if (folderName.Length > 0)
                    if (!Directory.Exists(folderName))
                        Directory.CreateDirectory(folderName);
            }
        }

        /// <summary>
        /// This function initializes the pointer to work space for store library
        /// and opens a stream using Binary file plug-in for writing to the file.
        /// </summary>
        /// <param name="fileName"></param>
        public void CreateStream(string fileName)
        {
            if (StreamIsReady)
                DestroyStream();

            // Registration happens once, and both fields stay unknown until it succeeds, so a
            // failed attempt is retried on the next CreateStream.
            if (_WriterType == PluginType.unknown_plugin || _ParserType == PluginType.unknown_plugin)
                InitializePlugin();

            // Setting the property first ensures the target folder exists before the native
            // library opens the file.
            FileName = fileName;

            _StreamHandle = quaronix_create_stream(
                PluginTypeToString(_ParserType),
                PluginTypeToString(_WriterType),
                fileName, null);

            // A zero handle means the native side could not open the stream; any earlier stream
            // was already destroyed above.
            if (!StreamIsReady)
                throw new StoreException("Error creating stream for file " + fileName);
        }

        /// <summary>
        /// This function writes the given buffer to a stream, previously created
        /// with CreateStream.
        /// </summary>
        /// <param name="data">Buffer to write.</param>
        public void WriteStream(UInt32[] data)
        {
            // Writes are silently dropped when no stream is open.
            if (!StreamIsReady)
                return;

            // Each UInt32 is 4 bytes, so a 256-word buffer is reported as 1024 bytes.
            UInt32 streamLength = (UInt32)(data.Length * 4); // in bytes

            int statusCode;
            if ((statusCode = quaronix_process_stream(_StreamHandle, streamLength,
                    data)) != QUARONIX_XS_SUCCESS)
                throw new StoreException("Error writing buffer of size " +
                    streamLength.ToString(), statusCode);
        }

        public bool StreamIsReady { get { return _StreamHandle != IntPtr.Zero; } }

        /// <summary>
        /// The plugin is registered before the field is assigned, so a registration that throws
        /// leaves the type unchanged.
        /// </summary>
        private PluginType WriterType
        {
            set
            {
                RegisterPlugin(value);
                _WriterType = value;
            }
            get
            {
                return _WriterType;
            }
        }

        private PluginType ParserType
        {
            set
            {
                RegisterPlugin(value);
                _ParserType = value;
            }
            get
            {
                return _ParserType;
            }
        }

        private void RegisterPlugin(PluginType type)
        {
            //throws StoreException;
            string pluginAlias = PluginTypeToString(type);
            int statusCode;
            try
            {
                // The plugin library name is built from the alias, e.g. binary_file becomes
                // "quaronix_store_binary_file.dll".
                statusCode = quaronix_register_plugin(pluginAlias,
                    "quaronix_store_" + pluginAlias + ".dll");
            }
            catch (System.DllNotFoundException e)
            {
                // The runtime raises this when the imported native library cannot be loaded on the
                // first call into it.
                throw new StoreException("Cannot find quaronix_store library:\r\n" + e.Message);
            }

            if (statusCode != QUARONIX_XS_SUCCESS)
                throw new StoreException("Error registering plugin " +
                    pluginAlias, statusCode);
        }

        /// <summary>
        /// The writer is registered before the parser; if the writer fails, the parser is never
        /// attempted.
        /// </summary>
        private void InitializePlugin()
        {
            //register binary file writer plugin, previously unregistered plugin
            WriterType = PluginType.binary_file;

            //register mapping buffer parser plugin, previously unregistered plugin
            ParserType = PluginType.mapping_buffer;
        }

        #endregion
    }

    public sealed class StoreException : Exception
    {
        int _ErrorCode;

        public StoreException(string Message, int errCode)
            : base(Message)
        {
            _ErrorCode = errCode;
        }

        public StoreException(string Message)
            : base(Message)
        {
        }

        /// <summary>
        /// The code is zero for exceptions built without a status, such as a missing library or a
        /// failed stream creation, even though zero is also the success value.
        /// </summary>
        public int ErrorCode { get { return _ErrorCode; } }
    }
}
