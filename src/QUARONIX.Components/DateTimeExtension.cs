/*
 * Formats a DateTime as a sortable, colon-free timestamp for file names.
 */
namespace QUARONIX.Components {
    using System;

    public static class DateTimeExtension {

        public static string ToFileName(this DateTime d) {
            return d.ToString("yyyy-MM-dd-HHmmss.ff");
        }
 
    }
}
