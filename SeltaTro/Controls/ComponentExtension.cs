using System;
using System.ComponentModel;

namespace SeltaTro.Controls
{
    /// <summary>
    /// Extends the Component class to allow for special operations to be performed on them
    /// </summary>
    public static class ComponentExtension
    {
        #region PUBLIC METHODS

        /// <summary>Test if this component is in design mode</summary>
        /// <param name="obj">Component object</param>
        /// <returns>true if the form is in 'design' mode</returns>
        public static bool IsDesignMode(this Component obj)
        {
            // only the Windows desktop is treated as the designer; the device and Mono on Linux run for real
            return (Environment.OSVersion.Platform == PlatformID.Win32NT);
        }

        #endregion PUBLIC METHODS
    }
}
