using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using QUARONIX.Components.HandelConfiguration;

namespace QUARONIX.Components
{
	/// <summary>
	/// Handel Instance, the class for the Software Handel
	/// Singleton is used.
	/// </summary>
	public partial class HandelWrap
    {
        #region Constants
        /// <summary>High priority for I/O thread</summary>
        public const int QUARONIX_MD_IO_PRI_HIGH = 1;
        /// <summary>Normal priority for I/O thread</summary>
        public const int QUARONIX_MD_IO_PRI_NORMAL = 0;
		/// <summary>debug mode</summary>
		public const int QUARONIX_MD_DEBUG = 4;
		/// <summary>defines the constant of QUARONIX_MAXSYMBOL_LEN</summary>
        public const int QUARONIX_MAXSYMBOL_LEN = 200;
        /// <summary>indicate all channels</summary>
        public const int QUARONIX_ALL_CHANNELS = -1;

		/// <summary>error code raised by the wrapper itself</summary>
		public const int QUARONIX_HANDELWRAP_ERROR = 999;
        /// <summary>indicates an empty entry</summary>
        public const int QUARONIX_NULL = 0;
		/// <summary>Invalid mapping mode</summary>
		private const int INVALID_MAPPING_MODE = -1;

		#endregion

		/// <summary>Connected detector type</summary>
		private DetectorType? _detectorType;
		/// <summary>Board configuration information</summary>
		private Board _board;
		/// <summary> Handel status</summary>
		private HandelStatus _status;
        /// <summary> _cachedStatus</summary>
        private Stack<HandelStatus> _cachedStatus = new Stack<HandelStatus>();
        /// <summary> Channels that Handel communicating with</summary>
        private HandelChannels _channels = new HandelChannels();

        /// <summary>Whether the object has been disposed</summary>
        private bool _isDisposed;
        /// <summary>IniFile Path that set by the user</summary>
        private string _iniFile = string.Empty;
        /// <summary>Firmware version</summary>
        private string _firmwareVersion = string.Empty;
        /// <summary>
        /// Apply acquisition value change to all channels
        /// </summary>
	    private bool _applyToModule;

		/// <summary>
		/// Timer class used for metric timing
		/// </summary>
		private readonly PerformanceTimer _metricTimer = new PerformanceTimer();

		/// <summary>Mapping mode</summary>
		private MappingMode? _mappingMode;

		/// <summary> Logger </summary>
		private static readonly ILog log = Log.GetLogger(typeof(HandelWrap));

		/// <summary> Lock thread access </summary> 
		private static object _threadLock = new object();

		/// <summary> Singleton instance </summary>
		private static readonly HandelWrap _handelInstance = new HandelWrap();

	    /// <summary>Status changed event handler</summary> 
        public event EventHandler<HandelStatusChangeEventArgs> StatusChanged;

        /// <summary>Acquisition value updated event handler</summary>
        public event EventHandler<HandelAcqValEventArgs> AcquisitionValueUpdated;

		/// <summary>Mapping mode updated event</summary>
		public event EventHandler<HandelMappingModeUpdatedEventArgs> MappingModeUpdated;

		/// <summary>Gain calibrated event handler</summary>
		public event EventHandler<HandelGainCalibratedEventArgs> GainCalibrated;

		/// <summary>RunStarted event handler</summary>
        public event EventHandler RunStarted;

        /// <summary> stopped event handler</summary>
        public event EventHandler RunStopped;

        /// <summary>run channel number event handler</summary>
        public event EventHandler ChannelCounted;

        /// <summary>Apply to module setting updated event handler</summary>
        public event EventHandler ApplyToModuleUpdated;

		/// <summary>MCA data updated event handler</summary>
        public event EventHandler McaDataUpdated;

        /// <summary>Characterization complete</summary>
        public event EventHandler CharacterizationCompleted;

        /// <summary>
        /// Constructor
        /// Protected
        /// </summary>
        protected HandelWrap()
        {
            _channels = new HandelChannels();
        }

		/// <summary>
		/// Get the singleton instance 
		/// </summary>
		/// <returns> Singleton instance </returns>
		public static HandelWrap GetHandel()
        {
            // The instance is created once when the type is initialised and shared by every
            // caller. LoadIniFile and StartSystem reset its state rather than replacing it.
            return _handelInstance;
        }

        /// <summary>
        /// default deconstructor
        /// </summary>
        ~HandelWrap()
        {
            Dispose(false);
        }
        
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Helper Method
        /// do dispose
        /// </summary>
        /// <param name="disposing">bool value</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first Dispose does work; later calls, including the finalizer, return at
            // once.
            if (_isDisposed) return;

            // The library is called only on the disposing path, so a finalizer run touches no
            // native state.
            if (disposing)
            {
                try
                {
                    // Shut down Handel
                    if ((_status == HandelStatus.Mapping)
                        || (_status == HandelStatus.Busy)
                        || (_status == HandelStatus.SpecialRun)
                        || (_status == HandelStatus.Running)
                        || (_status == HandelStatus.Switching))
                    {
                        // StopRun(false) ignores stop failures and raises no RunStopped event.
                        StopRun(false);
                    }

                    // Connected includes Error, so quaronixExit also runs after a failure.
                    if (Connected) quaronixExit();

                    quaronixCloseLog();//QUARONIX xMAP SW Dev v1.2.12- added to close the log file
                }
                catch (Exception)
                {
                    //Ignore any exceptions thrown while we are trying to dispose the object.
                }
            }

            _isDisposed = true;
        }

        #region HandelAPI
        /// <summary>
        /// quaronixGetNumModules() returns the number of modules specified in the .ini file.
        /// </summary>
        /// <param name="nModule">INPUT/OUTPUT:number of modules</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetNumModules(ref int nModule);

        /// <summary>
		///  Get the names of the detectors assigned by the user
		/// </summary>
		/// <param name="nModuleIndex">INPUT: module index</param>
		/// <param name="name">OUTPUT: string value</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetDetectors_VB(int nModuleIndex, StringBuilder name);

		/// <summary>
		/// Get the alias strings for the module names in the file
		/// </summary>
		/// <param name="nModuleIndex">INPUT: index of module </param>
		/// <param name="name">OUTPUT: names of modules</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetModules_VB(int nModuleIndex, StringBuilder name);
        
        /// <summary>
        /// This function queries quantities with integer values from the 
		/// modules in the system.
        /// </summary>
        /// <param name="alias">IN: Name of module to query</param>
        /// <param name="name">IN: Name of option to query</param>
        /// <param name="value">OUT: Value of the input integer option</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetModuleItem(string alias, string name, ref int value);

        /// <summary>
        ///  This function queries quantities with integer values from the 
		/// modules in the system.
        /// </summary>
        /// <param name="alias">INPUT: name of module to query</param>
        /// <param name="name">INPUT: name of option to query</param>
        /// <param name="value">OUTPUT: value of the input integer option</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetModuleItem(string alias, string name, ref uint value);

