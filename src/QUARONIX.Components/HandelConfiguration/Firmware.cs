/*
 * One firmware set entry in the configuration file, with an alias derived from its 1-based
 * position, such as "firmware1" for index 0. filename and num_keywords are written only when a
 * file name is set. AdditionalInfo follows as raw text, which Modules.AddModule fills from the
 * module's FirmwareInfo.
 */
using System.Text;

namespace QUARONIX.Components.HandelConfiguration
{
    public class Firmware
    {
        public Firmware(int index)
        {
            Alias = "firmware" + (index + 1);
            NumberKeywords = 0;
        }

        public string AdditionalInfo { get; set; }
        public string Alias { get; set; }
        public string FileName { get; set; }
        public string TmpPath { get; set; }
        public int NumberKeywords { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Format("alias = {0}\r\n", Alias));
            if (!string.IsNullOrEmpty(FileName))
            {
                builder.Append(string.Format("filename = {0}\r\n", FileName));
                builder.Append(string.Format("num_keywords = {0}\r\n", NumberKeywords));
            }
            if (AdditionalInfo != null)
                builder.AppendLine(AdditionalInfo);
            return builder.ToString();
        }
    }
}
