using System;
using System.Runtime.InteropServices;
using System.Text;
namespace QUARONIX.Components
{
	#region SetupAPI

	/// <summary>
	/// Managed SetupAPI P/Invoke calls and interop structs/enums.
	/// </summary>
	public static class SetupAPI
	{
		#region P/Invokes

		/// <summary>
		/// Overload taking the class GUID by ref, for enumerating a single device or interface
		/// class.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr SetupDiGetClassDevs(ref Guid ClassGuid, string Enumerator, IntPtr hwndParent, DIGCF Flags);

		/// <summary>
		/// Overload that passes IntPtr.Zero for the class GUID, used together with
		/// DIGCF_ALLCLASSES.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr SetupDiGetClassDevs(IntPtr ClassGuid, string Enumerator, IntPtr hwndParent, DIGCF Flags);

		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

		/// <summary>
		/// The devInfo argument is an IntPtr, so callers can pass IntPtr.Zero to enumerate
		/// interfaces across the whole set.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool SetupDiEnumDeviceInterfaces(IntPtr DeviceInfoSet, IntPtr devInfo, ref Guid InterfaceClassGuid, UInt32 MemberIndex, ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData);

		/// <exception cref="Win32Exception">
		/// <list type="bullet">
		/// <item>Win32Error.ERROR_INSUFFICIENT_BUFFER - There was not enough buffer space to retrieve the requested data.</item>
		/// </list>
		/// </exception>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, uint MemberIndex, ref SP_DEVINFO_DATA DeviceInfoData);

		/// <summary>
		/// DeviceInstanceIdSize is counted in characters, so it should match the StringBuilder
		/// capacity.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool SetupDiGetDeviceInstanceId(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, StringBuilder DeviceInstanceId, uint DeviceInstanceIdSize, out uint RequiredSize);

		/// <summary>
		/// The property buffer is a ref uint, so this overload reads DWORD properties and the size
		/// probe.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, SPDRP Property, out REGPROPERTYTYPES PropertyRegDataType, ref uint PropertyBuffer, uint PropertyBufferSize, out uint RequiredSize);

