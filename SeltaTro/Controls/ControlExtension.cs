using System;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public static class ControlExtension
    {
        /// <summary>
        /// Returns the nearest ancestor that is a Form, or null; the control itself is not checked.
        /// </summary>
        public static Form FindForm(this Control ctrl)
        {
            Type withType = typeof(Form);

            for (Control parent = ctrl.Parent; parent != null; parent = parent.Parent)
            {
                if (withType.IsAssignableFrom(parent.GetType()))
                {
                    return (Form)parent;
                }
            }

            return null;
        }

        public static bool IsDesignMode(this Control ctrl)
        {
            // Only the Windows desktop, where the designer runs, counts as design mode: the device
            // and Mono on Linux run for real. ctrl is not used.
            return (Environment.OSVersion.Platform == PlatformID.Win32NT);
        }

        public static bool IsKeyLocked(this Control ctrl, Keys keyVal)
        {
            return GraphicsCE.IsKeyLocked(keyVal);
        }
    }
}
