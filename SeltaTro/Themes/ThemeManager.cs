using System.Collections.Generic;

namespace SeltaTro.Themes
{
    /// <summary>
    /// Holds the theme that every themed control reads. ThemeMgr is its designer front, and each
    /// Theme registers itself here when it is created.
    /// </summary>
    public static class ThemeManager
    {
        public delegate void ThemeChangedEventHandler(Theme theme);
        public static event ThemeChangedEventHandler OnThemeChange;

        private static Theme _CurrentTheme;

        /// <summary>
        /// Never null: until a theme is set, a theme of default values is made on first use.
        /// Setting another theme raises OnThemeChange.
        /// </summary>
        public static Theme CurrentTheme
        {
            get
            {
                if (_CurrentTheme == null)
                    _CurrentTheme = new Theme();
                return _CurrentTheme;
            }
            set
            {
                if (_CurrentTheme != value)
                {
                    _CurrentTheme = value;
                    if (OnThemeChange != null)
                        OnThemeChange(value);
                }
            }
        }
        /// <summary>
        /// True turns UseTheme off on every themed control.
        /// </summary>
        public static bool DisableThemes { get; set; }
        /// <summary>
        /// Folder where a theme file given without a folder is saved and looked for.
        /// </summary>
        public static string ThemesLocation { get; set; } = @"\NAND_FLASH\EXTERN\THEMES";
        public static List<Theme> RegisteredThemes { get; } = new List<Theme>();
    }
}
