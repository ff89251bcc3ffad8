// Stand-in for Interop.LOCATIONMGRLib.dll, the interop assembly of the Elsavan Desktop's location
// manager. Each path is the environment variable of the same name. Lying beside
// Fenvato.SpeedList.exe, it is what "the desktop is installed" means on this machine.
namespace LOCATIONMGRLib
{
    using System;

    public class DirsClass
    {
        public string CurrentUserDir
        {
            get { return Environment.GetEnvironmentVariable("CurrentUserDir"); }
        }

        public string DATADIR
        {
            get { return Environment.GetEnvironmentVariable("DATADIR"); }
        }

        public string MachineDir
        {
            get { return Environment.GetEnvironmentVariable("MachineDir"); }
        }

        public string SWDIR
        {
            get { return Environment.GetEnvironmentVariable("SWDIR"); }
        }

        public string WSTN
        {
            get { return Environment.GetEnvironmentVariable("WSTN"); }
        }
    }
}
