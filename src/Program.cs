using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace TorleRo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。The first argument, when given, is the file to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (ConstantVal.MulLan != null)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ConstantVal.MulLan);
            }
            // The file association lives in the Windows registry; writing it needs the rights to
            // HKEY_CLASSES_ROOT, without which the program still starts.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                try
                {
                    RegistryControl.CreateMsp(Application.ExecutablePath);
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (System.Security.SecurityException)
                {
                }
            }
            // GarneNix_Load compares this path with the pile list's Tags, which are full paths.
            string fileName = args.Length > 0 ? Path.GetFullPath(args[0]) : "";
            Application.Run(new GarneNix(fileName));
        }

        /// <summary>
        /// Switches the UI culture and re-applies the form's own resources to it and its controls.
        /// </summary>
        public static void SetLang(string lang, Form form)
        {
            ApplyLang(lang, form);
        }

        public static void SetUserCtrlLang(string lang, UserControl ctrl)
        {
            ApplyLang(lang, ctrl);
        }

        private static void ApplyLang(string lang, Control root)
        {
            if (!string.IsNullOrEmpty(lang))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            }
            Type type = root.GetType();
            // A control drawn wholly in code has no resources of its own.
            if (type.Assembly.GetManifestResourceInfo(type.FullName + ".resources") == null)
            {
                return;
            }
            ComponentResourceManager resources = new ComponentResourceManager(type);
            resources.ApplyResources(root, "$this");
            ApplyControls(resources, root.Controls);
        }

        private static void ApplyControls(ComponentResourceManager resources, Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
                resources.ApplyResources(ctrl, ctrl.Name);
                if (ctrl is ToolStrip)
                {
                    ApplyItems(resources, ((ToolStrip)ctrl).Items);
                }
                else if (ctrl is ListView)
                {
                    foreach (ColumnHeader column in ((ListView)ctrl).Columns)
                    {
                        resources.ApplyResources(column, column.Name);
                    }
                }
                if (!(ctrl is UserControl))
                {
                    ApplyControls(resources, ctrl.Controls);
                }
            }
        }

        private static void ApplyItems(ComponentResourceManager resources, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                resources.ApplyResources(item, item.Name);
                if (item is ToolStripDropDownItem)
                {
                    ApplyItems(resources, ((ToolStripDropDownItem)item).DropDownItems);
                }
            }
        }
    }
}
