/*
 * Base control for themed painting: it exposes the current theme from ThemeManager, repaints
 * whenever that theme changes or the control is resized, and can load PNG bytes embedded in the
 * assembly of the form hosting it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SeltaTro.Themes;

namespace SeltaTro.Controls
{
    public partial class ThemedControl : Control
    {
        protected static Theme Theme { get { return ThemeManager.CurrentTheme; } }

        public ThemedControl()
        {
            InitializeComponent();
            // The handler is attached to a static event, so every instance is notified of theme
            // changes.
            ThemeManager.OnThemeChange += new ThemeManager.ThemeChangedEventHandler(ThemeManager_OnThemeChange);
        }
        private void ThemeManager_OnThemeChange(Theme theme)
        {
            Invalidate();
        }

        private bool _UseTheme=true;
        public bool UseTheme 
        { 
            get 
            {
                // The global switch overrides the per-control setting.
                if (ThemeManager.DisableThemes) 
                    return false; 
                else 
                    return _UseTheme; 
            }
            set 
            { 
                _UseTheme = value; 
                this.Refresh(); 
            } 
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }

        protected byte[] LoadPngFromResource(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new Exception("Missing image name");
            
            // Resources are looked up in the hosting form's assembly, not this library's, so the
            // control must already sit on a form.
            var form = this.FindForm();

            var ass = form.GetType().Assembly;

            // ChangeExtension with an empty string keeps the dot: module "App.exe" gives "App.",
            // and name "logo.png" then gives "App.Images.logo.png".
            var fullName = string.Format("{0}Images.{1}", Path.ChangeExtension(ass.ManifestModule.Name, ""), name);


            using (var stream = ass.GetManifestResourceStream(fullName))
            {
                if (stream == null)
                    throw new Exception(string.Format("Image '{0}' not found", name));
                return new BinaryReader(stream).ReadBytes((int)stream.Length);
            }

        }
    }
}
