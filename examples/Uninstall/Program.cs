// Example: does InstallUtil's /uninstall part for an assembly, which Mono's installutil doesn't:
// creates the assembly's RunInstaller installer and calls Uninstall with a new state.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

class Program
{
    static void Main(string[] args)
    {
        foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
        {
            if (type.IsDefined(typeof(RunInstallerAttribute), false))
            {
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Uninstall(new Hashtable());
                Console.WriteLine("Uninstalled " + type.FullName);
            }
        }
    }
}
