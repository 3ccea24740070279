/*
 * Reads identity and support details from the assembly that contains this code. The version comes
 * from the assembly name, while the product, company and support contact values come from
 * assembly-level attributes fetched through one generic lookup helper. The mailto form of the
 * support email is built by the support-info attribute itself.
 */
using System;
using System.Reflection;

namespace QUARONIX.ProSpect
{
    public static class AssemblyHelpers
    {
        private static T GetAssemblyAttribute<T>() where T : Attribute
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            // Takes the first matching attribute declared directly on the executing assembly. When
            // none is declared it returns null, the default for a reference type.
            return attributes.Length == 0 ? (default(T)) : (T)attributes[0];
        }

        public static Version Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }
        public static string Product
        {
            get { return GetAssemblyAttribute<AssemblyProductAttribute>().Product; }
        }
        public static string Company
        {
            get { return GetAssemblyAttribute<AssemblyCompanyAttribute>().Company; }
        }
        public static string SupportEmailUri
        {
            get { return GetAssemblyAttribute<AssemblySupportInfoAttribute>().SupportEmailWithProtocol; }
        }
        public static string SupportEmail
        {
            get { return GetAssemblyAttribute<AssemblySupportInfoAttribute>().SupportEmail; }
        }
        public static string SupportWebsite
        {
            get { return GetAssemblyAttribute<AssemblySupportInfoAttribute>().SupportWebsite; }
        }
    }
}
