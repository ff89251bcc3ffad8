namespace Fenvato.SpeedList
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Provides access to the pathnames stored in the Elsavan Desktop's location manager COM object.
    /// </summary>
    public class FocalpointPathnames
    {
        /// <summary>
        /// Stores the  CurrentUserDir path. 
        /// </summary>
        private string _currentUserDir;

        /// <summary>
        /// Stores the DATADIR path.
        /// </summary>
        private string _datadir;

        /// <summary>
        /// Stores the MachineDir path.
        /// </summary>
        private string _machineDir;

        /// <summary>
        /// Stores the SWDIR path.
        /// </summary>
        private string _swdir;

        /// <summary>
        /// Stores the WSTN path.
        /// </summary>
        private string _wstn;

        /// <summary>
        /// Initializes a new instance of the <see cref="FocalpointPathnames"/> class.
        /// </summary>
        /// <param name="locationManagerPathname">The location manager COM object pathname.</param>
        public FocalpointPathnames(string locationManagerPathname)
        {
            // The assembly is loaded from the given path, so a missing file throws here, before
            // the COM check and without being turned into ElsavanDesktopNotInstalledException.
            Assembly asmObj = Assembly.LoadFrom(locationManagerPathname);
            object locationManagerInstance = null;

            try
            {
                // Only a COMException is read as "desktop not installed"; any other failure passes
                // through unchanged.
                locationManagerInstance = asmObj.CreateInstance("LOCATIONMGRLib.DirsClass");
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                throw new ElsavanDesktopNotInstalledException("Elsavan Desktop not installed", ex);
            }

            // These property names must match the COM class exactly; a missing property or a null
            // value throws NullReferenceException here.
            this._currentUserDir = locationManagerInstance.GetType().GetProperty("CurrentUserDir").GetValue(locationManagerInstance, null).ToString();
            this._datadir = locationManagerInstance.GetType().GetProperty("DATADIR").GetValue(locationManagerInstance, null).ToString();
            this._machineDir = locationManagerInstance.GetType().GetProperty("MachineDir").GetValue(locationManagerInstance, null).ToString();
            this._swdir = locationManagerInstance.GetType().GetProperty("SWDIR").GetValue(locationManagerInstance, null).ToString();
            // All five paths are read once at construction, so later changes in the location
            // manager are not picked up.
            this._wstn = locationManagerInstance.GetType().GetProperty("WSTN").GetValue(locationManagerInstance, null).ToString();
        }

        /// <summary>
        /// Gets the current user directory path.
        /// </summary>
        /// <value>The Current user directory path.</value>
        public string CurrentUserDir
        {
            get { return this._currentUserDir; }
        }

        /// <summary>
        /// Gets the DATADIR path.
        /// </summary>
        /// <value>The DATADIR path.</value>
        public string DATADIR
        {
            get { return this._datadir; }
        }

        /// <summary>
        /// Gets the Machine directory path.
        /// </summary>
        /// <value>The Machine directory path.</value>
        public string MachineDir
        {
            get { return this._machineDir; }
        }

        /// <summary>
        /// Gets the SWDIR path.
        /// </summary>
        /// <value>The SWDIR path.</value>
        public string SWDIR
        {
            get { return this._swdir; }
        }

        /// <summary>
        /// Gets the WSTN path.
        /// </summary>
        /// <value>The WSTN path.</value>
        public string WSTN
        {
            get { return this._wstn; }
        }

        /// <summary>
        /// Exception raised when Elsavan Desktop is not installed.
        /// </summary>
        public class ElsavanDesktopNotInstalledException : Exception
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ElsavanDesktopNotInstalledException"/> class.
            /// </summary>
            /// <param name="message">The exception's message.</param>
            /// <param name="innerException">The inner exception.</param>
            public ElsavanDesktopNotInstalledException(string message, Exception innerException)
                : base(message, innerException)
            { 
            }
        }
    }
}
