/*
 * Registers a "FENROZO" URL protocol under HKEY_CLASSES_ROOT, which makes Windows launch the given
 * executable with the link as its argument. CreateMsp leaves the registry untouched when the key
 * exists and its stored DefaultIcon path shares the new path's directory. Otherwise it writes the
 * protocol name, the icon and the shell\open\command entries, overwriting any earlier ones.
 * getRegistYLPITpath reads back the stored path for that check.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace TorleRo
{
    public class RegistryControl
    {

        /// <summary>
        /// Registers the FENROZO URL protocol under HKEY_CLASSES_ROOT so that links launch the
        /// executable at path.
        /// </summary>
        public static void CreateMsp(string path)
        {
            string protocol = "FENROZO";
            RegistryKey root = Registry.ClassesRoot;
           
            List<string> subKeys = new List<string>(root.GetSubKeyNames());

            if (subKeys.Contains(protocol))
            {
                // Only directories are compared, so a different executable in the same folder does
                // not re-register.
                if (Path.GetDirectoryName(path) == Path.GetDirectoryName(getRegistYLPITpath()))
                {
                    return;
                }
            }

            RegistryKey FENROZO = root.CreateSubKey(protocol);
            FENROZO.SetValue("", "FENROZOProtocol");
            FENROZO.SetValue("URL Protocol", path);

            RegistryKey YLPSTICO = FENROZO.CreateSubKey(@"DefaultIcon");
            // The ",1" suffix selects an icon resource by index inside the executable.
            YLPSTICO.SetValue("", string.Format("{0},1", path));
            YLPSTICO.SetValue("path", path);

            RegistryKey YLPSTSHELL = FENROZO.CreateSubKey("shell");
            RegistryKey YLPSTOPER = YLPSTSHELL.CreateSubKey("open");
            RegistryKey YLPSTCOMM = YLPSTOPER.CreateSubKey("command");
            // The resulting command looks like "C:\app\x.exe" "%1", where %1 receives the full
            // link.
            YLPSTCOMM.SetValue("", string.Format("\"{0}\" \"%1\"", path));

            YLPSTCOMM.Close();
            YLPSTOPER.Close();
            YLPSTSHELL.Close();
            YLPSTICO.Close();
            FENROZO.Close();
            root.Close();
        }

        private static string getRegistYLPITpath()
        {
            try
            {
                RegistryKey root = Registry.ClassesRoot;
                using (RegistryKey FENROZO = root.OpenSubKey("FENROZO"))
                using (RegistryKey YLPSTICO = FENROZO.OpenSubKey("DefaultIcon"))
                {
                    return YLPSTICO.GetValue("path").ToString();
                }
            }
            catch (Exception)
            {
            }

            // Any failure, such as a missing key or value, falls back to this path. Its directory
            // is C:\, so re-registration is skipped only for executables in that folder.
            return @"C:\test.exe";
        }

    }
}
