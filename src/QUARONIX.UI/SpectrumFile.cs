/*
 * Reads and writes spectra as line-based text. OpenSpectrumFile accepts two layouts: a raw list of
 * numbers, or text header lines (which may carry the bin size) followed by a channel-count line
 * and that many values. SaveSpectrumFile writes the second layout: the caller's header, a blank
 * line, the count and one value per line. SaveMultipleSpectra writes the same header and count,
 * then one tab-separated row per channel with a column per spectrum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QUARONIX.Components;

namespace QUARONIX.UI
{
    public static class SpectrumFile
    {
        public static string AxisIncLabel
        {
            get { return "Bin Size"; }
        }

        public static double[] OpenSpectrumFile(string fileName, out double xAxisInc)
        {
            int chunkSize = 0;
            // Stays 1.0 for raw files and when no header line yields a numeric bin size.
            xAxisInc = 1.0;
            bool isRaw = false;
            bool binSizeFound = false;
            string[] rawData = new string[0];

            using (StreamReader reader = new StreamReader(fileName))
            {
                //GENIE has a raw format; check if first entry is numeric
                string line = reader.ReadLine();
                // A numeric first line means the raw format: every non-empty line is a
                // channel, that first line included.
                if (SysUtilities.IsNumeric(line))
                {
                    isRaw = true;
                    // The first line was already consumed, so it is put back in front of the rest
                    // before splitting; RemoveEmptyEntries drops blank lines and the empty pieces
                    // that CRLF endings leave.
                    rawData = (line + "\n" + reader.ReadToEnd()).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    chunkSize = rawData.Length;
                }
                else
                {
                    // Header lines are skipped until the first numeric line or end of file; only
                    // the first usable bin-size line is parsed.
                    while (line != null && !SysUtilities.IsNumeric(line))
                    {
                        if (!binSizeFound)
                        {
                            // AxisIncLabel is matched case-sensitively, while the
                            // sampling-interval text is matched in any case.
                            if (line.Contains(AxisIncLabel) || line.ToLower().Contains("sampling interval"))
                            {
                                // Takes everything after the first '=', so "Bin Size = 0.5" yields
                                // " 0.5", which parses to 0.5; with no '=', IndexOf gives -1 and
                                // the whole line is tested.
                                string valueStr = line.Substring(line.IndexOf("=") + 1);
                                if (SysUtilities.IsNumeric(valueStr))
                                {
                                    binSizeFound = true;
                                    xAxisInc = double.Parse(valueStr);
                                }
                            }
                        }
                        line = reader.ReadLine();
                    }

                    //Last one is the length, more reliable if numeric
                    if (SysUtilities.IsNumeric(line))
                    {
                        // The count decides how many following lines are read as values, so any
                        // lines beyond it are ignored.
                        chunkSize = int.Parse(line);
                    }
                }
                // A header file that ends without a numeric line, or whose count is zero or
                // negative, lands here.
                if (chunkSize <= 0)
                {
                    throw new IOException("Inccorrect file format.");
                }

                //Read the data
                double[] spectrumData = new double[chunkSize];
                for (int index = 0; index < chunkSize; index++)
                {
                    if (isRaw)
                    {
                        spectrumData[index] = double.Parse(rawData[index]);
                    }
                    else
                    {
                        // If the file holds fewer value lines than the count, ReadLine returns
                        // null and double.Parse throws.
                        spectrumData[index] = double.Parse(reader.ReadLine());
                    }
                }
                return spectrumData;
            }
        }

        /// <summary>
        /// Saves the spectrum data to a text file.
        /// </summary>
        /// <param name="fileName">File full path.</param>
        /// <param name="headerText">Data header.</param>
        /// <param name="spectrumArray">Spectrum array.</param>
        /// <returns><c>True</c> for success.</returns>
        public static bool SaveSpectrumFile(string fileName, StringBuilder headerText, double[] spectrumArray)
        {
            if (spectrumArray == null)
            {
                throw new ArgumentNullException("spectrumArray", "Spectrum has no data");
            }

            // Appends to the caller's StringBuilder, so reusing the same builder for another save
            // repeats these lines.
            headerText.AppendLine();
            headerText.AppendLine(spectrumArray.Length.ToString());

            StringBuilder dataBuilder = new StringBuilder(spectrumArray.Length);
            for (int c = 0; c < spectrumArray.Length; c++)
            {
                dataBuilder.AppendLine(spectrumArray[c].ToString());
            }
            using (StreamWriter textWriter = new StreamWriter(fileName))
            {
                textWriter.Write(headerText.ToString());
                textWriter.Write(dataBuilder.ToString());
                textWriter.Flush();
                textWriter.Close();
            }
            return true;
        }

        /// <summary>
        /// Saves the contents of multiple spectra to a text file.
        /// </summary>
        /// <param name="fileName">File full path.</param>
        /// <param name="headerText">Data header.</param>
        /// <param name="spectrumArray">Spectra array. Different length permitted.</param>
        /// <returns><c>True</c> for success.</returns>
        public static bool SaveMultipleSpectra(string fileName, StringBuilder headerText, List<double[]> spectrumArray)
        {
            if (spectrumArray == null)
            {
                throw new ArgumentNullException("spectrumArray", "Spectrum has no data");
            }

            int channelCount = 0;
            foreach (double[] spectrum in spectrumArray)
            {
                // The row count is the longest spectrum, e.g. lengths 3 and 5 give 5 rows.
                channelCount = Math.Max(spectrum.Length, channelCount);
            }
            headerText.AppendLine();
            headerText.AppendLine(channelCount.ToString());

            StringBuilder dataBuilder = new StringBuilder();
            for (int c = 0; c < channelCount; c++)
            {
                foreach (double[] spectrum in spectrumArray)
                {
                    // Spectra shorter than the current row get an empty cell so later columns stay
                    // aligned; every cell, the last included, ends in a tab.
                    if (c < spectrum.Length)
                    {
                        dataBuilder.AppendFormat("{0}\t", spectrum[c]);
                    }
                    else
                        dataBuilder.Append("\t");
                }
                dataBuilder.AppendLine();
            }
            using (StreamWriter textWriter = new StreamWriter(fileName))
            {
                textWriter.Write(headerText.ToString());
                textWriter.Write(dataBuilder.ToString());
                textWriter.Flush();
                textWriter.Close();
            }
            return true;
        }
    }
}