		[DllImport("setupapi.dll", SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, SPDRP Property, out REGPROPERTYTYPES PropertyRegDataType, System.Text.StringBuilder PropertyBuffer, uint PropertyBufferSize, out uint RequiredSize);

		/// <summary>
		/// Reads a device registry property in two calls: a size probe, then a typed read. On
		/// return buffer holds a string or a uint, and for any other type it is left untouched.
		/// </summary>
		public static bool GetSetupRegSetting(IntPtr h, SP_DEVINFO_DATA didc, SPDRP property, ref object buffer)
		{
			bool result = false;
			SetupAPI.REGPROPERTYTYPES propType = SetupAPI.REGPROPERTYTYPES.REG_SZ;
			uint size = 0;
			uint size2 = 0;

			// Probe call with a zero-length buffer. It is expected to fail, but it still fills in
			// propType and the required size, which the second call needs.
			result = SetupAPI.SetupDiGetDeviceRegistryProperty(
				h, 
				ref didc, 
				property, 
				out propType, 
				ref size2, 
				size, 
				out size);

			switch(propType) 
			{
				case REGPROPERTYTYPES.REG_SZ:
				case REGPROPERTYTYPES.REG_EXPAND_SZ:
				case REGPROPERTYTYPES.REG_MULTI_SZ:
					// The capacity comes from the byte count the probe reported, so a string needs
					// at most that many characters.
					System.Text.StringBuilder strbuffer = new System.Text.StringBuilder((int)size);
					result = SetupAPI.SetupDiGetDeviceRegistryProperty(
						h, 
						ref didc, 
						property, 
						out propType, 
						strbuffer, 
						size, 
						out size);
					// For REG_MULTI_SZ the StringBuilder stops at the first NUL, so only the first
					// string is returned.
					buffer = strbuffer.ToString();
					break;
				case REGPROPERTYTYPES.REG_DWORD:
				case REGPROPERTYTYPES.REG_DWORD_BIG_ENDIAN:
					// A REG_DWORD_BIG_ENDIAN value is stored as read, with no byte swap.
					uint ibuffer = 0;
					result = SetupAPI.SetupDiGetDeviceRegistryProperty(
						h, 
						ref didc, 
						property, 
						out propType, 
						ref ibuffer, 
						size, 
						out size);
					buffer = ibuffer;
					break;
			}

			// For other types, such as REG_BINARY, this is the result of the failed probe call.
			return result;
		}

	
		#endregion

		#region Interop structs
		/// <summary>
		/// cbSize must be set to Marshal.SizeOf of this struct before the call. Its value differs
		/// between 32-bit and 64-bit processes because of the IntPtr field.
		/// </summary>
		public struct SP_DEVICE_INTERFACE_DATA
		{
			public UInt32 cbSize;
			public Guid ClassGuid;
			public UInt32 Flags;
			public IntPtr Reserved;
		}
		/// <summary>
		/// As with the interface struct, cbSize must be set before SetupDiEnumDeviceInfo fills it
		/// in.
		/// </summary>
		public struct SP_DEVINFO_DATA
		{
			public UInt32 cbSize;
			public Guid ClassGuid;
			public UInt32 DevInst;
			public IntPtr Reserved;
		}
		#endregion

		#region Interop enums

		[Flags()]
		public enum DIGCF
		{
			DIGCF_DEFAULT		 = 0x00000001,  // only valid with DIGCF_DEVICEINTERFACE
			DIGCF_PRESENT		 = 0x00000002,
			DIGCF_ALLCLASSES	 = 0x00000004,
			DIGCF_PROFILE		 = 0x00000008,
			DIGCF_DEVICEINTERFACE= 0x00000010,
		}

		public enum SPDRP
		{
			SPDRP_DEVICEDESC					= 0x00000000,	// DeviceDesc (R/W)
			SPDRP_HARDWAREID					= 0x00000001,	// HardwareID (R/W)
			SPDRP_COMPATIBLEIDS					= 0x00000002,	// CompatibleIDs (R/W)
			SPDRP_UNUSED0						= 0x00000003,	// unused
			SPDRP_SERVICE						= 0x00000004,	// Service (R/W)
			SPDRP_UNUSED1						= 0x00000005,	// unused
			SPDRP_UNUSED2						= 0x00000006,	// unused
			SPDRP_CLASS							= 0x00000007,	// Class (R--tied to ClassGUID)
			SPDRP_CLASSGUID						= 0x00000008,	// ClassGUID (R/W)
			SPDRP_DRIVER						= 0x00000009,	// Driver (R/W)
			SPDRP_CONFIGFLAGS					= 0x0000000A,	// ConfigFlags (R/W)
			SPDRP_MFG							= 0x0000000B,	// Mfg (R/W)
			SPDRP_FRIENDLYNAME					= 0x0000000C,	// FriendlyName (R/W)
			SPDRP_LOCATION_INFORMATION			= 0x0000000D,	// LocationInformation (R/W)
			SPDRP_PHYSICAL_DEVICE_OBJECT_NAME	= 0x0000000E,	// PhysicalDeviceObjectName (R)
			SPDRP_CAPABILITIES					= 0x0000000F,	// Capabilities (R)
			SPDRP_UI_NUMBER						= 0x00000010,	// UiNumber (R)
			SPDRP_UPPERFILTERS					= 0x00000011,	// UpperFilters (R/W)
			SPDRP_LOWERFILTERS					= 0x00000012,	// LowerFilters (R/W)
			SPDRP_BUSTYPEGUID					= 0x00000013,	// BusTypeGUID (R)
			SPDRP_LEGACYBUSTYPE					= 0x00000014,	// LegacyBusType (R)
			SPDRP_BUSNUMBER						= 0x00000015,	// BusNumber (R)
			SPDRP_ENUMERATOR_NAME				= 0x00000016,	// Enumerator Name (R)
			SPDRP_SECURITY						= 0x00000017,	// Security (R/W, binary form)
			SPDRP_SECURITY_SDS					= 0x00000018,	// Security (W, SDS form)
			SPDRP_DEVTYPE						= 0x00000019,	// Device Type (R/W)
			SPDRP_EXCLUSIVE						= 0x0000001A,	// Device is exclusive-access (R/W)
			SPDRP_CHARACTERISTICS				= 0x0000001B,	// Device Characteristics (R/W)
			SPDRP_ADDRESS						= 0x0000001C,	// Device Address (R)
			SPDRP_UI_NUMBER_DESC_FORMAT			= 0X0000001D,	// UiNumberDescFormat (R/W)
			SPDRP_DEVICE_POWER_DATA				= 0x0000001E,	// Device Power Data (R)
			SPDRP_REMOVAL_POLICY				= 0x0000001F,	// Removal Policy (R)
			SPDRP_REMOVAL_POLICY_HW_DEFAULT		= 0x00000020,	// Hardware Removal Policy (R)
			SPDRP_REMOVAL_POLICY_OVERRIDE		= 0x00000021,	// Removal Policy Override (RW)
			SPDRP_INSTALL_STATE					= 0x00000022,	// Device Install State (R)
			SPDRP_LOCATION_PATHS				= 0x00000023	// Device Location Paths (R)
		}

		/// <summary>
		/// Backed by uint to match the DWORD that the native call writes to PropertyRegDataType.
		/// </summary>
		private enum REGPROPERTYTYPES : uint
		{
			REG_NONE                  =      (0x00000000),       // No value type
			REG_SZ                    =      (0x00000001),       // Unicode nul terminated string
			REG_EXPAND_SZ             =      (0x00000002),       // Unicode nul terminated string
															// (with environment variable references)
			REG_BINARY                =      (0x00000003),       // Free form binary
			REG_DWORD                 =      (0x00000004),       // 32-bit number
			REG_DWORD_LITTLE_ENDIAN   =      (0x00000004),       // 32-bit number (same as REG_DWORD)
			REG_DWORD_BIG_ENDIAN      =      (0x00000005),       // 32-bit number
			REG_LINK                  =      (0x00000006),       // Symbolic Link (unicode)
			REG_MULTI_SZ              =      (0x00000007),       // Multiple Unicode strings
		}

		#endregion
	}

	#endregion
}