        /// <summary>
        /// This function queries quantities with string values from the 
		/// modules in the system.
        /// </summary>
        /// <param name="alias">IN: Name of module to query</param>
        /// <param name="name">IN: Name of option to query</param>
        /// <param name="value">OUT: Value of the input integer option</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetModuleItem(string alias, string name,
                                                   StringBuilder value);

        /// <summary>
        /// this function is used to set the value of an option for a given module
        /// </summary>
        /// <param name="alias">modify module</param>
        /// <param name="name">item name</param>
        /// <param name="value">item value</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execution
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixModifyModuleItem(string alias, string name, ref int value);

        /// <summary>
        /// This function queries the detector items
        /// </summary>
        /// <param name="alias">IN: Name of module to query</param>
        /// <param name="name">IN: Name of option to query</param>
        /// <param name="value">OUT: Value of the input integer option</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetDetectorItem(string alias, string name,
                                                     StringBuilder value);

        /// <summary>
        /// This function queries the items in a firmware setting
        /// </summary>
        /// <param name="alias">IN: Name of module to query</param>
        /// <param name="ptrr"></param>
        /// <param name="name">IN: Name of option to query</param>
        /// <param name="value">OUT: Value of the input integer option</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetFirmwareItem(string alias, UInt16 ptrr,
                                                     string name, StringBuilder value);

        /// <summary>
		/// 	This function is responsible for loading the INI file and 
		/// getting Handel up and running.The input file is specified
		/// using the iniFile parameter and the options are stored using a 
		/// module handle that is returned. This should be called once for each
		/// input INI file.
        /// </summary>
        /// <param name="iniFile">INI file that will be used.</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixInit(string iniFile);

        /// <summary>
        /// Activates the configuration data in the given fileset.
        /// </summary>
        /// <param name="name">System name</param>
        /// <param name="iniFile">INI file that will be loaded</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixLoadSystem(string name, string iniFile);

        /// <summary>
        /// 	This function does the final setup needed to get the system 
		/// going, be it either a real or simulated system.
        /// </summary>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixStartSystem();

        /// <summary>
        /// Saves the user-modified global variables back to their original files.
        /// </summary>
        /// <param name="name">System name</param>
        /// <param name="iniFile">File name to save the configuration to</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSaveSystem(string name, string iniFile);

        /// <summary>
        /// This function deallocates all memory that was allocated for Handel.
        /// </summary>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixExit();
        
        /// <summary>
        ///  Controls inquiries and setting of the gain for the specified module.
		///  Calibrates or scales the peaking time to act like a gain measurement. 
		///  Uses the full range of the ADC to do this. The ADC trace must be displayed 
		///  to do a calibration.
        /// </summary>
        /// <param name="detChan">INPUT: given detector channel</param>
        /// <param name="name">INPUT: options supported</param>
        /// <param name="value">INPUT/OUTPUT: option value</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGainOperation(int detChan, string name, ref double value);

        /// <summary>
        ///  returns UINT16 type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
		/// <returns>
		/// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
		/// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name, ref UInt16 value);
        
        /// <summary>
        ///  returns UINT32 type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name, ref UInt32 value);
        
        /// <summary>
        ///  returns INT32 type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name, ref Int32 value);
        
        /// <summary>
        ///  returns double type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name, ref double value);
        
        /// <summary>
        ///  returns unsigned long array collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name,
                                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4, SizeConst = 8192)]
                                                [Out] uint[] value);
        
        /// <summary>
        ///  returns long array collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name,
                                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeConst = 8192)]
                                                [Out] int[] value);
        
        /// <summary>
        ///  returns double array collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetRunData(int detChan, string name,
                                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 8192)]
                                                [Out] double[] value);
        
        /// <summary>
        ///  most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name, ref uint value);

        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name, ref int value);

        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name, ref double value);

        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name,
                                                    [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)]
                                                    [Out] double[] value);
	    
        
        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name,
                                                    [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
                                                    [Out] byte[] value);
        
        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name,
                                                    [MarshalAs(UnmanagedType.LPStr)] StringBuilder value);

        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name, ref ushort value);

        /// <summary>
        ///   most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of operation to perform</param>
        /// <param name="value">INPUT/OUTPUT:  Value for operation</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixBoardOperation(int detChan, string name, ref char value);

        /// <summary>
        ///   Gets getable acquisition values that may be set by the system
        ///   based on user-defined types.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to query acquisition value</param>
        /// <param name="name">INPUT: Name of acquisition value to query</param>
        /// <param name="value">INPUT/OUTPUT: Value of acquisition value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetAcquisitionValues(int detChan, string name, ref double value);
        
        /// <summary>
        ///   Gets getable acquisition values that may be set by the system
        ///   based on user-defined types.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to query acquisition value</param>
        /// <param name="name">INPUT: Name of acquisition value to query</param>
        /// <param name="value">INPUT/OUTPUT: Value of acquisition value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        protected static extern int quaronixSetAcquisitionValues(int detChan, string name,
                                                            [MarshalAs(UnmanagedType.LPStr)] StringBuilder value);

        /// <summary>
        ///   Gets getable acquisition values that may be set by the system
        ///   based on user-defined types.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to query acquisition value</param>
        /// <param name="name">INPUT: Name of acquisition value to query</param>
        /// <param name="value">INPUT/OUTPUT: Value of acquisition value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSetAcquisitionValues(int detChan, string name, ref double value);
        
        /// <summary>
        /// Gets getable acquisition values that may be set by the system
        ///   based on user-defined types.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to query acquisition value</param>
        /// <param name="name">INPUT: Name of acquisition value to query</param>
        /// <param name="value">INPUT/OUTPUT: Value of acquisition value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        protected static extern int quaronixSetAcquisitionValues(int detChan, string name,
                                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)]
                                                            [Out] byte[] value);

        /// <summary>
        /// Removes acquisition values that have been
        ///   added back into the configuration
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to remove acquisition value</param>
        /// <param name="name">INPUT: Name of acquisition value to query</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixRemoveAcquisitionValues(int detChan, string name);

        /// <summary>
        /// get all paramters in the current board
        /// </summary>
        /// <param name="detChan">INPUT: allocated channel</param>
        /// <param name="numParams">OUTPUT: number of paramters</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetNumParams(int detChan, ref UInt16 numParams);

        /// <summary>
        /// return the name of a paramter
        /// </summary>
        /// <param name="detChan">INPUT: allocated channel</param>
        /// <param name="index">INPUT: the index number of paramters</param>
        /// <param name="name">OUTPUT: name of parameter </param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetParamName(int detChan, UInt16 index, StringBuilder name);

        /// <summary>
        /// returns the values of all paramters
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel</param>
        /// <param name="name">INPUT: name of paramter</param>
        /// <param name="value">INPUT/OUTPUT: Storage for the value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetParamData(int detChan, string name,
                                                   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U2, SizeConst = 65536)]
                                                   [Out] UInt16[] value);

        /// <summary>
        ///   Gets one parameter value from Handel
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to query parameter</param>
        /// <param name="name">INPUT: Name of parameter</param>
        /// <param name="value">INPUT/OUTPUT: Value of returned parameter</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetParameter(int detChan, string name, ref UInt16 value);

        /// <summary>
        /// Sets one parameter value in Handel
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to set parameter</param>
        /// <param name="name">INPUT: Name of parameter</param>
        /// <param name="value">INPUT/OUTPUT: Value to set parameter to</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSetParameter(int detChan, string name, UInt16 value);


        /// <summary>
        /// most general purpose command used to get and set parameters in Handel.
        /// </summary>
        /// <param name="detChan">INPUT: Detector channel to do operation on</param>
        /// <param name="name">INPUT: Name of special run to perform</param>
        /// <param name="info">INPUT: next_info_item paramters</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixDoSpecialRun(int detChan, string name, double[] info);

        /// <summary>
        /// returns INT32 type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of special run</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for special run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name, ref int value);

        /// <summary>
        /// returns double type collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of special run</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for special run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name, ref double value);

        /// <summary>
        /// returns unsigned long array collection data from a user
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of special run</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for special run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name,
                                                       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4, SizeConst = 8192)]
                                                       [Out] uint[] value);

        /// <summary>
        /// returns int array collection data from a user
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of special run</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for special run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name,
                                                        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeConst = 8192)]
                                                        [Out] int[] value);

        /// <summary>
        ///  returns double array collection data from a user-defined group of data
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of special run</param>
        /// <param name="value">INPUT/OUTPUT:  Storage for special run data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name,
                                                       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 8192)]
                                                       [Out] double[] value);

        /// <summary>
        /// returns char array collection data from a user
        /// </summary>
        /// <param name="detChan">INPUT: Detector Channel to query information from</param>
        /// <param name="name">INPUT: Name of acquisition value</param>
        /// <param name="text">INPUT/OUTPUT:  Storage for acquisition data</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetSpecialRunData(int detChan, string name, StringBuilder text);

        /// <summary>
        /// This function causes the system containing the specified module to
        ///   start collecting data. 
        /// </summary>
        /// <param name="detChan">INPUT: allocated channels</param>
        /// <param name="clearMCA">INPUT: 
        ///         Set this to 1 to erase the old MCA data before collection commences. 
        ///         Set this to 0 to preserve the old MCA data.</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixStartRun(int detChan, int clearMCA);

        /// <summary>
        /// This function causes the system containing the specified module to
        /// stop collecting data.
        /// </summary>
        /// <param name="detChan">INPUT: allocated channels</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixStopRun(int detChan);

        /// <summary>
        /// used to query Handel's version information
        /// </summary>
        /// <param name="rel">OUTPUT: release substance of version</param>
        /// <param name="min">OUTPUT: minor revision of version</param>
        /// <param name="maj">OUTPUT: major revision of version</param>
        /// <param name="pretty">OUTPUT: string value</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixGetVersionInfo(int rel, int min, int maj, StringBuilder pretty);

        /// <summary>
        /// This API controls the priority of the Handel IO thread
        /// </summary>
        /// <param name="pri">
        /// Desired priority,  QUARONIX_MD_IO_PRI_HIGH sets high priority,
        /// QUARONIX_MD_IO_PRI_NORMAL sets normal priority</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
		[DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSetIOPriority(int pri);

        /// <summary>
        /// This routine sets the log level in xerxes_messages.txt. QUARONIX_MD_DEBUG gives the most verbose output.
		/// </summary>
        /// <param name="level">Desired debug level</param>
        /// <returns>
        ///  x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSetLogLevel(int level);

        /// <summary>
        /// This function redirects output. 
        /// </summary>
        /// <param name="fileName">
        /// log file name to include path - if NULL, backup file filename is used</param>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSetLogOutput(string fileName);

        /// <summary>
        /// This function (supressLogOutput) is used to suppress the writing of 
        /// dynamic range data in xerxes_messages.txt
        /// </summary>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixSuppressLogOutput();

        /// <summary>
        /// Dynamic range data in xerxes_messages.txt is written.
        /// </summary>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixEnableLogOutput();
        
        /// <summary>
        /// Closes the log file.
        /// </summary>
        /// <returns>
        /// x<0: Failed, x=0: Success, x>0: Handel Warning Execustion
        /// </returns>
        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int quaronixCloseLog();

        #endregion //end of HandelAPI

        #region Property

		/// <summary>
		/// Returns the detector type or raises an exception if general error communicating with handel occurs
		/// </summary>
		public DetectorType DetectorType
        {
            get
            {
	            // The type is detected once per loaded configuration, and LoadIniFile clears the
	            // cache. In Error status detection yields null, so .Value throws
	            // InvalidOperationException.
	            if (!_detectorType.HasValue) _detectorType = GetDetectorType();
	            return _detectorType.Value;
            }
        }

		/// <summary>
		/// Returns the Board configuration information
		/// </summary>
		public Board Board
		{
			get
			{
				// Parsed lazily from IniFile. LoadIniFile clears it so the next access reads the
				// new file.
				if (_board == null)
				{
					_board = IniFileHelper.ReadIniFile(IniFile);
				}
				return _board;
			}
		}

		/// <summary>
		/// Get the board interface.
		/// </summary>
		/// <returns>
		/// the name of the board interface
		/// </returns>
		public string BoardInterface
        {
            get
            {
                // In Error status this returns null without querying. The interface is read from
                // the first module only.
                if (_status == HandelStatus.Error)
                {
                    return null;
                }

                var alias = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                var interfaceName = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                try
                {
                    HandelError.Check(quaronixGetModules_VB(QUARONIX_NULL, alias), null);
                    HandelError.Check(quaronixGetModuleItem(alias.ToString(), "interface", interfaceName), null);
                }
                catch (HandelException ex)
                {
                    throw new HandelException("Getting board interface.\r\n" + ex.Message, ex);
                }
                return interfaceName.ToString();
            }
        }

        /// <summary>
        /// used to identify the detector connected to the device.
        /// </summary>
        /// <returns>
        /// {@link DetectorType}: the detector type
        /// </returns>
        private DetectorType? GetDetectorType()
        {
            if (_status == HandelStatus.Error)
            {
                return null;
            }

            var alias = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
            var detectorName = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);

	        // Boards that can read the preamp type ask the hardware and skip the INI: 0 means
	        // reset, any other value rc_feedback.
	        if (Board.SupportsPreampTypeReading)
	        {
		        UInt16 value = 0;
		        BoardOperation("get_preamp_type", ref value);
		        return (value == 0) ? DetectorType.reset : DetectorType.rc_feedback;
			}


	        try
            {
                HandelError.Check(quaronixGetDetectors_VB(QUARONIX_NULL, alias), null);
                HandelError.Check(quaronixGetDetectorItem(alias.ToString(), "type", detectorName), null);
            }
            catch (HandelException ex)
            {
                // Error 321 falls back to reset. Other Handel errors are caught as well and leave
                // the name empty, which also ends as reset.
                if (ex.ErrorCode == HandelError.QUARONIX_NOT_FOUND) //preamp_type
                {
                    detectorName = new StringBuilder("reset"); //set to reset mode as default, for backward compatibility
                }
            }
            DetectorType detector = DetectorType.reset;
            // Any name other than rc_feedback maps to reset.
            if (detectorName.ToString() == "rc_feedback") //only found in QuadTZero when preamp_type seems missing from INI even into B0A.
            {
                detector = DetectorType.rc_feedback;
			}

			return detector;
        }

		/// <summary>
		///  This method queries the system setting the serial number
		/// </summary>
		public string SerialNumber
        {
            get
            {
                // Empty or null means not read yet, so a board that reports no serial number is
                // queried again on every access.
                if (String.IsNullOrEmpty(_channels.SerialNumber))
                {
                    GetSerialNumber();
                }
                return _channels.SerialNumber;
            }
        }
        
        /// <summary>
        /// This method queries the system setting the serial number
        /// </summary>
        /// <returns>serial number string</returns>
        private string GetSerialNumber()
        {
            // Nothing is queried or cached while Stopped or Error.
            if (_status == HandelStatus.Error || _status == HandelStatus.Stopped)
            {
                return string.Empty; 
            }
            var sn = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
            try
            {
                HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "get_serial_number", sn), null);
                _channels.SerialNumber = sn.ToString();
            }
            catch (HandelException ex)
            {
                // Error 306 means no serial number. The cache is set to null so the property asks
                // again next time.
                if (ex.ErrorCode == HandelError.QUARONIX_BAD_NAME)
                {
                    _channels.SerialNumber = null;
                    return string.Empty;
                }
                throw new HandelException("Getting serial number\r\n" + ex.Message, ex);
            }
            return sn.ToString();
        }

		/// <summary>
		/// Get the status of the wrapper
		/// </summary>
		public HandelStatus CurrentStatus
        {
			get
			{
				return _status;
			}
        }

	    /// <summary>
	    /// Are we able to talk to the hardware?
	    /// </summary>
	    /// <returns>
	    /// true if we are able to talk to the DXP device,
	    /// false if not
	    /// </returns>
	    public bool CanTalk
        {
            get
            {
                return _status == HandelStatus.Ready || _status == HandelStatus.SpecialRun ||
                       _status == HandelStatus.Running || _status == HandelStatus.Mapping;
			}
        }

	    /// <summary>
	    ///  Are we ready to do stuff?
	    /// </summary>
	    public bool Ready
        {
            get
            {
                return _status == HandelStatus.Ready;
            }
        }

        /// <summary>
        /// Are we in mapping mode?
        /// </summary>
        /// <returns>
        /// true if the wrapper is in mapping mode
        /// </returns>
        public bool Mapping
        {
            get
            {
                return _status == HandelStatus.Mapping;
            }
        }

	    /// <summary>
	    /// Is there communication with Handel?
	    /// </summary>
	    public bool Connected
        {
            get
            {
                // Error counts as connected, so Dispose and LoadIniFile still call quaronixExit
                // after a failure.
                return _status != HandelStatus.Stopped;
            }
        }

		/// <summary>
		/// Is this wrapper in a state where the acquisition must be stopped before 
		/// the handel device can be used further?
		/// </summary>
		public bool NeedStopRun
        {
            get
            {
                return _status == HandelStatus.Running
                       || _status == HandelStatus.SpecialRun
                       || _status == HandelStatus.Mapping;
            }
        }
        
        /// <summary>
        /// Get category channels in the current board
        /// </summary>
	    public HandelChannels Channels
        {
            get
            {
                return _channels;
            }
        }

	    /// <summary>
	    ///  Apply acquisition value change to all channels, default one channel
	    /// </summary>
	    public bool ApplyToAll
        {
            get
            {
                return Channels.ApplyToAll;
            }

            set
            {
                Channels.ApplyToAll = value;
            }
        }

	    /// <summary>
        /// Apply changes to all channels of the active module only
	    /// </summary>
	    public bool ApplyToModule
        {
            get
            {
                return _applyToModule;
            }

            set
            {
                _applyToModule = value;
                // The event fires on every assignment, even when the value does not change.
                if (ApplyToModuleUpdated != null) ApplyToModuleUpdated(this, new EventArgs());
            }
        }

        /// <summary>
        /// using api to get the version information
        /// </summary>
        /// <returns>
        /// string: handel library version information
        /// </returns>
        public string GetVersion()
        {
            var versionInfo = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
            // The return code is not checked; the text is whatever the library left in the buffer.
            quaronixGetVersionInfo(QUARONIX_NULL, QUARONIX_NULL, QUARONIX_NULL, versionInfo);
            return versionInfo.ToString();
        }

		/// <summary>
		/// check whether the dll of Handel exists in the path 
		/// </summary>
		/// <returns>
		/// bool: whether exist or not
		/// </returns>
		public static bool IsValidDll()
        {
            // P/Invoke loads handel.dll on the first call into it, so a library that cannot be
            // found surfaces here as DllNotFoundException. Other load errors, such as
            // EntryPointNotFoundException, are not caught.
            try
            {
                var version = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                quaronixGetVersionInfo(0, 0, 0, version);
            }
            catch(DllNotFoundException)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Get FPGA version string of the root channel of the module
		/// </summary>
		public string FirmwareVersion
        {
            get
            {
                // An empty result is not cached, so such boards re-read it on every access.
                if (_firmwareVersion.Length == 0)
	            {
		            _firmwareVersion = GetFirmwareVersion();
	            }
	            return _firmwareVersion;
            }
        }
        
        /// <summary>
        /// Get FPGA version of the current board
        /// </summary>
        /// <returns>
        /// firmware version
        /// </returns>
        private string GetFirmwareVersion()
        {
            string fippiLine = string.Empty;
            // Boards without a firmware file, or a wrapper that cannot talk to the hardware, return
            // empty without opening the file.
            if (!Board.NeedsFdd || !CanTalk)
            {
                return string.Empty;
            }
            string filePath = FddPath;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) 
                return string.Empty;

            using (StreamReader reader = File.OpenText(filePath))
            {
                fippiLine = reader.ReadLine();
            }
            // Only the first line is inspected. Without an $Id: tag the file name without
            // extension is used; a path ending in abc.fdd gives abc.
            if (!fippiLine.Contains("$Id: "))
            {
                return Path.GetFileNameWithoutExtension(filePath);
            }
            // Otherwise the second and third space-separated tokens are joined. Example: "$Id:
            // abc.fdd 1.4 x" gives "abc.fdd 1.4".
            var splits = fippiLine.Split(new[]{ " " }, StringSplitOptions.RemoveEmptyEntries);
            if (splits.Length>1)
            {
                fippiLine = splits[1] + " " + splits[2];
            }
            return fippiLine;
        }

	    /// <summary>
	    /// Get the path to the currently configured fdd file after quaronixInit has been called.
	    /// </summary>
	    public string FddPath
        {
            get
            {
                var szAlias = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                var pFirmware = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                var szFirmwareFil = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                // The firmware set is looked up with the module-relative channel index. Example:
                // module-relative channel 2 reads firmware_set_chan2 of the active module.
                string varString = "firmware_set_chan" + Channels.ToModChan(Channels.ActiveIndex);

                try
                {
                    HandelError.Check(quaronixGetModules_VB(Channels.ActiveModuleIndex, szAlias), null);
                    HandelError.Check(quaronixGetModuleItem(szAlias.ToString(), varString, pFirmware), null);
                    HandelError.Check(quaronixGetFirmwareItem(pFirmware.ToString(), 0, "filename", szFirmwareFil), null);
                }
                catch (HandelException ex)
                {
                    throw new HandelException("Getting firmware path.\r\n" + ex.Message, ex);
                }

                return szFirmwareFil.ToString();
            }
        }

		/// <summary>
		/// Get or set the configuration INI file path, the path set is
		/// also written to the registry
		/// </summary>
		public string IniFile
        {
            get
            {
                return _iniFile;
            }

            set
            {
                _iniFile = value;
                // Setting the path writes it to the registry at once, before any load succeeds.
                SetIniFileRegistry(_iniFile);
            }
        }

        /// <summary>
        /// set ini file path to registry
        /// </summary>
        /// <param name="iniFile">INI file's path</param>
        private static void SetIniFileRegistry(string iniFile)
        {
            SysUtilities.RegStrWrite("Installation", "Ini_Path", iniFile);
        }

	    /// <summary>
	    ///  Are we in a multi-channel module?
	    /// </summary>
	    public bool IsMultiChannel
        {
            get
            {
                // True when the board says so or when more than one channel was counted across all
                // modules.
                return (Board.IsMultiChannel || Channels.Count > 1);
            }
        }

	    /// <summary>
	    /// Save configuration file to quaronix ini
	    /// </summary>
	    public void SaveSystem()
        {
            SaveSystem(IniFile);
        }

	    /// <summary>
	    /// Save configuration file to quaronix ini
	    /// </summary>
	    /// <param name="iniFile">INI file to save the configuration to</param>
	    public void SaveSystem(string iniFile)
        {
            try
            {
                // Boards that don't need it return without saving or logging.
                if (!Board.NeedsSaveIni)
                {
                    return;
                }

                // A null or empty argument falls back to the current IniFile.
                if (iniFile == null || iniFile.Length == 0)
                {
                    iniFile = IniFile;
                }
			    
				HandelError.Check(quaronixSaveSystem("handel_ini", iniFile), null);
			    log.Infof("Saved ini file to {0}", iniFile);
            }
            catch (HandelException ex)
            {
                throw new HandelException(string.Format("Error saving ini file to {0}\r\n{1}", iniFile, ex.Message), ex);
            }
        }

        /// <summary>
        /// Start communication to the DXP device through Handel
        /// </summary>
        public void StartSystem()
        {
            // Statuses cached from an earlier session are dropped, so ResetStatus cannot restore
            // them after a restart.
            _cachedStatus.Clear();
            // Startingup is not an I/O status, so this succeeds even from Stopped or Error.
            SetStatus(HandelStatus.Startingup);
            try
            {
				MetricTimerStart();
                HandelError.Check(quaronixStartSystem(), null);
	            log.Info("System started successfully.");
				SetStatus(HandelStatus.Ready);
	        }
			catch (HandelException)
            {
                // A failed start calls quaronixExit and leaves the wrapper Stopped before
                // rethrowing, so Connected is false afterwards.
                quaronixExit();
                SetStatus(HandelStatus.Stopped);
				throw;
            }
			finally
			{
				MetricTimerStop();
			}
		}

		/// <summary>
		/// Stop all the operation on the DXP device, stop run if it is running 
		/// and release the memory taken by this object
		/// </summary>
		public void StopHandel()
		{
			// Every status except Stopped, Ready and Error, including Busy and Switching, is
			// stopped first. quaronixExit is called even when already Stopped.
			if (_status != HandelStatus.Stopped && _status != HandelStatus.Ready && _status != HandelStatus.Error) StopRun();
			quaronixExit();
			SetStatus(HandelStatus.Stopped);
		}

	    /// <summary>
	    ///  load ini file, start system and log the system
	    /// </summary>
	    /// <param name="iniFile">INI file to load</param>
	    /// <param name="logFile">log file path name</param>
	    /// <param name="loggingLevel">initialize logging during startup</param>
	    public void InitializeHandel(string iniFile, string logFile, int loggingLevel = QUARONIX_MD_DEBUG)
	    {
		    LoadIniFile(iniFile, logFile, loggingLevel);
		    StartSystem();
	    }

	    /// <summary>
        /// Load INI file into Handel engine
        /// </summary>
        /// <param name="iniFile">INI file to load</param>
        public void LoadIniFile(string iniFile)
        {
            LoadIniFile(iniFile, LogFileHelper.HandelLogFile);
        }

        /// <summary>
        /// Load INI file into Handel engine
        /// </summary>
        /// <param name="iniFile">INI file to load</param>
        /// <param name="logFile">log file path name</param>
        /// <param name="loggingLevel">initialize logging during startup</param>
        private void LoadIniFile(string iniFile, string logFile, int loggingLevel = QUARONIX_MD_DEBUG)
		{
			// Initialize Handel
			if (Connected)
			{
				// A connected session is shut down completely, because the library is initialised
				// again from the new file below.
				StopHandel();
			}

			// set log level as desired
			HandelError.Check(quaronixSetLogLevel(loggingLevel), null);
			// Logging is configured before quaronixInit, so messages from loading the file go to
			// logFile.
			HandelError.Check(quaronixSetLogOutput(logFile), null);

			// Initialize variables
			_board = null;
			// Everything cached from the previous configuration is dropped and re-read lazily for
			// the new one. _iniFile is cleared through the field, not the property, so the
			// registry keeps its value until a new path is set.
			_detectorType = null;
			_mappingMode = null;
			_firmwareVersion = string.Empty;
			_iniFile = string.Empty;

            // Check ini file
            if (string.IsNullOrEmpty(iniFile))
            {
                // An empty argument falls back to the path last stored in the registry. With none
                // there, an IniFileException is thrown before the library is touched.
                var iniDir = SysUtilities.RegStrRead("Installation", "Ini_Path");
                if (string.IsNullOrEmpty(iniDir))
                {
                    throw new IniFileException("No configuration file specified in the registry. This is probably your first time running ProSpect.");
                }
                IniFile = iniDir; //this sets registry::Ini_Path
            }
            else
            {
                IniFile = iniFile;
            }

            try
            {
                // The file is parsed before quaronixInit, so the board type is available for the
                // error message below.
                _board = IniFileHelper.ReadIniFile(IniFile);

                // Initialize Handel
                HandelError.Check(quaronixInit(IniFile), null);
                SetIniFileRegistry(IniFile); //bugfix when load a wrong ini, registry is still modified during Handel Init

				// Count channels
				CountChannels();
			}
			catch (IniFileException e)
			{
			    // When parsing failed before the board type was known, a placeholder type is set
			    // before rethrowing.
			    e.BoardType = e.BoardType ?? "Unknown board type";
				throw;
			}
		    catch (HandelException e)
			{
			    throw new HandelException(
			        string.Format("{0}\r\nFailed to load Handel configuration file {1} with module type {2}",
			                      e.Message, iniFile, _board.Type), e);
			}
		}

	    /// <summary>
	    /// Update the Handel suppress list 
	    /// </summary>
	    public bool SuppressLogging
        {
            set
            {
                try
                {
                    if (value)
					{
                        quaronixSuppressLogOutput();
                    }
					else
					{
                        quaronixEnableLogOutput();
                    }
                }
                catch (HandelException ex)
                {
                    throw new HandelException("Setting suppress log.\r\n" + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// set the current status of wrapper
        /// </summary>
        /// <param name="newStatus">the new status of wrapper</param>
        /// <param name="cacheStatus">if cache the current status</param>
        /// <exception cref="HandelException">thrown if the reentering or not allowed status</exception>
        private void SetStatus(HandelStatus newStatus, bool cacheStatus)
        {
            // Every status change goes through here. Entering an I/O status (Busy, Mapping,
            // SpecialRun, Running or Switching) is refused in two cases: the wrapper is already in
            // that same status, or it is Stopped or Error. A nested call of the same kind
            // therefore fails before it reaches the library. Non-I/O statuses such as Startingup,
            // Ready and Stopped are always accepted.
            HandelStatus oldStatus = _status;
            // _threadLock is static and Monitor locks are re-entrant. Callers such as GetRunData
            // that already hold it can still change status here on the same thread.
            lock (_threadLock)
            {
                // Busy to Busy counts as re-entry even when the two operations differ. Code that
                // is already inside a Busy section must not call another member that pushes Busy.
                if (oldStatus == newStatus && IsStatusNeedIO(newStatus))
                {
                    throw new HandelException("Re-entering an IO call.");
                }

				if ((oldStatus == HandelStatus.Stopped || oldStatus == HandelStatus.Error) && IsStatusNeedIO(newStatus))
				{
					throw new HandelException("System is not started for this call.");
				}

                // The I/O thread priority is raised on entering any I/O status. It is lowered only
                // when moving from an I/O status to a non-I/O one, so going from Running to Busy
                // leaves it high.
                if (IsStatusNeedIO(newStatus) && ManageIOPriority)
                {
                    quaronixSetIOPriority(QUARONIX_MD_IO_PRI_HIGH);
                }
                else if (IsStatusNeedIO(oldStatus) && ManageIOPriority)
                {
                    quaronixSetIOPriority(QUARONIX_MD_IO_PRI_NORMAL);
                }
                
                // The status being left is pushed so a later ResetStatus can return to it. Each
                // push must be matched by exactly one ResetStatus, or a later pop restores the
                // wrong status.
                if (cacheStatus)
                {
                    _cachedStatus.Push(_status);
                }

                _status = newStatus;
                // The event is raised while _threadLock is held, on the caller's thread. A handler
                // that waits on another thread needing this lock would block it.
                OnStatusChange(new HandelStatusChangeEventArgs(_status, oldStatus));
            }
        }
        
        /// <summary>
        /// set the current status of wrapper
        /// </summary>
        /// <param name="newStatus">the new status of wrapper</param>
        private void SetStatus(HandelStatus newStatus)
        {
            SetStatus(newStatus, false);
        }

        /// <summary>
        /// set status according the stack cached last 
        /// </summary>
        private void ResetStatus()
        {
            // With an empty stack the status is left unchanged. This happens after StartSystem
            // cleared the stack, or when nothing was cached.
            if (_cachedStatus.Count == 0)
            {
                return;
            }
            // Restoring goes through SetStatus, so the I/O priority follows the usual rule.
            // Returning from Busy to Running keeps it high; returning from Busy to Ready lowers
            // it.
            HandelStatus cachedStatus = _cachedStatus.Pop();
            SetStatus(cachedStatus, false);
        }

		/// <summary>
		/// set the status as the specific status 
		/// </summary>
		/// <param name="status">new status</param>
		private void ResetStatus(HandelStatus status)
		{
			// Discards the cached status instead of restoring it and forces the given one, usually
			// Error after a failed hardware call. With an empty stack it only sets the status.
			if (_cachedStatus.Count > 0)
			{
				_cachedStatus.Pop();
			}
			SetStatus(status, false);
		}

        /// <summary>
        ///  clear all the cached status
        /// </summary>
        private void ClearStatusStack()
        {
            _cachedStatus.Clear();
        }
        
        /// <summary>
        /// check whether this status required IO operation
        /// </summary>
        /// <param name="status">HandelStatus </param>
        /// <returns>whether need io operation</returns>
        private static bool IsStatusNeedIO(HandelStatus status)
		{
	        // The statuses SetStatus treats as I/O. The same list drives both the re-entry guard
	        // and the I/O priority switch, so adding a status here changes both.
	        switch (status)
	        {
				case HandelStatus.Busy:
				case HandelStatus.Mapping:
				case HandelStatus.SpecialRun:
				case HandelStatus.Running:
				case HandelStatus.Switching:
					return true;
				default:
			        return false;
	        }
		}

		#endregion //end of property

		#region wrapper functions
        
        /// <summary>
        /// Perform a gain calibration on the currently selected channel of the detector using the given scale factor
        /// </summary>
        /// <param name="scaleFactor">the scale factor</param>
        public void GainCalibrate(double scaleFactor)
        {
			GainCalibrate(scaleFactor, _channels.ActiveIndex, GainCalibration.AnalogGain);
		}

		/// <summary>
		/// Perform a gain calibration on the given channel of the detector using the given scale factor and calibration type
		/// </summary>
		/// <param name="scaleFactor">the scale factor</param>
		/// <param name="channelIndex">zero based index</param>
		/// <param name="calibrateType">the calibration type</param>
		/// <exception cref="HandelException">thrown if general handel error occurred</exception>
		public void GainCalibrate(double scaleFactor, int channelIndex, GainCalibration calibrateType)
        {
			//function context
			bool oldRunning = (_status == HandelStatus.Running);
			//acquisition in process and acquisition should be restarted
			int channel = Channels.Alias(channelIndex);

			// check for out of range input.....
			if ((0.01 >= scaleFactor) || (scaleFactor > 100.0))
			{
				// The range excludes 0.01 and includes 100: 0.01 throws, while 0.0101 and 100
				// pass. This check runs before any status change.
				throw new HandelException("GainCalibrate scale factor " + scaleFactor.ToString("0.0000") + " is out of range (0.01 - 100).");
			}

			try
            {
				// Verify that the system is setup properly before making the calls
				// to Handel
				if (!Ready && !oldRunning)
				{
					// Only Ready or Running is accepted. Mapping, SpecialRun and Busy are refused
					// here.
					throw new HandelException("GainCalibrate device is busy.");
				}

				// Busy is pushed over Ready or Running and popped in the finally block, so a
				// calibration made during a run ends back in Running.
				SetStatus(HandelStatus.Busy, true);

                // Clear any data that is left in the run data files
                // Stop the run, maybe, so that we can get accurate data
                if (oldRunning)
                {
                    // A running acquisition is stopped on every module before the gain operation.
                    // It is restarted afterwards with clearMCA 0, which keeps the data collected
                    // so far.
                    Channels.DoEachModule(chan =>
                    {
                        HandelError.Check(quaronixStopRun(_channels.Alias(chan)), null);
                    });
				}

				// Set the scaler factor and calibrate the peaking time.
				switch(calibrateType)
				{
					// scaleFactor is passed by reference, so the library may rewrite it, and the
					// log and error text show the value after the call. A calibration type not
					// listed here skips the gain operation but still applies.
					case GainCalibration.DigitalGain:
						HandelError.Check(quaronixGainOperation(channel, "scale_digital_gain", ref scaleFactor), null);
						break;
					case GainCalibration.AnalogGain:
						HandelError.Check(quaronixGainOperation(channel, "calibrate", ref scaleFactor), null);
						break;
					case GainCalibration.GainTrim:
						HandelError.Check(quaronixGainOperation(channel, "calibrate_gain_trim", ref scaleFactor), null);
						break;
					case GainCalibration.AdjustPercentRule:
						HandelError.Check(quaronixGainOperation(channel, "adjust_percent_rule", ref scaleFactor), null);
						break;
				}
								
				// send this to the hardware
				int value = 0;
                // apply is sent to the calibrated channel alone, even when every module was
                // stopped above.
                HandelError.Check(quaronixBoardOperation(channel, "apply", ref value), null);

				log.Infof("Gain calibrate to scalefactor {0:0.0000}", scaleFactor);
                
                // Start it back up if we stopped it
                if (oldRunning)
                {
                    Channels.DoEachModule(chan =>
                    {
                        HandelError.Check(quaronixStartRun(_channels.Alias(chan), 0), null);
                    });
                }

            }
            catch (HandelException ex)
			{
				throw new HandelException("Error calibrating gain to scalefactor " + scaleFactor.ToString("0.0000") + "\r\n" + ex.Message, ex);
			}
			finally
			{
				ResetStatus();
			}

		    // This is raised only on success; any failure throws before reaching here.
		    if (GainCalibrated != null) GainCalibrated(this, new HandelGainCalibratedEventArgs(calibrateType));
		}


	    /// <summary>
	    /// Get the acquisition value of the given acquisition name from Handel software and 
	    /// each value change will fire a specific event to connector of Handel
	    /// </summary>
	    /// <param name="acqName">The name of the acquisition value</param>
	    /// <param name="notFound">Whether the value is not found</param>
	    /// <returns>the acquisition value</returns>
	    public double GetAcquisitionValue(string acqName, ref bool notFound)
        {
            return GetAcquisitionValue(_channels.ActiveIndex, acqName, ref notFound);
        }


		/// <summary>
		/// Get the acquisition value of the given acquisition name from Handel software
		/// </summary>
		/// <param name="acqName">The name of the acquisition value</param>
		/// <returns>the acquisition value</returns>
		public double GetAcquisitionValue(string acqName)
        {
            bool notFound = false;
            return GetAcquisitionValue(acqName, ref notFound);
        }

		/// <summary>
		/// Get the acquisition value of the given acquisition name in the specified channel 
		/// from Handel software
		/// </summary>
		/// <param name="channelIndex">the index of the channel to query</param>
		/// <param name="acqName">the name of the acquisition value</param>
		/// <param name="notFound">whether the value is not found</param>
		/// <returns>the acquisition value</returns>
		public double GetAcquisitionValue(int channelIndex, string acqName, ref bool notFound)
		{
			double acqValue = 0;
            // notFound is cleared on entry, so one flag can be reused for successive lookups.
            notFound = false;
            try
            {
                HandelError.Check(quaronixGetAcquisitionValues(_channels.Alias(channelIndex), acqName, ref acqValue), null);
	            
				// Only fire if it is the active channel
	            if (channelIndex == Channels.ActiveIndex)
	            {
					// Reads of other channels notify no listeners. isSet stays false because
					// nothing was written.
					OnAcqValUpdate(acqName, acqValue);
				}
			}
            catch (HandelException e)
            {
                // Only certain failed or not found errors are valid, so make sure those are handled okay
                // "Firmware done failed", "Gets for soft values are invalid", "Couldn't determine firmware max order"
                if (e.ErrorCode == HandelError.QUARONIX_NOT_FOUND 
                    || e.ErrorCode == HandelError.QUARONIX_UNKNOWN_VALUE 
                    || e.ErrorCode == HandelError.QUARONIX_NOSUPPORT_VALUE 
                    || e.ErrorCode == HandelError.QUARONIX_BAD_NAME)
                {
                    // These codes make the method return 0 with notFound set instead of throwing.
                    // Callers that don't pass the flag cannot tell a missing value from a real 0.
                    notFound = true;
                }
                else
                {
                    throw new HandelException("Getting acquisition value of " + acqName + "\r\n" + e.Message, e);
                }
            }

            return acqValue;
		}
        
        /// <summary>
        /// This function removes acquisition value of the current channel
        /// that has been set by the software, not the user directly.
        /// </summary>
        /// <param name="acqName">the name of acquisition value</param>
        /// <exception cref="HandelException">thrown if this cannot be completed.</exception>
        public void RemoveAcquisitionValue(string acqName)
        {
            try
            {
                HandelError.Check(quaronixRemoveAcquisitionValues(_channels.ActiveAlias, acqName), null);
                log.Debugf("Removed acquisition value {0}", acqName);
            }
            catch (HandelException exception)
            {
                // "Firmware Done Failed" and "Gets for soft values are invalid" errors are okay.
                if (exception.ErrorCode != HandelError.QUARONIX_NOT_FOUND && exception.ErrorCode != HandelError.QUARONIX_UNKNOWN_VALUE)
                {
                    throw new HandelException("Removing acquisition value of " + acqName + "\r\n" + exception.Message, exception);
                }
            }
		}

		/// <summary>
		/// Set the acquisition value to the board and do the apply action before returning.
		/// </summary>
		/// <param name="acqName">the name of the acquisition</param>
		/// <param name="acqValue">the value of new acquisition value</param>
		public void SetAcquisitionValue(string acqName, ref double acqValue)
        {
            SetAcquisitionValue(acqName, ref acqValue, true);
        }

	    /// <summary>
	    ///  Set the acquisition value to the board w/o applying the value
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel in the handel channel array</param>
	    /// <param name="acqName">the name of the acquisition</param>
	    /// <param name="acqValue">the value of the acquisition</param>
	    /// <param name="doApply">Do we want to send it to the board?</param>
	    public void SetAcquisitionValue(int channelIndex, string acqName, ref double acqValue, bool doApply)
        {
            try
            {
		        int value = 0;
				// Busy is pushed, so this throws when the wrapper is already Busy, Stopped or
				// Error.
				SetStatus(HandelStatus.Busy, true);

                // Handel will mask out channels in multi-channel modules that are not the
                // root channel. This step will override that feature in Handel.
                HandelError.Check(quaronixSetAcquisitionValues(Channels.Alias(channelIndex), acqName, ref acqValue), null);

				if (doApply)
				{
					HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref value), null);
				}

				// The status is restored before the event, so handlers find the wrapper back in
				// its earlier status.
				ResetStatus();

				// Only writes to the active channel are announced, with the value the library
				// wrote back.
				if (channelIndex == Channels.ActiveIndex)
				{
					OnAcqValUpdate(acqName, acqValue, true); // acquisition value has been wrote to handel
				}
		    }
            catch (HandelException ex)
            {
                ResetStatus();
                throw new HandelException("Setting acquisition value " + acqName + "\r\n" + ex.Message, ex);
            }

		}
        
        /// <summary>
		/// Set an acquisition value on the active channel or all channels depending on the apply to all setting
		/// and do <b>not</b> re-apply the changes to the DSP automatically.  The <b>ApplyToAll</b> property
		/// determines whether the value is set on the active or all channels.  The <b>ApplyToModule</b> property
        /// determines whether to apply to all channels in the Module only
        /// </summary>
        /// <param name="acqName">the name of the acquisition value to set</param>
        /// <param name="acqValue">the value of the acquisition value to set</param>
        /// <param name="doApply">if apply to the board, should be true in most cases.</param>
        /// <exception cref="HandelException">thrown if error setting the value supplemented with a general error message describing what the calling method was trying to do</exception>
        public void SetAcquisitionValue(string acqName, ref double acqValue, bool doApply)
        {
            try
            {
				SetStatus(HandelStatus.Busy, true);
		        int value = 0;
		        
		        // ApplyToModule without ApplyToAll falls through to the single-channel branch.
		        if (ApplyToModule && ApplyToAll)
		        {
			        for (int chan = _channels.FirstChannelInModule(); chan != -1 && _channels.ActiveModuleIndex == Channels.ModuleIndex(chan); chan = _channels.Next(chan))
			        {
				        HandelError.Check(quaronixSetAcquisitionValues(chan, acqName, ref acqValue), null);
			        }
			        
			        if (doApply)
			        {
                        HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref value), null);
			        }
		        }
		        else if (ApplyToAll)
		        {
                    // QUARONIX_ALL_CHANNELS (-1) sets every channel in one call; apply is then
                    // sent once per module.
                    HandelError.Check(quaronixSetAcquisitionValues(QUARONIX_ALL_CHANNELS, acqName, ref acqValue), null);

			        if (doApply)
			        {
				        Channels.DoEachModule(channel => HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), "apply", ref value), null));
			        }
		        }
		        else
		        {
					HandelError.Check(quaronixSetAcquisitionValues(_channels.ActiveAlias, acqName, ref acqValue), null);
					// In the single-channel branch, peaking_time and preamp_type are also copied
					// to the module's other enabled channels before apply.
					SetFilterParamPerFippi(acqName, acqValue);

					if (doApply)
					{
				        HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref value), null);
					}
		        }

                log.Infof("Set acquisition value {0} of channel {1} to {2}", acqName, _channels.ActiveAlias, acqValue);

		        ResetStatus();
		        // acqValue is passed by reference, so the event and the caller see the value as
		        // the last set call left it.
		        OnAcqValUpdate(acqName, acqValue, true); // acquisition value has been wrote to handel
		    }
            catch (HandelException ex)
            {
                ResetStatus();
                throw new HandelException("Setting acquisition value " + acqName + "\r\n" + ex.Message, ex);
            }
		}

	    /// <summary>
	    /// Set parameter to all other channel (other than active channel), if it is a per-fippi filter parameter (not per channel)
	    /// </summary>
	    /// <param name="acqName">of acquisition value to set</param>
	    /// <param name="acqValue">the value to set</param>
	    private void SetFilterParamPerFippi(string acqName, double acqValue)
	    {
			// Only peaking_time and preamp_type are copied, and only on multi-channel setups.
			// Every other name sets the active channel alone.
			if (IsMultiChannel && (acqName == "peaking_time" || acqName == "preamp_type"))
		    {
				// The loop runs from the module's first channel through LastChannelInModule
				// inclusive. A -1 from FirstChannelInModule ends it at once.
				for (int chan = _channels.FirstChannelInModule(); chan <= _channels.LastChannelInModule; chan++)
				{
					if (chan == -1) break;
					// The caller has already set the active channel, and disabled channels are
					// skipped.
					if (chan != _channels.ActiveIndex && _channels.IsEnabled(chan))
				    {
					    HandelError.Check(quaronixSetAcquisitionValues(_channels.Alias(chan), acqName, ref acqValue), null);
				    }
			    }
			}
	    }

	    /// <summary>
	    /// Calculate the digital filter timing values of the active channel
	    /// </summary>
	    /// <returns>the filter parameters</returns>
	    public FilterParams GetFilterParameters()
	    {
		    // All values come from the active channel. The offsets and baseline times are
		    // parameter counts multiplied by ClockTick, so they share ClockTick's unit.
		    var filter = new FilterParams();
		    try
		    {
			    int slowLength = GetParameter("SLOWLEN");
			    int slowGap = GetParameter("SLOWGAP");
			    int peakSample = GetParameter("PEAKSAM");
			    int peakInterval = GetParameter("PEAKINT");
			    filter.Decimation = GetParameter("DECIMATION");

			    bool notFound = false;
			    // baseline_factor is truncated to a whole number before it is used as an exponent.
			    // A not-found result switches the baseline values off; the value is then 0 and
			    // unused.
			    double baselineFactor = (int)GetAcquisitionValue("baseline_factor", ref notFound);
			    filter.EnableBaselineFilter = !notFound;
			    // GetAcquisitionValue clears notFound on entry, so this result does not inherit
			    // the baseline lookup's.
			    GetAcquisitionValue("peak_mode", ref notFound);
			    filter.EnablePeakMode = !notFound;

			    if (Board.SupportsClockSpeed)
			    {
				    // ClockTick is 2^Decimation divided by clock_speed. Example: decimation 2 and
				    // clock_speed 40 give 4 / 40 = 0.1.
				    filter.ClockTick = Math.Pow(2.0, filter.Decimation) / GetAcquisitionValue("clock_speed");
			    }
			    else
			    {
				    double sysMicroSec = GetParameter("SYSMICROSEC");
				    // A zero SYSMICROSEC would make 1.0 / 0 yield infinity rather than throw, so
				    // it is rejected explicitly.
				    if (sysMicroSec == 0)
				    {
					    throw new HandelException("Can't find SYSMICROSEC.");
				    }
				    // This has the same form as the branch above: 2^Decimation / SYSMICROSEC.
				    // Example: SYSMICROSEC 20 with decimation 0 gives 0.05.
				    filter.ClockTick = 1.0 / sysMicroSec * Math.Pow(2.0, filter.Decimation);
			    }

			    // Example with ClockTick 0.1, SLOWLEN 20, SLOWGAP 5, PEAKINT 30 and PEAKSAM 22:
			    // PeakIntOffset = (30 - 20 - 5) * 0.1 = 0.5 and PeakSamOffset = (20 + 5 - 22) *
			    // 0.1 = 0.3. The subtraction is done in int, so a PEAKINT below SLOWLEN + SLOWGAP
			    // gives a negative offset.
			    filter.PeakIntOffset = (peakInterval - slowLength - slowGap) * filter.ClockTick;
			    filter.PeakSamOffset = (slowLength + slowGap - peakSample) * filter.ClockTick;

			    if (filter.EnableBaselineFilter)
			    {
				    // Both lengths are divided by 2^(baseline_factor + 1). Example: SLOWLEN 20,
				    // SLOWGAP 5, ClockTick 0.1 and factor 2 give 20 * 0.1 / 8 = 0.25 and 5 * 0.1 /
				    // 8 = 0.0625.
				    filter.BaselinePeaking = slowLength * filter.ClockTick / Math.Pow(2.0, baselineFactor + 1.0);
				    filter.BaselineGap = slowGap * filter.ClockTick / Math.Pow(2.0, baselineFactor + 1.0);
			    }
			    return filter;
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Get filter parameter. \r\n" + ex.Message, ex);
		    }
	    }

	    /// <summary>
	    /// Clear the run preset of all channels
	    /// </summary>
	    public void ClearRunPreset()
	    {
		    double presetVal = 0;
		    // Type 0 with value 0 clears every channel; GetBaselineHistory treats type 0 as no
		    // preset.
		    SetRunPresetVal(0, ref presetVal);
	    }

	    /// <summary>
	    /// Set the run preset type and value on all channels
	    /// </summary>
	    /// <param name="presetType">the preset type</param>
	    /// <param name="presetVal">the preset value, updated with the value accepted by Handel</param>
	    public void SetRunPresetVal(int presetType, ref double presetVal)
	    {
		    // The same type and value are written to every channel, not just the active one.
		    double presetTypeValue = presetType;
		    double value = presetVal;
		    try
		    {
			    _channels.DoEachChannel(channel =>
			    {
				    // value is passed by reference and reused, so each channel receives whatever
				    // the previous call left in it. presetVal ends as what the last channel's call
				    // returned.
				    HandelError.Check(quaronixSetAcquisitionValues(_channels.Alias(channel), "preset_type", ref presetTypeValue), null);
				    HandelError.Check(quaronixSetAcquisitionValues(_channels.Alias(channel), "preset_value", ref value), null);
			    });
			    presetVal = value;
			    log.Infof("Set preset {0} to {1:0.00}", presetType, presetVal);
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Setting preset " + presetType + " to " + presetVal.ToString("#.00") + "\r\n" + ex.Message, ex);
		    }
	    }

	    /// <summary>
	    /// Get the run preset type and value of the active channel
	    /// </summary>
	    /// <param name="presetType">the preset type</param>
	    /// <param name="presetVal">the preset value</param>
	    public void GetRunPresetVal(ref int presetType, ref double presetVal)
	    {
		    bool notFound = false;
		    // Each call clears notFound first, so only the preset_value lookup decides whether
		    // this throws.
		    presetType = (int)GetAcquisitionValue("preset_type", ref notFound);
		    presetVal = GetAcquisitionValue("preset_value", ref notFound);
		    log.Debugf("Preset {0} = {1:0.00}", presetType, presetVal);
		    if (notFound)
		    {
			    throw new HandelException("Preset type is not found: " + presetType);
		    }
	    }

	    /// <summary>
	    /// Stop the run on all modules, going to the error status if this fails
	    /// </summary>
	    public void StopRun()
	    {
		    try
		    {
			    // Any stop failure puts the wrapper in Error and is not rethrown. The log line
			    // below is written either way.
			    StopRun(true);
		    }
		    catch (HandelException)
		    {
			    SetStatus(HandelStatus.Error);
		    }
		    log.Info("Run stopped on all modules");
	    }

	    /// <summary>
	    /// Stop the run on all modules
	    /// </summary>
	    /// <param name="raiseEvent">whether to raise errors and the run stopped event</param>
	    private void StopRun(bool raiseEvent)
	    {
		    // When Stopped nothing is sent, so calling this before StartSystem does nothing.
		    if (!Connected) return;

		    // An Error status survives the stop: the status only returns to Ready when it was not
		    // Error on entry.
		    bool wasError = _status == HandelStatus.Error;
		    MetricTimerStart();
		    // One stop call is made per module, stepping with NextModule.
		    for (int channel = Channels.First; channel != -1; channel = _channels.NextModule(channel))
		    {
			    try
			    {
				    HandelError.Check(quaronixStopRun(_channels.Alias(channel)), null);
			    }
			    catch (HandelException ex)
			    {
				    // With raiseEvent false, failures are ignored and the loop continues. With
				    // true, the first failure leaves the method, skipping the status change and
				    // RunStopped.
				    if (raiseEvent)
				    {
					    throw new HandelException("Stopping run of channel " + channel + ".\r\n" + ex.Message, ex);
				    }
			    }
		    }
		    MetricTimerStop();

		    if (!wasError)
		    {
			    SetStatus(HandelStatus.Ready);
		    }
		    if (raiseEvent)
		    {
			    OnRunStop();
		    }
	    }

	    /// <summary>
	    /// Start the run on all modules
	    /// </summary>
	    /// <param name="resumeRun">whether to resume the run</param>
	    /// <param name="isMapping">whether this is a mapping run</param>
	    private void StartRun(bool resumeRun, bool isMapping)
	    {
		    int resume = resumeRun ? 1 : 0;
		    try
		    {
			    // RunStarted is raised before anything reaches the library, so listeners see it
			    // even when the start then fails. The failure path raises RunStopped through
			    // StopRun().
			    OnRunStart();
			    MetricTimerStart();
			    log.Infof("Starting run for {0} modules.", _channels.NumberModules);
			    // The status is set before the per-module starts. Starting again without stopping
			    // throws re-entry here, because Running to Running is refused.
			    SetStatus(isMapping ? HandelStatus.Mapping : HandelStatus.Running);
			    Channels.DoEachModule(channel => HandelError.Check(quaronixStartRun(Channels.Alias(channel), resume), null));
			    MetricTimerStop();
		    }
		    catch (HandelException ex)
		    {
			    // A failed start stops every module. StopRun() never throws and may leave the
			    // status at Error.
			    StopRun();
			    throw new HandelException("Starting run. " + ex.Message, ex);
		    }
	    }

	    /// <summary>
	    /// Start a mapping run
	    /// </summary>
	    public void StartMapping()
	    {
		    StartRun(false, true);
	    }

	    /// <summary>
	    /// Start an acquisition run
	    /// </summary>
	    /// <param name="resumeRun">whether to resume the run</param>
	    public void StartRun(bool resumeRun)
	    {
		    StartRun(resumeRun, false);
	    }

	    /// <summary>
	    /// Start a new acquisition run
	    /// </summary>
	    public void StartRun()
	    {
		    StartRun(false);
	    }

	    /// <summary>
	    /// Get the MCA spectrum of the active channel
	    /// </summary>
	    /// <param name="mcaData">the spectrum data</param>
	    public void GetMCAData(ref uint[] mcaData)
	    {
		    GetMCAData(ref mcaData, _channels.ActiveIndex);
	    }

	    /// <summary>
	    /// Get an array of run data of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to query</param>
	    /// <param name="rundataName">name of the run data</param>
	    /// <param name="rundataValue">storage for the run data</param>
	    public void GetRunData(int channelIndex, string rundataName, ref uint[] rundataValue)
	    {
		    lock (_threadLock)
		    {
			    try
			    {
				    // The lock is taken before Busy is pushed, so reads from other threads wait
				    // instead of failing on re-entry. A caller already Busy on this thread still
				    // fails.
				    SetStatus(HandelStatus.Busy, true);
				    HandelError.Check(quaronixGetRunData(Channels.Alias(channelIndex), rundataName, rundataValue), null);
			    }
			    catch (HandelException ex)
			    {
				    // The rethrown exception keeps the error code but not the inner exception.
				    throw new HandelException("Getting run data " + rundataName + " for channel " + channelIndex + ".\r\n" + ex.Message, ex.ErrorCode);
			    }
			    finally
			    {
				    ResetStatus();
			    }
		    }
	    }

	    /// <summary>
	    /// Get an integer run data value of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to query</param>
	    /// <param name="rundataName">name of the run data</param>
	    /// <param name="rundataValue">the run data value</param>
	    public void GetRunData(int channelIndex, string rundataName, out int rundataValue)
	    {
		    rundataValue = 0;
		    lock (_threadLock)
		    {
			    try
			    {
				    SetStatus(HandelStatus.Busy, true);
				    HandelError.Check(quaronixGetRunData(Channels.Alias(channelIndex), rundataName, ref rundataValue), null);
			    }
			    catch (HandelException ex)
			    {
				    throw new HandelException("Getting run data " + rundataName + " for channel " + Channels.Alias(channelIndex) + ".\r\n" + ex.Message, ex.ErrorCode);
			    }
			    finally
			    {
				    ResetStatus();
			    }
		    }
	    }

	    /// <summary>
	    /// Get the MCA spectrum of the given channel, retrying a few times when the readout fails
	    /// </summary>
	    /// <param name="mcaData">the spectrum data</param>
	    /// <param name="channelIndex">Index of the channel to read</param>
	    public void GetMCAData(ref uint[] mcaData, int channelIndex)
	    {
		    // The length is asked for the channel that is read, on every read: channels may have
		    // different numbers of bins, and a channel's number may change between reads.
		    int mcaLength = GetMCALength(Channels.Alias(channelIndex));

		    // The lock is held through all retries and their sleeps, so other locked members can
		    // wait up to about half a second.
		    lock (_threadLock)
		    {
			    try
			    {
				    SetStatus(HandelStatus.Busy, true);
				    // The caller's array is replaced by a new one of the channel's length on every
				    // call, not filled in place.
				    mcaData = new uint[mcaLength];
				    // Code 691 is neither retried nor logged as a readout failure. Any other
				    // failing code gets up to five more reads, 100 ms apart. Example: three
				    // failures then a success mean four reads and about 300 ms of sleeping. Six
				    // failures in a row give up after roughly 500 ms.
				    int status = quaronixGetRunData(Channels.Alias(channelIndex), "mca", mcaData);
				    if (status != HandelError.QUARONIX_NO_SPECTRUM && !HandelError.IsSuccess(status))
				    {
					    for (int retry = 0; !HandelError.IsSuccess(status) && retry < 5; retry++)
					    {
						    log.Errorf("Readout failed with error code {0}, retrying.", status);
						    Thread.Sleep(100);
						    status = quaronixGetRunData(Channels.Alias(channelIndex), "mca", mcaData);
					    }

					    if (!HandelError.IsSuccess(status))
					    {
						    log.Errorf("Readout failed with error code {0}, max number of retries reached.", status);
					    }
					    else
					    {
						    log.Info("Readout retry succeeded.");
					    }
				    }
				    // The final code is still checked, so a readout that never succeeded is
				    // reported through the catch below.
				    HandelError.Check(status, null);
				    // The status is restored before McaDataUpdated is raised, so handlers can call
				    // back into the wrapper without hitting the Busy re-entry guard.
				    ResetStatus();

				    if (McaDataUpdated != null) McaDataUpdated(this, null);
			    }
			    catch (HandelException ex)
			    {
				    // A 691 is swallowed: the status is restored and the method returns with
				    // whatever the buffer holds. Any other failure drops the cached status, leaves
				    // the wrapper in Error and rethrows. The rethrow keeps only the error code,
				    // not the inner exception.
				    if (ex.ErrorCode == HandelError.QUARONIX_NO_SPECTRUM)
				    {
					    ResetStatus();
				    }
				    else
				    {
					    ResetStatus(HandelStatus.Error);
					    throw new HandelException("Getting rundata.\r\n" + ex.Message, ex.ErrorCode);
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Get the statistics of the active channel
	    /// </summary>
	    /// <param name="statVals">the statistics values</param>
	    public void GetStatistics(ref double[] statVals)
	    {
		    // Its length is the number of HandelStatistics members; the array is replaced again
		    // below with one of the same length.
		    statVals = new double[Enum.GetValues(typeof(HandelStatistics)).Length];
		    try
		    {
			    SetStatus(HandelStatus.Busy, true);
			    int statCount = Enum.GetValues(typeof(HandelStatistics)).Length;
			    // The module-wide read is treated as NumberChanPerModule blocks of statCount
			    // values each, one block per channel.
			    var moduleStats = new double[_channels.NumberChanPerModule * statCount];
			    HandelError.Check(quaronixGetRunData(_channels.ActiveAlias, "module_statistics_2", moduleStats), null);
			    // % and * share precedence and bind left to right, so this is (ActiveIndex %
			    // NumberChanPerModule) * statCount. Example: 4 channels per module, 9 statistics
			    // and active index 6 give block 2 and offset 18, copying elements 18 to 26.
			    int offset = _channels.ActiveIndex % _channels.NumberChanPerModule * statCount;
			    statVals = new double[statCount];
			    Array.Copy(moduleStats, offset, statVals, 0, statCount);
		    }
		    catch (HandelException ex)
		    {
			    ResetStatus(HandelStatus.Error);
			    throw new HandelException("Getting statistics \r\n" + ex.Message, ex);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Do a special run on the active channel
	    /// </summary>
	    /// <param name="specialRunType">name of the special run</param>
	    /// <param name="info">special run information</param>
	    /// <param name="startRun">whether the special run keeps running</param>
	    public void DoSpecialRun(string specialRunType, double[] info, bool startRun)
	    {
		    try
		    {
			    // With startRun the wrapper stays in SpecialRun after returning until something
			    // such as StopRun moves it on. Without startRun the status is set to Ready and
			    // nothing is cached.
			    if (startRun)
			    {
				    SetStatus(HandelStatus.SpecialRun, true);
			    }
			    else
			    {
				    SetStatus(HandelStatus.Ready);
			    }
			    HandelError.Check(quaronixDoSpecialRun(_channels.ActiveAlias, specialRunType, info), null);
		    }
		    catch (HandelException ex)
		    {
			    // On failure only a cached SpecialRun is popped; the Ready branch leaves Ready in
			    // place.
			    if (startRun)
			    {
				    ResetStatus();
			    }
			    throw new HandelException("Doing " + specialRunType + " special run.\r\n" + ex.Message);
		    }
	    }

	    /// <summary>
	    /// Do a special run on the active channel
	    /// </summary>
	    /// <param name="specialRunType">name of the special run</param>
	    /// <param name="info">special run information</param>
	    public void DoSpecialRun(string specialRunType, double[] info)
	    {
		    try
		    {
			    // This overload always returns to the previous status, on success or failure.
			    SetStatus(HandelStatus.SpecialRun, true);
			    HandelError.Check(quaronixDoSpecialRun(_channels.ActiveAlias, specialRunType, info), null);
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Doing " + specialRunType + " special run.\r\n" + ex.Message);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Get an integer special run data value of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to query</param>
	    /// <param name="specialRunName">name of the special run data</param>
	    /// <param name="val">the special run data value</param>
	    public void GetSpecialRunData(int channelIndex, string specialRunName, out int val)
	    {
		    val = 0;
		    lock (_threadLock)
		    {
			    try
			    {
				    SetStatus(HandelStatus.Busy, true);
				    HandelError.Check(quaronixGetSpecialRunData(Channels.Alias(channelIndex), specialRunName, ref val), null);
			    }
			    catch (HandelException ex)
			    {
				    throw new HandelException("Getting special run data " + specialRunName + " for channel " + Channels.Alias(channelIndex) + ".\r\n" + ex.Message, ex.ErrorCode);
			    }
			    finally
			    {
				    ResetStatus();
			    }
		    }
	    }

	    /// <summary>
	    /// Get an array of special run data of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to query</param>
	    /// <param name="specialRunName">name of the special run data</param>
	    /// <param name="vals">storage for the special run data</param>
	    public void GetSpecialRunData(int channelIndex, string specialRunName, ref double[] vals)
	    {
		    lock (_threadLock)
		    {
			    try
			    {
				    SetStatus(HandelStatus.Busy, true);
				    HandelError.Check(quaronixGetSpecialRunData(Channels.Alias(channelIndex), specialRunName, vals), null);
			    }
			    catch (HandelException ex)
			    {
				    throw new HandelException("Getting special run data " + specialRunName + " for channel " + Channels.Alias(channelIndex) + ".\r\n" + ex.Message, ex.ErrorCode);
			    }
			    finally
			    {
				    ResetStatus();
			    }
		    }
	    }

	    /// <summary>
	    /// Get an array of special run data of the active channel, its length is read first
	    /// </summary>
	    /// <param name="specialRunDataType">name of the special run data</param>
	    /// <returns>the special run data</returns>
	    public uint[] GetSpecialRunDataArray(string specialRunDataType)
	    {
		    int length = 0;
		    uint[] data = null;
		    try
		    {
			    // The length comes from the item with the _length suffix; adc_trace reads
			    // adc_trace_length first. Zero or negative lengths throw before allocation. Unlike
			    // GetTraceData, no status is pushed.
			    string lengthName = specialRunDataType + "_length";
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, lengthName, ref length), null);
			    if (length <= 0)
			    {
				    throw new HandelException("Invalid special run data length " + length);
			    }
			    data = new uint[length];
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, specialRunDataType, data), null);
			    log.Infof("Got {0} data points of special run data", length);
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Getting special run data.\r\n" + ex.Message, ex);
		    }
		    return data;
	    }

	    /// <summary>
	    /// Do a trace run with the given wait time between samples
	    /// </summary>
	    /// <param name="traceType">the trace type</param>
	    /// <param name="traceWaitMS">the trace wait time, updated with the value used by the board</param>
	    public void DoTraceWaitRun(string traceType, ref double traceWaitMS)
	    {
		    // On boards that need it the wait is clamped to 0.02..1310.7 ms. Example: 0.005
		    // becomes 0.02 and 2000 becomes 1310.7.
		    if (Board.NeedsTraceWaitCheck)
		    {
			    double minTraceWait = 0.02;
			    traceWaitMS = Math.Max(minTraceWait, traceWaitMS);
			    traceWaitMS = Math.Min(1310.7, traceWaitMS);
		    }

		    var traceInfo = new double[2];
		    // info[0] is fixed at 1.0 and info[1] carries the wait multiplied by 1000. Example:
		    // 0.5 ms is passed as 500.
		    traceInfo[0] = 1.0;
		    traceInfo[1] = traceWaitMS * 1000.0;
		    DoTraceRun(traceType, ref traceInfo);

		    // The library may rewrite info[1]. It is converted back by * 1e6 on boards with a
		    // scaled wait, or by / 1000 otherwise. Example: an unchanged 500 comes back as 0.5,
		    // and a scaled board writing 5e-7 also yields 0.5.
		    traceWaitMS = Board.IsTraceWaitScaled ? traceInfo[1] * 1e6 : traceInfo[1] / 1000.0;
	    }

	    /// <summary>
	    /// Do a trace run with the given trace count
	    /// </summary>
	    /// <param name="traceType">the trace type</param>
	    /// <param name="traceCount">the trace count, updated with the value used by the board</param>
	    public void DoTraceCountRun(string traceType, ref double traceCount)
	    {
		    var traceInfo = new double[2];
		    // Only info[0] is set and info[1] stays 0. Whatever count the library writes back into
		    // info[0] is returned to the caller.
		    traceInfo[0] = traceCount;
		    DoTraceRun(traceType, ref traceInfo);
		    traceCount = traceInfo[0];
	    }

	    /// <summary>
	    /// Do a trace special run on the active channel
	    /// </summary>
	    /// <param name="traceType">the trace type</param>
	    /// <param name="traceInfo">the trace information</param>
	    private void DoTraceRun(string traceType, ref double[] traceInfo)
	    {
		    // Boards without multiple trace types always run adc_trace, whatever was asked.
		    // Otherwise the name is lowercased before it reaches the library.
		    traceType = Board.SupportsMultiTracetypes ? traceType.ToLower() : "adc_trace";
		    try
		    {
			    // SpecialRun is pushed and always popped, so a trace run never leaves the wrapper
			    // in SpecialRun. The call fails with re-entry if the wrapper is already in
			    // SpecialRun.
			    SetStatus(HandelStatus.SpecialRun, true);
			    string message = string.Format("Starting {0} run.", traceType);
			    log.Infof(message);
			    HandelError.Check(quaronixDoSpecialRun(_channels.ActiveAlias, traceType, traceInfo), message);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Get the ADC trace data of the active channel
	    /// </summary>
	    /// <returns>the trace data</returns>
	    public uint[] GetTraceData()
	    {
		    uint[] traceData = null;
		    int traceLength = 0;
		    try
		    {
			    SetStatus(HandelStatus.Busy, true);
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "adc_trace_length", ref traceLength), null);
			    // A zero or negative length throws before allocation; the finally block still
			    // restores the status.
			    if (traceLength <= 0)
			    {
				    throw new HandelException("Invalid ADC trace length " + traceLength);
			    }
			    traceData = new uint[traceLength];
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "adc_trace", traceData), "Getting trace data.");
			    log.Infof("Got {0} data points of trace data.", traceLength);
		    }
		    finally
		    {
			    ResetStatus();
		    }
		    return traceData;
	    }

	    /// <summary>
	    /// Get the baseline histogram of the active channel
	    /// </summary>
	    /// <param name="baselineData">the baseline histogram</param>
	    public void GetBaselineHistogram(ref uint[] baselineData)
	    {
		    // BASELEN sets the array size and is read before any status change; a value of 0
		    // throws.
		    int baseLength = GetParameter("BASELEN");
		    if (baseLength == 0)
		    {
			    throw new HandelException("Invalid BASELEN value: " + baseLength);
		    }

		    baselineData = new uint[baseLength];
		    try
		    {
			    // SpecialRun is pushed, so this throws re-entry while a special run started with
			    // startRun is still active.
			    SetStatus(HandelStatus.SpecialRun, true);
			    HandelError.Check(quaronixGetRunData(_channels.ActiveAlias, "baseline", baselineData), null);
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Getting baseline data.\r\n" + ex.Message, ex);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Get the x axis increment of the baseline histogram
	    /// </summary>
	    /// <returns>the increment, or null if it cannot be determined</returns>
	    public double? GetBaselineXAxisInc()
	    {
		    // notFound starts true, but GetAcquisitionValue resets it on entry, so only the
		    // dynamic_range lookup decides which path runs.
		    bool notFound = true;
		    double increment = GetAcquisitionValue("dynamic_range", ref notFound);
		    if (!notFound)
		    {
			    // The dynamic range is spread over 1024 bins. Example: 40960 gives 40 per bin.
			    return increment / 1024.0;
		    }

		    // Without dynamic_range, boards that don't need recalculation report no increment at
		    // all, so callers must handle null.
		    if (!Board.NeedsRecalculateBaselineInc)
		    {
			    return null;
		    }

		    int baseBinning = GetParameter("BASEBINNING");
		    int baseLength = GetParameter("BASELEN");
		    int slowLength = GetParameter("SLOWLEN");
		    double calibrationEnergy = GetAcquisitionValue("calibration_energy");
		    double adcPercentRule = GetAcquisitionValue("adc_percent_rule", ref notFound);
		    if (notFound)
		    {
			    adcPercentRule = 100.0;
		    }

		    // For BASEBINNING of 1 or more, 2 << (BASEBINNING - 1) equals 2^BASEBINNING. Example:
		    // BASEBINNING 3, calibration_energy 5900, SLOWLEN 20 and BASELEN 1024 give 8 * 5900 /
		    // (4 * 20 * 1024) = 47200 / 81920 ≈ 0.576.
		    increment = (2 << (baseBinning - 1)) * calibrationEnergy / (4 * slowLength * baseLength);
		    // A missing adc_percent_rule counts as 100, which divides by 1. Example: a rule of 5
		    // divides by 0.05, turning 0.576 into about 11.52.
		    increment /= adcPercentRule / 100.0;
		    return increment;
	    }

	    /// <summary>
	    /// Get the baseline history of the active channel
	    /// </summary>
	    /// <param name="secondPerEvent">time per baseline event</param>
	    /// <param name="baselineData">the baseline history</param>
	    public void GetBaselineHistory(ref double secondPerEvent, ref int[] baselineData)
	    {
		    // A preset with a type above 0 is cleared for the collection runs. The finally block
		    // puts it back even when collection throws. GetRunPresetVal throws before anything is
		    // changed if the preset cannot be read.
		    int presetType = 0;
		    double presetValue = 0;
		    GetRunPresetVal(ref presetType, ref presetValue);
		    if (presetType > 0)
		    {
			    ClearRunPreset();
		    }

		    string eventsHighParam;
		    string eventsLowParam;
		    int collectTime;
		    // The board flag picks both the pair of counter parameter names and the collection
		    // time, 100 ms or 1000 ms.
		    if (Board.SupportsBaseEvtHi)
		    {
			    eventsHighParam = "BASEEVTSHI";
			    eventsLowParam = "BASEEVTSLO";
			    collectTime = 100;
		    }
		    else
		    {
			    eventsHighParam = "BASEEVTS0";
			    eventsLowParam = "BASEEVTS1";
			    collectTime = 1000;
		    }

		    uint baselineEvents = 0;
		    try
		    {
			    // There are at most two collection runs; the second runs only when the first
			    // counted no events.
			    for (int attempt = 0; attempt < 2; attempt++)
			    {
				    if (baselineEvents == 0)
				    {
					    // The 32-bit counter is high * 65536 + low. Example: HI 1 and LO 100
					    // before the run give 65636; HI 1 and LO 600 after give 66136, so 500
					    // events were counted.
					    baselineEvents = (uint)(GetParameter(eventsHighParam) * 65536 + GetParameter(eventsLowParam));
					    // Each attempt is a full StartRun/StopRun cycle. RunStarted and RunStopped
					    // are raised and the status passes through Running, so this cannot start
					    // while a run is already active.
					    StartRun();
					    Thread.Sleep(collectTime);
					    StopRun();
					    baselineEvents = (uint)(GetParameter(eventsHighParam) * 65536 + GetParameter(eventsLowParam)) - baselineEvents;
				    }
			    }
		    }
		    finally
		    {
			    if (presetType > 0)
			    {
				    SetRunPresetVal(presetType, ref presetValue);
			    }
		    }

		    if (baselineEvents == 0)
		    {
			    throw new HandelException("Unable to collect enough Baseline events to generate the history display");
		    }

		    try
		    {
			    SetStatus(HandelStatus.Busy, true);
			    double runtime = 0;
			    HandelError.Check(quaronixGetRunData(_channels.ActiveAlias, "runtime", ref runtime), null);
			    // baselineEvents is known to be non-zero here. Example: runtime 0.1 and 500 events
			    // give 0.1 * 1000 / 500 = 0.2.
			    secondPerEvent = runtime * 1000.0 / baselineEvents;

			    var info = new double[2];
			    info[0] = 1.0;
			    info[1] = 0.0;
			    int historyLength = 0;
			    HandelError.Check(quaronixDoSpecialRun(_channels.ActiveAlias, "baseline_history", info), null);
			    // The history length is only known after the baseline_history special run. A zero
			    // length is rejected before the array is allocated.
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "baseline_history_length", ref historyLength), null);
			    if (historyLength == 0)
			    {
				    throw new HandelException("Unable to obtain baseline history length");
			    }

			    baselineData = new int[historyLength];
			    HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "baseline_history", baselineData), null);
			    log.Infof("Got {0} data points of baseline history data.", historyLength);
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Getting baseline history data.\r\n" + ex.Message, ex);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Calculate the DC offset on the active channel, and all channels if requested
	    /// </summary>
	    /// <param name="allChan">whether to calculate on all channels</param>
	    public void CalculateDCOffset(bool allChan = false)
	    {
		    log.Info("Calculating DC offset...");
		    // SpecialRun is pushed outside the try, so a refused status change throws without
		    // popping anything.
		    SetStatus(HandelStatus.SpecialRun, true);
		    try
		    {
			    if (allChan)
			    {
				    // With allChan every channel runs calc_dc_offset, and the active channel runs
				    // it a second time below.
				    Channels.DoEachChannel(channelIndex => HandelError.Check(quaronixDoSpecialRun(channelIndex, "calc_dc_offset", null), null));
			    }
			    HandelError.Check(quaronixDoSpecialRun(Channels.ActiveAlias, "calc_dc_offset", null), null);
		    }
		    finally
		    {
			    ResetStatus();
		    }
	    }

	    /// <summary>
	    /// Read the calculated DC offset of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to read</param>
	    /// <returns>the DC offset</returns>
	    public double GetDCOffset(int channelIndex)
	    {
		    log.Info("Reading DC offset...");
		    // A one-element array receives dc_offset, and only element 0 is returned.
		    var offset = new double[1];
		    GetSpecialRunData(channelIndex, "dc_offset", ref offset);
		    log.Infof("Calculated DC offset: {0:0.000000}", offset[0]);
		    return offset[0];
	    }

	    /// <summary>
	    /// Get the SCA data of the active channel
	    /// </summary>
	    /// <returns>the SCA data</returns>
	    public double[] GetScaData()
	    {
		    return GetScaData(_channels.ActiveIndex);
	    }

	    /// <summary>
	    /// Get the SCA data of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to read</param>
	    /// <returns>the SCA data</returns>
	    public double[] GetScaData(int channelIndex)
	    {
		    ushort scaLength = 0;
		    int channel = Channels.Alias(channelIndex);
		    // sca_length is read outside the try, so its errors propagate unwrapped. A length of 0
		    // returns an empty array without reading sca.
		    HandelError.Check(quaronixGetRunData(channel, "sca_length", ref scaLength), null);
		    if (scaLength == 0)
		    {
			    return new double[0];
		    }

		    var scaData = new double[scaLength];
		    try
		    {
			    if (Board.NeedUlongScaData)
			    {
				    var ulongData = new uint[scaLength];
				    HandelError.Check(quaronixGetRunData(channel, "sca", ulongData), null);
				    // CopyTo widens each uint to double.
				    ulongData.CopyTo(scaData, 0);
			    }
			    else
			    {
				    HandelError.Check(quaronixGetRunData(channel, "sca", scaData), null);
			    }
			    return scaData;
		    }
		    catch (HandelException ex)
		    {
			    // A 691 returns the buffer as it stands. In the uint path that happens before the
			    // copy, so the result is all zeros.
			    if (ex.ErrorCode == HandelError.QUARONIX_NO_SPECTRUM)
			    {
				    return scaData;
			    }
			    throw new HandelException("Getting SCA data \r\n" + ex.Message, ex);
		    }
	    }

	    /// <summary>
	    /// Set the SCA regions of the given channel
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel to set</param>
	    /// <param name="lower">lower limits of the regions</param>
	    /// <param name="upper">upper limits of the regions</param>
	    public void SetScaInformation(int channelIndex, double[] lower, double[] upper)
	    {
		    // The region count is lower.Length, and upper needs at least as many entries as the
		    // loop runs.
		    double scaCount = lower.Length;
		    try
		    {
			    int channel = Channels.Alias(channelIndex);
			    // scaCount is passed by reference, and the loop bound uses the value the library
			    // leaves in it. A count of 0 returns right after number_of_scas is written.
			    HandelError.Check(quaronixSetAcquisitionValues(channel, "number_of_scas", ref scaCount), null);
			    if (scaCount == 0)
			    {
				    return;
			    }

			    for (int sca = 0; sca < scaCount; sca++)
			    {
				    // Region names are sca0_lo, sca0_hi, sca1_lo and so on, counted from 0.
				    HandelError.Check(quaronixSetAcquisitionValues(channel, string.Format("sca{0}_lo", sca), ref lower[sca]), null);
				    HandelError.Check(quaronixSetAcquisitionValues(channel, string.Format("sca{0}_hi", sca), ref upper[sca]), null);
			    }
		    }
		    catch (HandelException ex)
		    {
			    throw new HandelException("Setting SCA Information for channel " + channelIndex + " \r\n" + ex.Message, ex);
		    }
	    }

	    /// <summary>
	    /// get parameter from specific channel according the index
	    /// </summary>
	    /// <param name="channelIndex">Index of the channel whose parameter is queried</param>
	    /// <param name="paramName">parameter name</param>
	    /// <returns>value of the parameter</returns>
	    public int GetParameter(int channelIndex, string paramName)
	    {
		    ushort value = 0;
		    try
		    {
				lock (_threadLock) // For some reason calb doesn't want 2 separate threads to hit this at the same time
				{
					HandelError.Check(quaronixGetParameter(channelIndex, paramName, ref value), null);
				}
			}
		    catch (HandelException ex)
		    {
				throw new HandelException("Getting value of parameter " + paramName + " Channel " + channelIndex + "\r\n" + ex.Message, ex);
		    }
		    // The ushort result widens to int, so it is always 0 to 65535.
		    return value;
	    }

	    /// <summary>
	    /// Get the digitally-filtered data from the DSP by parameter name <b>in current channel</b>
	    /// </summary>
	    /// <param name="paramName">parameter name</param>
	    /// <returns>value of the parameter</returns>
	    public int GetParameter(string paramName)
	    {
		    return GetParameter(_channels.ActiveIndex, paramName);
	    }

	    /// <summary>
	    ///   Set the digitally-filtered data from the DSP by parameter name <b>in current channel</b>
	    ///   and do <b>not</b> re-apply the changes to the DSP automatically.  The <b>Apply To All</b> property of this wrapper determines
	    ///   whether values are set on active channel or all channels. Parameters are read-only
	    ///   unless the FiPPi functions are unlocked, hence this <b>does not</b> require a
	    ///   call to <b>BoardOperationApply()</b>
	    /// </summary>
	    /// <param name="paramName">Name of the parameter</param>
	    /// <param name="paramVal">Value of the parameter</param>
	    public void SetParameter(string paramName, long paramVal)
        {
            try
            {
                // The cast is unchecked by default, so only the low 16 bits survive. Example:
                // 70000 becomes 4464 and -1 becomes 65535.
                var value = (UInt16) paramVal;
				int rval = 0;

		        // ApplyToModule only matters together with ApplyToAll. ApplyToModule alone takes
		        // the single-channel branch.
		        if (ApplyToModule && ApplyToAll)
		        {
			        // The loop stops at -1 or at the first channel whose module differs from the
			        // active one, so it covers the active module only.
			        for (int chan = _channels.FirstChannelInModule(); chan != -1 && _channels.ActiveModuleIndex == Channels.ModuleIndex(chan); chan = _channels.Next(chan))
			        {
				        HandelError.Check(quaronixSetParameter(chan, paramName, value), null);
			        }
			        HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref rval), null);
				}
		        else if (ApplyToAll)
		        {
			        Channels.DoEachChannel(channel => HandelError.Check(quaronixSetParameter(_channels.Alias(channel), paramName, value), null));
			        Channels.DoEachModule(channel => HandelError.Check(quaronixBoardOperation(channel, "apply", ref rval), null));
				}
		        else
		        {
			        HandelError.Check(quaronixSetParameter(_channels.ActiveAlias, paramName, value), null);
			        HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref rval), null);
				}

                // The log shows the requested long in hex, not the truncated value. Example: 70000
                // is logged as 0x11170 although 4464 was written.
                log.Infof("Set parameter {0} to value 0x{1:x}", paramName, paramVal);
            }
            catch (HandelException ex)
            {
                throw new HandelException("Setting value of parameter " + paramName + " Channel " + _channels.ActiveAlias + "\r\n" + ex.Message, ex);
            }
		}

		/// <summary>
		/// Set the digitally-filtered data from the DSP by parameter name in the current channel and do <b>not</b> 
		/// re-apply the changes to the DSP automatically.
		/// The Apply To All property of this wrapper 
		/// determines whether values are set on active channel or all channels.
		/// Parameters are read-only unless the FiPPi functions are unlocked, hence this <b>does not</b> require a
		/// call to <b>boardOperationApply()</b>
		/// </summary>
		/// <param name="paramName">Name of the parameter</param>
		/// <param name="paramVal">Value of the parameter</param>
		public void SetParameterCurrentChannel(string paramName, long paramVal)
		{
		    try
		    {
		        // This is the same 16-bit truncation as SetParameter.
		        var value = (UInt16) paramVal;
		        int rval = 0;

		        // Set and apply happen under one lock, so no other locked member runs between
		        // them.
		        lock (_threadLock)
		        {
		            HandelError.Check(quaronixSetParameter(_channels.ActiveAlias, paramName, value), null);
		            HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref rval), null);
		        }

		        log.Infof("Set parameter {0} to value 0x{1:x}", paramName, paramVal);
		    }
		    catch (HandelException ex)
		    {
		        throw new HandelException("Setting value of parameter " + paramName + " Channel " + _channels.ActiveAlias + "\r\n" + ex.Message, ex);
		    }   		
		}

	    /// <summary>
	    ///  Get the number of paramters per module in the board
	    /// </summary>
	    public int ParamNumber
	    {
		    get
		    {
				ushort numParam = 0;
			    try
			    {
					lock (_threadLock) // For some reason calb doesn't want 2 separate threads to hit this at the same time
				    {
					    HandelError.Check(quaronixGetNumParams(_channels.ActiveAlias, ref numParam), null);
				    }
			    }
			    catch (HandelException ex)
			    {
				    throw new HandelException("Get number of parameters \r\n" + ex.Message, ex);
			    }
			    return numParam;
		    }
	    }

        /// <summary>
        /// get the pointed parameter name
        /// </summary>
        /// <param name="paramIndex">the pointed index of the parameter</param>
        /// <returns>the parameter name</returns>
        public string GetParamName(int paramIndex)
        {
            var paramName = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);        
		    try
		    {
			    // ParamNumber is a fresh library call. An index at or beyond it throws with
			    // QUARONIX_HANDELWRAP_ERROR (999) before the name is queried.
			    if (paramIndex >= ParamNumber) throw new HandelException("Parameter Index exceeded limit.", QUARONIX_HANDELWRAP_ERROR);

                lock (_threadLock) // For some reason calb doesn't want 2 separate threads to hit this at the same time
			    {
				    HandelError.Check(quaronixGetParamName(_channels.ActiveAlias, (UInt16) paramIndex, paramName), null);
			    }
		    }
		    catch (HandelException ex)
		    {		    
				throw new HandelException("Get name of parameter " + paramIndex + "\r\n" + ex.Message, ex);
		    }
		    return paramName.ToString();
        }

        /// <summary>
        /// get the values of all parameters
        /// </summary>
	    public void GetParamData(ref int[] paramData)
        {
            // The buffer is sized from ParamNumber before the lock and Busy status. Each later use
            // of ParamNumber queries the library again.
            var buffer = new UInt16[ParamNumber];

		    lock (_threadLock)
		    {
			    try
			    {
				    SetStatus(HandelStatus.Busy, true);
				    HandelError.Check(quaronixGetParamData(_channels.ActiveAlias, "values", buffer), null);
				    paramData = new int[ParamNumber];
				    for (var i = 0; i < ParamNumber; i++)
				    {
					    // Each unsigned 16-bit value widens to int, so none becomes negative.
					    paramData[i] = buffer[i];
				    }
				    log.Infof("Got value of {0} parameters.", ParamNumber);

			    }
			    catch (HandelException ex)
			    {              
				    throw new HandelException("Getting parameter values\r\n" + ex.Message, ex);
			    }
			    finally
			    {
				    ResetStatus();
			    }
		    }
        }
		#endregion //end of API

		#region other functions

		/// <summary>
		/// Get the number of channels and their aliases - does not do <b>not</b> change the active channel!!
		/// </summary>
		/// <exception cref="HandelException">thrown when the channels in the current module cannot be determined because Handel returned an error</exception>
		private void CountChannels()
        {
            // The channel list is rebuilt from scratch on each load.
            _channels.Clear();

            var moduleNumber = 0;
            HandelError.Check(quaronixGetNumModules(ref moduleNumber), null);
            // With zero modules the method returns early: no active channel is set and
            // ChannelCounted is not raised.
            if (moduleNumber == 0) return;

            for (var iModule = 0; iModule < moduleNumber; iModule++)
            {                
	            var nNumChan = 0;
	            var modName = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                var channels = new List<HandelChannels.Channel>();

                HandelError.Check(quaronixGetModules_VB(iModule, modName), null);
                HandelError.Check(quaronixGetModuleItem(modName.ToString(), "number_of_channels", ref nNumChan), null);
                for (var iChan = 0; iChan < nNumChan; iChan++)
                {                    
                    // Each alias comes from the module item channelN_alias, with N counting from 0
                    // within the module. Example: a 4-channel module reads channel0_alias to
                    // channel3_alias.
                    var szItem = string.Format("channel{0}_alias", iChan);
                    var currnetChan = QUARONIX_NULL;
                    HandelError.Check(quaronixGetModuleItem(modName.ToString(), szItem, ref currnetChan), null);
                    channels.Add(new HandelChannels.Channel(currnetChan));
                }
                
                _channels.AddModule(channels);
            }
            
            // The first counted channel becomes active.
            _channels.ActiveIndex = _channels.First;
            _channels.InitializeSkipStatus();
			
			log.Infof("Finished counting a total of {0} modules and {1} channels", moduleNumber, _channels.Count);
            OnChannelCounted();
        }
        
        /// <summary>
        /// Determine the slot or address from the module number of the connected DXP device.
        /// </summary>
        /// <param name="module">the number of the module</param>
        /// <param name="pxislot"> the number of the pxislot to be placed on return</param>
        /// <returns>
        /// the string represent with the type information;
        /// the INT value of PXI Slot
        /// </returns>
        public string GetModuleConnectionInfo(int module, ref int? pxislot)
        {
            string portInfo;
            try
            {
                var mapping = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                var connection = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                HandelError.Check(quaronixGetModules_VB(module, mapping), null);
                HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "interface", connection), null);
                var info = connection.ToString();
                // The interface name is compared case-sensitively. pxi, inet and serial each read
                // their own items; any other name reads device_number.
                if (info == "pxi")
                {
                    int busvalue = 0;
                    int slotValue = 0;
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "pci_bus", ref busvalue), null);
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "pci_slot", ref slotValue), null);
					// PXI gives bus:slot; bus 3 and slot 12 give "3:12". pxislot is set only in
					// this branch and otherwise keeps the caller's value.
					portInfo = busvalue + ":" + slotValue;
					pxislot = HandelDevices.GetPxiSlot(busvalue, slotValue);
                }
                else if (info == "inet")
                {
                    uint port = 0;
                    var ipAddress = new StringBuilder(QUARONIX_MAXSYMBOL_LEN);
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "inet_address", ipAddress), null);
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "inet_port", ref port), null);
					// The address and port are joined with a colon.
					portInfo = ipAddress + ":" + port;
                }
                else if (info == "serial")
                {
                    int comPort = 0;
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "com_port", ref comPort), null);
                    portInfo = comPort.ToString();
                }
                else
                {
                    var deviceNumber = 0;
                    HandelError.Check(quaronixGetModuleItem(mapping.ToString(), "device_number", ref deviceNumber), null);
					portInfo = deviceNumber.ToString();
                }
            }
            catch (HandelException ex)
            {
                throw new HandelException("Getting information for module " + module + "\r\n" + ex.Message, ex);
            }
            return portInfo;
        }
        
        /// <summary>
        /// Determine if the acquisition has been stopped in all channels
        /// </summary>
        /// <returns>whether the acqusition stopped</returns>
        public bool CheckRunStopped()
        {
            var runStatus = (UInt32) 0;
            bool notRunning = true;
            int channel = Channels.First;
            try
            {
                SetStatus(HandelStatus.Busy, true);
	            lock (_threadLock)
	            {
		            while (channel != -1)
		            {
			            HandelError.Check(quaronixGetRunData(_channels.Alias(channel), "run_active", ref runStatus), null);
			            // Bit 0 of run_active marks an active run, and one module with it set
			            // makes the result false. Example: values 0, 2 and 1 across three modules
			            // give false because of the third.
			            notRunning = notRunning && ((runStatus & 1) == 0);
			            channel = _channels.NextModule(channel); // only query module level, all channels in a module share the same XDT FIFO
		            }
	            }
            }
            catch (HandelException ex)
            {
                notRunning = true;

                throw new HandelException("Getting run status of channel " + _channels.Alias(channel) + "\r\n" + ex.Message, ex);
            }
            finally
            {
                if (notRunning == true)
                {
                    log.Info("Run stopped.");
                }
                ResetStatus();
            }

            return notRunning;
        }

        /// <summary>
        /// Returns whether the detector characterization is still running.
        /// </summary>
        /// <returns>True if running, false if not</returns>
        public bool CheckCharacterizationRunning()
        {
            var characterizationRunning = false;
            SetStatus(HandelStatus.Busy, true);
            try
            {
                var value = 0;
                HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "detc-running", ref value), null);
                // Any positive detc-running value counts as running.
                characterizationRunning = value > 0;
            }
            finally
            {
                ResetStatus();
            }

            // When the run is seen finished, CharacterizationCompleted is raised and the status
            // set to Ready. This repeats on every later call that finds it finished.
            if (!characterizationRunning)
            {
                if (CharacterizationCompleted != null) CharacterizationCompleted(this, null);
                SetStatus(HandelStatus.Ready);
            }
            return characterizationRunning;
        }

        /// <summary>
        /// Get the percent complete of the detector characterization.
        /// </summary>
        /// <returns>Percent complete</returns>
        public int GetCharacterizationPercent()
        {
            SetStatus(HandelStatus.Busy, true);
            try
            {
                var value = 0;
                HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "detc-percentage", ref value), null);
                return value;
            }
            finally
            {
                ResetStatus();
            }
        }

        /// <summary>
        /// Get a progress message from the detector characterization.
        /// </summary>
        /// <returns>Progress message</returns>
        public string GetCharacterizationProgress()
        {
            SetStatus(HandelStatus.Busy, true);
            try
            {
                var bufferSize = 0;
                HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "detc-progress-text-size", ref bufferSize), null);
                // The buffer capacity comes from the text size the library reports just before.
                var currentAction = new StringBuilder(bufferSize);
                HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "detc-progress-text", currentAction), null);

                return currentAction.ToString();
            }
            finally
            {
                ResetStatus();
            }
        }

        /// <summary>
        /// Get the results of the detector characterization
        /// </summary>
        /// <returns>Detector characterization results</returns>
        public CharacterizationData GetCharacterizationData()
        {
            var success = 0;
            var result = new CharacterizationData{Success = false};

	        try
	        {
				// A failure reading detc-successful is logged and returns a result with Success
				// false instead of throwing. Errors after this point do throw.
				HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, "detc-successful", ref success), null);
			}
	        catch (HandelException ex)	        
	        {
		        log.Error("Handel error getting characterization results", ex);
				return result;
			}

			// Success needs both a positive detc-successful and a non-empty example trace.
			if (success > 0)
            {
                //get the example trace fit
                result.Example = GetPulseShapeAnalysisPlot("example");
                result.Model = GetPulseShapeAnalysisPlot("model");
                result.Final = GetPulseShapeAnalysisPlot("final");

                result.DCOffset = GetAcquisitionValue("dc_offset");
                result.DetectionThreshold = GetAcquisitionValue("detection_threshold");
                result.RisetimeOptimization = GetAcquisitionValue("risetime_optimization");

                //Quaronix said to return false if the example trace pulse fit was not retrieved;
                result.Success = result.Example.Length != 0;
            }

            return result;
        }
        
        /// <summary>
        /// Method to get the pulse shape analysis plot to assist in troubleshooting Handel.
        /// </summary>
        /// <param name="pulseType">Type of pulse analysis</param>
        /// <returns>Tuple that contains the X and Y values to plot</returns>
        private Tuple<double, double>[] GetPulseShapeAnalysisPlot(string pulseType)
        {
            var pulseSize = 0;
            // X and Y are read into arrays of the reported size and paired by index. Example: size
            // 3 with x {0,1,2} and y {5,7,6} gives (0,5), (1,7), (2,6). Size 0 gives an empty
            // array.
            HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, string.Format("detc-{0}-pulse-size", pulseType), ref pulseSize), null);

            var xAxisValues = new double[pulseSize];
            HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, string.Format("detc-{0}-pulse-x", pulseType), xAxisValues), null);

            var yAxisValues = new double[pulseSize];
            HandelError.Check(quaronixGetSpecialRunData(_channels.ActiveAlias, string.Format("detc-{0}-pulse-y", pulseType), yAxisValues), null);

            return
                xAxisValues.Select((x, index) => new Tuple<double, double>(x, yAxisValues[index]))
                    .ToArray<Tuple<double, double>>();
        }
        
        /// <summary>
        /// Apply all settings to the active module, or to all modules in the system when applying to all channels.
        /// </summary>
        public void BoardOperationApply()
        {
            try
            {
                SetStatus(HandelStatus.Busy, true);
				int value = 0;

				// apply reaches every module only with ApplyToAll set and ApplyToModule clear;
				// otherwise only the active alias receives it.
				if (ApplyToAll && !ApplyToModule)
				{
					Channels.DoEachModule(chan => HandelError.Check(quaronixBoardOperation(_channels.Alias(chan), "apply", ref value), null));
				}
				else
				{
					HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, "apply", ref value), null);
				}
            }
            catch (HandelException ex)
            {
                throw new HandelException("Calling board operation \"apply\".\r\n" + ex.Message, ex);
            }
            finally
            {
	            ResetStatus();
            }
		}

		/// <summary>
		/// Do a board operation by name with a unsigned integer value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, ref uint value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException("Executing board operation " + name + " with value " + value + "\r\n", ex);
			}
		}

		/// <summary>
		/// Do a board operation by name with a unsigned integer value to the specified channel 
		/// and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="channel">Index of the channel to set parameter</param>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(int channel, string name, ref uint value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException("Executing board operation " + name + " with value " + value + "\r\n", ex);
			}
		}

		/// <summary>
		/// Do a board operation by name with a double value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, ref double value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException("Executing board operation " + name + " with value " + value + "\r\n", ex);
			}
		}

		/// <summary>
		/// Do a board operation by name with a string value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, StringBuilder value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with an unsigned 16-bit integer value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, ref ushort value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with an unsigned 16-bit integer value to the specified channel 
		/// and re-apply the changes to the DSP automatically.
		/// </summary>
        /// <param name="channel">Index of the channel to set parameter</param>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(int channel, string name, ref ushort value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with an integer value to the specified channel 
		/// and re-apply the changes to the DSP automatically.
		/// </summary>
        /// <param name="channel">Index of the channel to set parameter</param>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(int channel, string name, ref int value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with a char value to the specified channel 
		/// and re-apply the changes to the DSP automatically.
		/// </summary>
        /// <param name="channel">Index of the channel to set parameter</param>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(int channel, string name, ref char value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), name, ref value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with a double array value to the current channel 
		/// and re-apply the changes to the DSP automatically.
		/// </summary>
        /// <param name="channel">Index of the channel to set parameter</param>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(int channel, string name, double[] value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with a double array value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, double[] value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Do a board operation by name with a byte array value to the root channel 
		/// of the module the currently active channel is in and re-apply the changes to the DSP automatically.
		/// </summary>
		/// <param name="name">Name of the module property to affect</param>
		/// <param name="value">Value of the module property to affect with the Board Operation</param>
		public void BoardOperation(string name, ref byte[] value)
		{
			try
			{
				HandelError.Check(quaronixBoardOperation(_channels.ActiveAlias, name, value), null);
			}
			catch (HandelException ex)
			{
				throw new HandelException(ex.Message + "\r\nExecuting board operation " + name + " with value " + value + "\r\n", ex.ErrorCode);
			}
		}

		/// <summary>
		/// Is mapping mode;
		/// </summary>
	    public bool IsMappingMode
        {
           get
           {
               // Any mode value above 0 counts as mapping.
               return (int)MappingMode > 0;
           }
        }

		/// <summary>
		/// Get the mapping mode of the active channel.
		/// </summary>
		/// <returns>mapping mode of the channel</returns>
		public MappingMode MappingMode
        {
            get
            {
                // The mode is read once and cached until LoadIniFile or a failed SetMappingMode
                // clears it. A not-found value becomes mode 0 without raising MappingModeUpdated.
                if (_mappingMode == null)
                {
					bool notfound = false;
                    _mappingMode = (MappingMode)GetAcquisitionValue("mapping_mode", ref notfound);
                    if (!notfound && MappingModeUpdated != null) 
                    {
                        MappingModeUpdated(this, new HandelMappingModeUpdatedEventArgs(_mappingMode.Value));
                    }                        
                }
                return _mappingMode.Value;
            }
        }

        /// <summary>
        /// Set the mapping mode of the board.
        /// </summary>
        /// <param name="mode">the mode to set</param>
        public void SetMappingMode(MappingMode mode)
        {
            double mappingMode = (int)mode;
            try
            {
				MetricTimerStart();
                // Switching is pushed, so a call while already Switching throws re-entry.
                SetStatus(HandelStatus.Switching, true);
                
                // fip modify memory of all channels
                HandelError.Check(quaronixSetAcquisitionValues(QUARONIX_ALL_CHANNELS, "mapping_mode", ref mappingMode), null);
                int value = QUARONIX_NULL;
                
                // Board operate and modify fpga setting of all channels (separated by module) and apply
                Channels.DoEachModule(channel => HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), "apply", ref value), null));

                ResetStatus();
                
                // The cache and event are updated only after every module has applied.
                _mappingMode = (MappingMode)mappingMode;
                log.Infof("Set mapping mode to {0}", mappingMode);
                if (MappingModeUpdated != null) MappingModeUpdated(this, new HandelMappingModeUpdatedEventArgs(_mappingMode.Value));
				return;
            }
            catch (HandelException ex)
            {
                // On failure the cached mode is dropped so the next read queries the hardware, and
                // the wrapper goes to Error.
                _mappingMode = null;
                ResetStatus(HandelStatus.Error);
                throw new HandelException("Setting mapping mode to " + mappingMode, ex);
            }
			finally
			{
				MetricTimerStop();
			}
        }


		/// <summary>
		/// Set the given module to the master mode for the front panel interfaces (Gate, Sync or 
		/// lbus).  Note that in some cases, this processing is busy due to the setting has already
		/// influence the acquisition. in this case, the changes will not be applied until next 
		/// acquisition in mapping mode or instantly applied in multi-spectrum mode.
		/// </summary>
		/// <param name="module">The index of the module to be the master or null to have no master</param>
		/// <param name="control">The control that needs updating</param>
		public void SetMasterModule(int? module, FrontPanelControl control)
		{
			try
			{				
				MetricTimerStart();
				SetStatus(HandelStatus.Busy, true);
				
				int value = QUARONIX_NULL;
				// All three master flags are written and applied on every module, so any earlier
				// master is cleared. With module null every flag ends at 0.
				Channels.DoEachModule(channel =>
				{
					bool isMaster = (module != null) && (Channels.ModuleIndex(channel) == module);

					double dvalue = ((isMaster == true) && (control == FrontPanelControl.Gate)) ? 1.0 : 0.0;
					HandelError.Check(quaronixSetAcquisitionValues(channel, "gate_master", ref dvalue), null);

					dvalue = ((isMaster == true) && (control == FrontPanelControl.Sync)) ? 1.0 : 0.0;
					HandelError.Check(quaronixSetAcquisitionValues(channel, "sync_master", ref dvalue), null);

					dvalue = ((isMaster == true) && (control == FrontPanelControl.Lbus)) ? 1.0 : 0.0;
					HandelError.Check(quaronixSetAcquisitionValues(channel, "lbus_master", ref dvalue), null);

					HandelError.Check(quaronixBoardOperation(_channels.Alias(channel), "apply", ref value), null);
				});

				ResetStatus();
				log.Infof("Set master module to {0}", module != null ? module.ToString() : "none");
				return;
			}
			catch (HandelException ex)
			{
				// Any failure leaves the wrapper in Error. Modules that already applied keep their
				// new flags.
				ResetStatus(HandelStatus.Error);
				throw new HandelException("Setting master module to " + module, ex);
			}
			finally
			{
				MetricTimerStop();
			}
		}

		/// <summary>
		/// Get the module reported as being the master of the system and the type of the input.
		/// </summary>
		/// <param name="control">the control type of the returned module</param>
		/// <returns>the index of the master module, or null if no master or multiple masters were found</returns>
        public int? FindMasterModule(out FrontPanelControl control)
        {
            int? index = null;
            var junk = false;
            control = FrontPanelControl.None;

            // Only each module's first channel is read. The first module with any flag set is
            // returned, with gate taking precedence over sync and sync over lbus.
            for (var chan = Channels.First; chan != -1; chan = Channels.NextModule(chan))
            {
                // Not-found values read as 0 and count as not master; the flag in junk is not
                // used.
                var gate = (GetAcquisitionValue(chan, "gate_master", ref junk) == 1.0);
                var sync = (GetAcquisitionValue(chan, "sync_master", ref junk) == 1.0);
                var lbus = (GetAcquisitionValue(chan, "lbus_master", ref junk) == 1.0);
                if (gate || sync || lbus)
                {
                    index = Channels.ModuleIndex(chan);
                    if (gate)
                    {
                        control = FrontPanelControl.Gate;
                        break;
                    }                        
                    if (sync)
                    {
                        control = FrontPanelControl.Sync;
                        break;
                    }                        
                    if (!lbus)
                    {
                        break;
                    }
                    control = FrontPanelControl.Lbus;
                    break;
                }
            }
            return index;
        }
	    #endregion //end of other functions

		#region private functions
        /// <summary>
		/// use this wrapper to actually query the number of data points in a spectrum from the API.
		/// </summary>
		/// <param name="alias">alias of the channel</param>
		/// <returns>the length of the MCA</returns>
		private int GetMCALength(int alias)
        {
            try
            {
				uint mcaLength = 0;
				HandelError.Check(quaronixGetRunData(alias, "mca_length", ref mcaLength), null);
                // A zero length throws, so no spectrum is read at that length.
                if (mcaLength == 0)
                {
                    throw new HandelException("MCA data length is zero.");
                }

                return (int)mcaLength;
            }
            catch (HandelException mapEx)
            {
	            throw new HandelException("Getting MCA Length of channel " + alias + "\r\n" + mapEx.Message, mapEx);
            }
        }

		/// <summary>
		/// Should this class manage the IO Priority.
		/// </summary>
		virtual protected bool ManageIOPriority
		{
			get
			{
				// SetStatus reads this on every change, and Board parses the INI lazily if it has
				// not been loaded yet.
				return Board.NeedsIoPriority;
			}
		}

		/// <summary>
		/// Start the metric timer
		/// </summary>
		private void MetricTimerStart()
		{
			_metricTimer.Restart();
		}

		/// <summary>
		/// Stop the metric timer and log the timing results
		/// </summary>
		private void MetricTimerStop()
		{
			log.Infof("{0} {1} ms", SysUtilities.LastFunctionName, _metricTimer.LastMS);
		}

		/// <summary>
		/// Stop the metric timer and log the timing results
		/// </summary>
		private void MetricTimerStop(string task)
		{
			log.Infof("{0} {1} {2} ms", SysUtilities.LastFunctionName, task, _metricTimer.LastMS);
		}

		#endregion //end of private functions

		#region wrapper events
				
        /// <summary>
		///  Raise the RunStopped event when the run completes.
		/// </summary>
		virtual protected void OnRunStop()
        {
            if (RunStopped != null)
            {
                RunStopped(this, new EventArgs());
            }
        }

	    /// <summary>
	    /// Raise the RunStarted event when the acquisition starts.
	    /// </summary>
	    virtual protected void OnRunStart()
        {
            if (RunStarted != null)
            {
                RunStarted(this, new EventArgs());
            }
        }

	    /// <summary>
	    ///  Raise the channel counted event
	    /// </summary>
	    virtual protected void OnChannelCounted()
        {
            if (ChannelCounted != null)
            {
                ChannelCounted(this, new EventArgs());
            }
        }

        /// <summary>
	    /// This function goes and sees if there is a status changed event handler used to notice
        /// the changes on Handel status
	    /// </summary>
	    /// <param name="e">status change event arguments</param>
        virtual protected void OnStatusChange(HandelStatusChangeEventArgs e)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, e);
            }
        }

        /// <summary>
        /// This function see if there are any event listeners on the acq value update event, broadcasting
        /// the parameters of specified name and value.
        /// </summary>
        /// <param name="acqName">the name of acquisition value to send in event</param>
        /// <param name="acqValue">the value of acquisition value to send in event</param>
        /// <param name="isSet">indicate whether changed</param>
        virtual protected void OnAcqValUpdate(string acqName, double acqValue, bool isSet = false)
        {
             if(AcquisitionValueUpdated != null)
             {
                 AcquisitionValueUpdated(this, new HandelAcqValEventArgs(acqName, acqValue, isSet));
             }
        }

		#endregion //end of wrapper events
	}
}
