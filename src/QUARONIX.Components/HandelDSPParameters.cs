using System;
using System.IO;
using QUARONIX.Components;

namespace QUARONIX.Components
{
    /// <summary>
    /// Provides access to handel DSP parameters. Keeps track of which
    /// module and channel is active. 
    /// </summary>
    public sealed class HandelDSPParameters
    {
        // the number of parameters available in DSP
        private int _ParamNumber;
        // the index of the DSP parameters returned from
        // the API
        private int[] _ParamIndexes;
        // the value assigned to each parameter returned
        // during the update
        private int[] _ParamValues;
        // the name assigned to each parameter returned
        // during the update
        private string[] _ParamNames;
        // the wrapper DLL Handel object. 
        private HandelWrap _Handel;

        /// <summary>
        /// Create the DSP parameter object using the 
        /// specified Handel API Wrapper object
        /// </summary>
        /// <param name="handelWrapRef">The Handel API Wrapper object</param>
        public HandelDSPParameters(HandelWrap handelWrapRef)
        {
            _Handel = handelWrapRef;
        }

        /// <summary>
        /// Indicates if the list of DSP parameter names has 
        /// been retreived from the API. 
        /// </summary>
        public bool GotParameterNames { get; set; }

        /// <summary>
        /// Returns the number of DSP parameters
        /// </summary>
        public int NumberParams
        {
            get
            {
                // The count is fetched lazily on first read, so a count of zero with a reachable
                // library triggers a fresh query every time it is read.
                if ((_ParamNumber == 0) && _Handel.CanTalk)
                {
                    UpdateNbrParameters(); 
                }
                return _ParamNumber; 
            }
        }

        /// <summary>
        /// Returns an array with the indexes, sorted according to the
        /// DSP parameter name. NumberParams gives the number of 
        /// entries in the array.
        /// </summary>
        public int[] IndexArray
        {
            get
            {
                return _ParamIndexes;
            }
        }

        /// <summary>
        /// Returns the array with the DSP parameter name. 
        /// </summary>
        public string[] NamesArray
        {
            get
            {
                return _ParamNames;
            }
        }

        /// <summary>
        /// Returns the array of DSP parameter values.   
        /// </summary>
        public int[] ValuesArray
        {
            get
            {
                return _ParamValues;
            }
        }

        /// <summary>
        /// Sets the specified parameter index value with
        /// the specified value. 
        /// </summary>
        /// <param name="paramIndex">Parameter index</param>
        /// <param name="paramVal">Value</param>
        public void SetDSPParameter(int paramIndex, int paramVal)
        {
            if (!_Handel.Ready)
                return; 

            // Indexes at or past the count are ignored; a negative index is not checked here.
            if (paramIndex >= _ParamNumber)
                return; 

            // The local copy is written before the library call, so it holds the new value even if
            // that call throws.
            _ParamValues[paramIndex] = paramVal;

            _Handel.SetParameterCurrentChannel(_ParamNames[paramIndex], paramVal);
        }

        /// <summary>
        /// Gets the updated values of the DSP parameters. 
        /// </summary>
        public void UpdateDSPParameters()
        {
            if (!_Handel.CanTalk)
                return; 

            // Arrays are sized only after the names are read, so values cannot be fetched before
            // this runs once.
            if (!GotParameterNames)
                UpdateNbrParameters();

            // The value array is passed by reference and is indexed by library order, not sorted
            // order.
            _Handel.GetParamData(ref _ParamValues);

            OnParamRefreshed(); 
            
        }

        /// <summary>
        /// Returns how many DSP parameters are available. The DLL
        /// is used to get the information. 
        /// </summary>
        /// <returns>Updated status</returns>
        public bool UpdateNbrParameters()
        {

            if (!_Handel.CanTalk)
                return false; 
            
            // A zero or negative count leaves the previous arrays in place and GotParameterNames
            // unchanged.
            _ParamNumber = _Handel.ParamNumber;

            if (_ParamNumber > 0)
            {
                // All three arrays are reallocated together so they always share the same length
                // as _ParamNumber.
                _ParamValues  = new int[_ParamNumber];
                _ParamIndexes = new int[_ParamNumber];
                _ParamNames   = new string[_ParamNumber];
                GetDSPParamInfo();
                GotParameterNames = true; 
                return true;
            }

            return false; 
        }

        /// <summary>
        /// Reads the DSP parameter names from the library and sorts
        /// the index array according to the parameter names.
        /// </summary>
        private void GetDSPParamInfo()
        {
            if (!_Handel.CanTalk)
                return; 

            for (int i = 0; i < _ParamNumber; i++)
            {
                _ParamIndexes[i]     = i;
                _ParamNames[i] = _Handel.GetParamName(i); 
                
            }

            // The names are sorted on a copy so that _ParamNames stays in library order while
            // _ParamIndexes is reordered alphabetically. With names C, A, B the index array
            // becomes 1, 2, 0.
            string[] names = new string[_ParamNumber]; 
            Array.Copy(_ParamNames, names, _ParamNumber); 
            Array.Sort(names, _ParamIndexes); 
        }

        /// <summary>
        /// Writes the DSP parameters to the specified file
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="useHex">Write DSP parameters using hex</param>
        /// <param name="append">If true append data, otherwise overwrite</param>
        public void SaveParameters(string fileName, bool useHex, bool append)
        {
            if (NumberParams == 0)
            {
                throw new ArgumentException("No DSP Parameters found to save to file.");
            }

            // An existing file is deleted before overwriting; with append set, the new block goes
            // after the old content.
            if ((append == false) && File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            using (StreamWriter writer = new StreamWriter(fileName, append))
            {
                // The header ends in a bare newline, while each parameter line uses WriteLine and
                // the platform newline.
                writer.Write("[Channel=" + this._Handel.Channels.ActiveAlias.ToString() + "]\n");
                for (int i = 0; i < NumberParams; i++)
                {
                    // Rows are written in name order by mapping each position through IndexArray
                    // into the library-ordered arrays.
                    int j = IndexArray[i];
                    string str = string.Empty;
                    if (useHex)
                    {
                        str = String.Format("{0:X}", ValuesArray[j]);
                    }
                    else
                    {
                        str = String.Format("{0:D}", ValuesArray[j]);
                    }

                    // The name is left-aligned in 20 characters and the value right-aligned in 7,
                    // so longer text widens the line instead of being cut.
                    string line = string.Format("{0,-20} =", NamesArray[j]) +
                        string.Format("{0,7}", str);

                    writer.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Event invoked when parameters are refreshed
        /// </summary>
        public event EventHandler ParamRefreshed;

        /// <summary>
        /// Raises the ParamRefreshed event
        /// </summary>
        private void OnParamRefreshed()
        {
            if (ParamRefreshed != null)
                ParamRefreshed(this, new EventArgs());
        }



    }
}
