namespace QUARONIX.Components {
  #region Using Directives

  using System;
  using System.IO;
  using System.Runtime.InteropServices;

  #endregion

  public sealed class IniFile {



    #region DLL Imports

    /// <summary>
    /// This function retrieves an item from an INI file.
    /// </summary>
    /// <param name="lpAppName">[in] Pointer to a null-terminated string that specifies the section
    ///    containing the key name. If this parameter is NULL, then GetPrivateProfileString
    ///    copies all section names in the file to the supplied buffer.</param>
    /// <param name="lpKeyName">[in] Pointer to a null-terminated string specifying the key name
    ///    whose associated string is to be retrieved. If this parameter is NULL, then all key
    ///    names in the section specified by the lpAppName parameter are copied to the buffer
    ///    specified by the lpReturnedString parameter.</param>
    /// <param name="lpDefault">[in] Pointer to a null-terminated default string. If the lpKeyName key
    ///    cannot be found in the initialization file, then GetPrivateProfileString copies the
    ///    default string to the lpReturnedString buffer. This parameter cannot be NULL. Avoid
    ///    specifying a default string with trailing blank characters. The function inserts a
    ///    null character in the lpReturnedString buffer to strip any trailing blanks.
    ///    Windows 95: Although lpDefault is declared as a constant (LPCSTR), it cannot be a
    ///    constant. Therefore, if you set the lpDefault parameter to a constant string, the
    ///    program will work, but the system randomly overwrites the contents of the constant
    ///    string. Therefore, your application should not rely on its value being constant.</param>
    /// <param name="lpReturnString">[out] pointer to the buffer that receives the retrieved string. The
    ///    string is copied to the buffer and is null-terminated. If the length of the string is
    ///    greater than or equal to the size of the buffer, the buffer contains as much of the
    ///    string as will fit and is also null-terminated.</param>
    /// <param name="nSize">[in] Size of result Buffer.</param>
    /// <param name="lpFilename">[in] Pointer to a null-terminated string that names the initialization file.
    ///    If this parameter does not contain a full path to the file, Windows searches for the
    ///    file in the Windows directory.</param>
    /// <returns>
    /// If the function succeeds, the return value is the number of characters copied to the buffer,
    /// not including the terminating null character.
    /// </returns>
    [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

   /// <summary>
    /// This function copies a string into the specified section of an initialization file.
    /// </summary>
    /// <param name="lpAppName">[in] Pointer to a null-terminated string containing the name of the section to
    ///    which the string will be copied. If the section does not exist, it is created. The
    ///    name of the section is case-independent; the string can be any combination of uppercase
    ///    and lowercase letters.</param>
    /// <param name="lpKeyName">[in] Pointer to the null-terminated string containing the name of the key to be
    ///    associated with a string. If the key does not exist in the specified section, it is
    ///    created. If this parameter is NULL, the entire section, including all entries within
    ///    the section, is deleted.</param>
    /// <param name="lpString">[in] Pointer to a null-terminated string to be written to the file. If this
    ///    parameter is NULL, the key pointed to by the lpKeyName parameter is deleted. 
    /// </param>
    /// <param name="lpFilename">[in] Pointer to a null-terminated string that names the initialization file.</param>
    /// <returns>If the function successfully copies the string to the initialization file, the return value is nonzero.
    /// If the function fails, or if it flushes the cached version of the most recently accessed initialization file, the
    /// return value is 0.</returns>
    [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);

    #endregion

    private const int LARGEST_INI_SIZE = 1024;
    private string _IniFilePath;

    public IniFile(string fileName) {
      // A relative name is prefixed with its own root. For a name like "a.ini" that root is empty,
      // so the path stays relative and the API then looks in the Windows directory.
      if (Path.IsPathRooted(fileName) == false) {
        fileName = Path.GetPathRoot(fileName) + fileName;
      }
      _IniFilePath = fileName;
    }

    /// <summary>
    /// Gets a string from an ini file, specifying both the category and key.
    /// </summary>
    /// <param name="category"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetIniString(string category, string key, string defaultValue) {
      // The buffer is prefilled with spaces and the API writes into it directly. Its length must
      // match nSize.
      string returnString = new string(' ', LARGEST_INI_SIZE);
      GetPrivateProfileString(category, key, defaultValue, returnString, LARGEST_INI_SIZE, _IniFilePath);
      // The API null-terminates the value. Everything from the first null on, including the
      // leftover spaces, is discarded. Values of 1024 characters or more come back cut short.
      return returnString.Split('\0')[0];
    }

    public string GetIniString(string category, string key){
      return GetIniString(category,key, string.Empty);
    }

    /// <summary>
    /// Returns false when the write fails. A null key deletes the section, and a null value deletes
    /// the key.
    /// </summary>
    public bool SetIniString(string category, string key, string keyValue) {
      return WritePrivateProfileString(category, key, keyValue, _IniFilePath) != 0;
    }
  }
}
