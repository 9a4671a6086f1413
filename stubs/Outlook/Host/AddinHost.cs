// Stand-in for Outlook's add-in loading: COM registration of an add-in, loading the registered ones, showing their buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;

namespace OutlookHost
{
    public static class AddinHost
    {
        static readonly List<string> folders = new List<string>();

        static AddinHost()
        {
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
        }

        /// <summary>An add-in's own folder supplies the assemblies it needs (any version), as its loader does.</summary>
        static Assembly LoadAddinAssembly(string path)
        {
            path = Path.GetFullPath(path);
            lock (folders)
                if (!folders.Contains(Path.GetDirectoryName(path))) folders.Add(Path.GetDirectoryName(path));
            return Assembly.LoadFrom(path);
        }

        static Assembly Resolve(object sender, ResolveEventArgs e)
        {
            string[] dirs;
            lock (folders) dirs = folders.ToArray();
            foreach (var dir in dirs)
            {
                var file = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                if (File.Exists(file)) return Assembly.LoadFrom(file);
            }
            return null;
        }

        /// <summary>As COM registration does: calls each [ComRegisterFunction] of the assembly's types with the type.</summary>
        public static void Install(string path)
        {
            // Only the assembly's own registration functions are called here; unlike regasm, this
            // stub writes no CLSID or ProgID entries for the types.
            CallAll(path, typeof(ComRegisterFunctionAttribute));
        }

        public static void Uninstall(string path)
        {
            CallAll(path, typeof(ComUnregisterFunctionAttribute));
        }

        static void CallAll(string path, Type attribute)
        {
            // Only public static methods are searched. Unlike regasm, this stub skips a
            // registration function that is not public.
            foreach (var t in LoadAddinAssembly(path).GetExportedTypes())
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    if (m.IsDefined(attribute, false))
                        m.Invoke(null, new object[] { t });
        }

        /// <summary>
        /// Creates and connects every add-in registered with LoadBehavior 3; one that fails is skipped, as Outlook does.
        /// Key names are case-insensitive (Mono's registry gives them in lower case).
        /// </summary>
        public static List<ADXAddinModule> LoadAddins(object application, int majorVersion)
        {
            var modules = new List<ADXAddinModule>();
            // Only HKCU is read here. Outlook also loads add-ins registered under HKLM.
            using (var key = Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey))
            {
                if (key == null) return modules;
                foreach (var progId in key.GetSubKeyNames())
                {
                    try
                    {
                        using (var sub = key.OpenSubKey(progId))
                        {
                            if (!3.Equals(sub.GetValue("LoadBehavior"))) continue;
                            var type = LoadAddinAssembly((string)sub.GetValue("Assembly")).GetExportedTypes()
                                .First(t => t.IsDefined(typeof(ProgIdAttribute), false) && string.Equals(ADXAddinModule.ProgId(t), progId, StringComparison.OrdinalIgnoreCase));
                            var module = (ADXAddinModule)Activator.CreateInstance(type);
                            module.Connect(application, majorVersion);
                            modules.Add(module);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed add-in keeps its LoadBehavior in this stub. Outlook sets it to
                        // 2, so the add-in is not loaded at the next start.
                        Console.Error.WriteLine("Add-in " + progId + " not loaded: " + e);
                    }
                }
            }
            return modules;
        }

        public static IEnumerable<ADXOutlookAppEvents> AppEvents(IEnumerable<ADXAddinModule> modules)
        {
            return Parts(modules).OfType<ADXOutlookAppEvents>();
        }

        static IEnumerable<object> Parts(IEnumerable<ADXAddinModule> modules)
        {
            foreach (var m in modules)
            {
                IContainer c = m.GetContainer();
                if (c != null)
                    foreach (var part in c.Components) yield return part;
            }
        }

        /// <summary>
        /// Adds a Button for each ribbon button of the tabs shown on the given ribbon (ribbon true), or for each
        /// button of the command bars of the given type. A ribbon click gets a fresh context from context().
        /// </summary>
        public static void AddButtons(Control panel, IEnumerable<ADXAddinModule> modules, bool ribbon,
            ADXRibbons where, Type commandBar, Func<object> context)
        {
            var tips = new ToolTip();
            panel.Disposed += (s, e) => tips.Dispose();
            foreach (var part in Parts(modules))
            {
                var tab = part as ADXRibbonTab;
                if (ribbon && tab != null && (tab.Ribbons & where) != 0)
                {
                    foreach (var group in tab.Controls)
                    {
                        AddLabel(panel, tab.Caption + " | " + group.Caption);
                        foreach (var b in group.Controls.OfType<ADXRibbonButton>())
                            AddButton(panel, tips, b, () => Join(b.ScreenTip, b.SuperTip), () => Click(b, context()));
                    }
                }
                else if (!ribbon && commandBar.IsInstanceOfType(part))
                {
                    var bar = (ADXCommandBar)part;
                    AddLabel(panel, bar.CommandBarName);
                    foreach (var b in bar.Controls.OfType<ADXCommandBarButton>())
                        AddButton(panel, tips, b, () => b.TooltipText, b.PerformClick);
                }
            }
        }

        static void Click(ADXRibbonButton b, object context)
        {
            try { b.PerformClick(new RibbonControl { Context = context }); }
            finally { Marshal.ReleaseComObject(context); }
        }

        /// <summary>An add-in's exception is reported and the host goes on, as Outlook does.</summary>
        public static void Report(Action call)
        {
            try { call(); }
            catch (Exception e) { Console.Error.WriteLine("Add-in error: " + e.Message); }
        }

        static string Join(string a, string b)
        {
            return string.IsNullOrEmpty(a) ? b : string.IsNullOrEmpty(b) ? a : a + "\n" + b;
        }

        static void AddLabel(Control panel, string text)
        {
            panel.Controls.Add(new Label { Text = text, AutoSize = true, Margin = new Padding(8, 9, 3, 3) });
        }

        /// <summary>The button follows the control's Caption, Enabled, Visible and tip.</summary>
        static void AddButton(Control panel, ToolTip tips, ADXControl control, Func<string> tip, Action click)
        {
            var button = new Button { AutoSize = true };
            EventHandler update = (s, e) =>
            {
                button.Text = control.Caption;
                button.Enabled = control.Enabled;
                button.Visible = control.Visible;
                tips.SetToolTip(button, tip());
            };
            update(null, null);
            control.Changed += update;
            button.Disposed += (s, e) => control.Changed -= update;
            button.Click += (s, e) => Report(click);
            panel.Controls.Add(button);
        }

        class RibbonControl : IRibbonControl
        {
            public object Context { get; set; }
        }
    }
}
