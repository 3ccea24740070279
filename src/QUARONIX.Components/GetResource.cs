/*
 * Looks up a string by ID in one of the executing assembly's embedded resource tables, picked by
 * the first manifest resource name that contains resourceName. The ResourceManager is cached in a
 * static field, so after the first match later resourceName arguments are ignored. It returns null
 * when no manifest name matches.
 */
using System.Resources;
using System.Reflection;
namespace QUARONIX.Components
{
    /// <summary>
    /// Summary description for GetResource.
    /// </summary>
    public static class GetResource
    {
        #region Private Data Members
        private static ResourceManager _StringResource;
#endregion
#region Public Functions
        public static string Text(string resourceName, string resourceID)
        {
            string data = null;
            if(_StringResource == null)
            {
                string[] resourceNameList = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                foreach(string s in resourceNameList)
                {
                    int index = s.IndexOf(resourceName);
                    if(index >= 0)
                    {
                        // The base name is the manifest name cut off after the match. For example,
                        // "A.Strings.resources" with "Strings" gives "A.Strings".
                        _StringResource = new ResourceManager(s.Substring(0, (index + resourceName.Length)), Assembly.GetExecutingAssembly());
                        break;
                    }
                }//next
            }
#endregion
            if(_StringResource != null) data = _StringResource.GetString(resourceID);
            return data;
        }//End Text
    }
}
