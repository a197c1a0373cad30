/*
 * Holds one set of colors, fonts, sizes and flags for custom controls and dialogs, and saves part
 * of it to a binary ".Theme" file. Every instance adds itself to ThemeManager.RegisteredThemes
 * when it is constructed, then takes its default values. Setting DefaultTheme to true makes it
 * ThemeManager.CurrentTheme. Saving runs SaveToFile, then SaveToStream, then SaveToWriter, and
 * loading mirrors that chain. The file holds only a version string and the three arrow colors as
 * ARGB integers, so the writer and reader methods must keep the same fields in the same order. A
 * file name with no directory part is resolved inside ThemeManager.ThemesLocation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Themes
{
    /// <summary>
    /// A designer-friendly component whose public properties are plain get/set wrappers over the
    /// fields below; reading or writing them has no side effects except DefaultTheme.
    /// </summary>
    public class Theme : Component
    {
        //===============================================================
        #region Locals
        //===============================================================
        private bool _DefaultTheme;
        /// <summary>
        /// SetDefaults never assigns this, so ThemeName is null until a caller sets it.
        /// </summary>
        private string mvarThemeName;
        private Color mvarArrowColor;
        private Color mvarArrowColorDisabled;
        private Color mvarArrowColorPressed;
        private Color mvarBorderColor;
        private int mvarBorderWidth;
        /// <summary>
        /// SetDefaults never assigns this, so it stays Color.Empty unless set by a caller.
        /// </summary>
        private Color mvarButtonBar_ButtonPressed;
        private string mvarButtonBar_FontName;
        private int mvarButtonBar_FontSize;
        private Color mvarButtonBar_GradientEnd;
        private Color mvarButtonBar_GradientStart;
        private Color mvarGallery_ButtonBorderColor;
        private Color mvarGallery_ButtonColor;
        private Color mvarGallery_ButtonPressed;
        private string mvarGallery_FontName;
        private int mvarGallery_FontSize;
        private Color mvarGallery_ForeColor;
        private Color mvarGallery_GradientEnd;
        private Color mvarGallery_GradientStart;
        private Color mvarGallery_TextColorPressed;
        private string mvarHeaderControl_FontName;
        private int mvarHeaderControl_FontSize;
        private Color mvarHeaderControl_GradientEnd;
        private Color mvarHeaderControl_GradientStart;
        private Color mvarImageButton_BackColor;
        private Color mvarImageButton_BorderColor;
        private Color mvarImageButton_ForeColor;
        private Color mvarImageButton_GradientEnd;
        private Color mvarImageButton_GradientStart;
        /// <summary>
        /// Stored as a short, unlike the int radius and sizes elsewhere, so values outside -32768
        /// to 32767 cannot be assigned.
        /// </summary>
        private short mvarImageButton_Radius;
        private Color mvarImageButton_ShadowColor;
        private int mvarImageButton_ShadowDepth;
        private Color mvarKeyboard_GradientEnd;
        private Color mvarKeyboard_GradientStart;
        private int mvarKeyboard_Radius;
        private int mvarKeyboard_Spacing;
        private bool mvarKeyboard_UseGradient;
        private Color mvarKbDlg_BackColor;
        private Color mvarKbDlg_GradientEnd;
        private Color mvarKbDlg_GradientStart;
        private Color mvarKbDlg_HeaderEnd;
        private Color mvarKbDlg_HeaderStart;
        private bool mvarKbDlg_UseGradient;
        private Color mvarMsgDlg_ArrowColor;
        private Color mvarMsgDlg_ArrowColorDisabled;
        private Color mvarMsgDlg_ArrowColorPressed;
        private Color mvarMsgDlg_BorderColor;
        private string mvarMsgDlg_FontName;
        private int mvarMsgDlg_FontSize;
        private Color mvarMsgDlg_HeaderEnd;
        private Color mvarMsgDlg_HeaderStart;
        private Color mvarMsgDlg_HighlightColor;
        /// <summary>
        /// SetDefaults sets this to 0, while MsgDlg_MaxWidth gets a value taken from the screen
        /// size.
        /// </summary>
        private int mvarMsgDlg_MaxHeight;
        private int mvarMsgDlg_MaxWidth;
        private Color mvarMsgDlg_MessageEnd;
        private Color mvarMsgDlg_MessageStart;
        private int mvarMsgDlg_MinHeight;
        private int mvarMsgDlg_MinWidth;
        private int mvarMsgDlg_Offset;
        private Color mvarMsgDlg_ShadowColor;
        private Color mvarMsgDlg_TextColor;
        private TextStyle mvarMsgDlg_TextStyle;
        private Color mvarMsgDlg_ToolbarEnd;
        private Color mvarMsgDlg_ToolbarStart;
        private Color mvarPasswordDlg_GradientEnd;
        private Color mvarPasswordDlg_GradientStart;
        private Color mvarPasswordDlg_HeaderEnd;
        private Color mvarPasswordDlg_HeaderStart;
        private Color mvarText_Color;
        private Color mvarText_HighlightColor;
        private int mvarText_Offset;
        private Color mvarText_ShadowColor;
        private TextStyle mvarText_TextStyle;

        #endregion Locals

        //===============================================================
        #region Standard Stuff
        //===============================================================
        protected override void Dispose(bool disposing)
        {
            // components is only non-null once InitializeComponent has run, which both
            // constructors do first; Dispose does not remove this theme from
            // ThemeManager.RegisteredThemes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Component.Dispose still has to run so that the component's own disposal
            // runs, whether or not there was a container to dispose.
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Container created by InitializeComponent and released in Dispose(true).
        /// </summary>
        private IContainer components = null;
        #endregion Standard Stuff

        //===============================================================
        #region Constructor
        //===============================================================
        public Theme()
        {
            // Registration happens before SetDefaults, so the theme is already in RegisteredThemes
            // while its properties still hold their zero values.
            InitializeComponent();
            // Each constructed Theme is added once per construction; nothing here checks for
            // duplicates.
            ThemeManager.RegisteredThemes.Add(this);
            SetDefaults();
        }
        /// <summary>
        /// Designer overload: the theme joins the passed container first, then follows the same
        /// steps as the parameterless constructor; a null container throws before registration.
        /// </summary>
        public Theme(IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            // Same three steps in the same order as the parameterless constructor.
            InitializeComponent();
            ThemeManager.RegisteredThemes.Add(this);
            SetDefaults();
        }
        #endregion Constructor

        //===============================================================
        #region Theme Loading/Saving Methods
        //===============================================================
        public void SaveToFile(string filename)
        {
            // This deletes the file at the name as passed only when that name already has a
            // directory part and the ".Theme" extension, so it is the file about to be written.
            if (System.IO.File.Exists(filename) && !string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(filename))
                && string.Equals(System.IO.Path.GetExtension(filename), ".Theme", StringComparison.OrdinalIgnoreCase))
                System.IO.File.Delete(filename);

            // strip off "txt" file extension, and ad our "theme" extension
            string newFilename = System.IO.Path.ChangeExtension(filename, ".Theme");


            // After the extension change, a name with a directory part, even a relative one such
            // as "sub\\dark.txt", is kept as is and resolved against the current working
            // directory; only a bare name such as "dark.txt" becomes ThemesLocation\\dark.Theme.
            string path = System.IO.Path.GetDirectoryName(newFilename);
            if (string.IsNullOrEmpty(path))
            {
                // Bare names go to the shared themes folder, the same place LoadFromFile looks.
                path = ThemeManager.ThemesLocation;
                newFilename = System.IO.Path.Combine(path, newFilename);
            }


            // Creates the target folder, including missing parent folders, so the first save into
            // a new location works.
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            // Needed because FileMode.CreateNew below throws an IOException when the file already
            // exists, so an existing theme is replaced rather than causing a failure.
            if (System.IO.File.Exists(newFilename))
                System.IO.File.Delete(newFilename);

            // CreateNew opens the file for writing and fails if another process created it since
            // the delete above.
            System.IO.FileStream fs = new System.IO.FileStream(newFilename, System.IO.FileMode.CreateNew);
            try
            {

                //write values
                this.SaveToStream(fs);
            }
            finally
            {
                // Disposing the BinaryWriter in SaveToStream has already closed this stream;
                // calling Close and Dispose again on a closed FileStream does nothing, and the
                // finally still closes it if SaveToStream throws earlier.
                fs.Close();
                fs.Dispose();
            }
        }
        /// <summary>
        /// The BinaryWriter is disposed at the end of the using block, which also closes the
        /// caller's stream, so the stream cannot be used again after this returns.
        /// </summary>
        public void SaveToStream(System.IO.Stream stream)
        {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
            {
                //get extra values
                this.SaveToWriter(writer);
            }
        }
        /// <summary>
        /// Writes the file format: the version string first, then ArrowColor, ArrowColorDisabled
        /// and ArrowColorPressed as 32-bit ARGB values; no other property is written. An override
        /// must stay in step with LoadFromReader.
        /// </summary>
        protected virtual void SaveToWriter(System.IO.BinaryWriter writer)
        {
            // BinaryWriter writes a string with a length prefix before its UTF-8 bytes, which is
            // what ReadString in LoadFromReader expects to find first.
            writer.Write("1.0.0.0");
            // ToArgb packs alpha, red, green and blue into one int; for Color.Green, 0xFF008000,
            // that is -16744448.
            writer.Write(ArrowColor.ToArgb());
            writer.Write(ArrowColorDisabled.ToArgb());
            writer.Write(ArrowColorPressed.ToArgb());
        }

        /// <summary>
        /// Resolves the name the same way SaveToFile does, so LoadFromFile("dark.txt") reads
        /// ThemesLocation\\dark.Theme; a missing file throws a plain Exception naming the resolved
        /// path.
        /// </summary>
        public virtual void LoadFromFile(string filename)
        {
            // strip off "txt" file extension, and ad our "theme" extension
            string newFilename = System.IO.Path.ChangeExtension(filename, ".Theme");

            string path = System.IO.Path.GetDirectoryName(newFilename);
            if (string.IsNullOrEmpty(path))
            {
                path = ThemeManager.ThemesLocation;
                newFilename = System.IO.Path.Combine(path, newFilename);
            }

            // Checks the resolved path rather than the name that was passed in, so the extension
            // change and folder rule above decide which file is read.
            if (System.IO.File.Exists(newFilename))
            {
                // FileMode.Open with FileAccess.Read opens for reading only, so the file need
                // only be present and readable.
                System.IO.FileStream fs = new System.IO.FileStream(newFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The finally closes the file even when reading fails partway, such as on a file
                // shorter than the format expects.
                try
                {
                    // LoadFromReader expects the version string as the first bytes, so reading has
                    // to start at offset 0.
                    fs.Seek(0, System.IO.SeekOrigin.Begin);

                    //read values
                    this.LoadFromStream(fs);
                }
                finally
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
            else
                throw new Exception(string.Format("'{0}' not found.",newFilename));
        }
        /// <summary>
        /// As with SaveToStream, disposing the BinaryReader closes the caller's stream when this
        /// returns.
        /// </summary>
        public void LoadFromStream(System.IO.Stream stream)
        {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
            {

                //get extra values
                this.LoadFromReader(reader);
            }
        }
        /// <summary>
        /// Reads the fields back in the exact order SaveToWriter wrote them; a stream that ends
        /// early throws EndOfStreamException, and properties already assigned keep their new
        /// values.
        /// </summary>
        protected virtual void LoadFromReader(System.IO.BinaryReader reader)
        {
            // Reading the string moves the position past the version so the next reads land on the
            // color integers.
            string version = reader.ReadString();
            // FromArgb rebuilds the color from its ARGB value only, so a saved Color.Green loads
            // with the same channels but not as the named color, and == against Color.Green is
            // false.
            ArrowColor = Color.FromArgb(reader.ReadInt32());
            ArrowColorDisabled = Color.FromArgb(reader.ReadInt32());
            ArrowColorPressed = Color.FromArgb(reader.ReadInt32());
        }
        #endregion Theme Loading/Saving Methods

        //===============================================================
        #region Set Defaults
        //===============================================================
        private void SetDefaults()
        {
            // Sets every property except ThemeName and ButtonBar_ButtonPressed; both constructors
            // call this, so a new theme starts from these values before any load.
            ArrowColor = Color.Green;
            ArrowColorDisabled = Color.DarkGray;
            ArrowColorPressed = Color.Chartreuse;
            BorderColor = Color.Black;
            // BorderWidth and the font sizes are plain ints with no range check here or in their
            // setters.
            BorderWidth = 2;
            ButtonBar_FontName = "Arial";
            ButtonBar_FontSize = 10;
            ButtonBar_GradientEnd = Color.DodgerBlue;
            ButtonBar_GradientStart = Color.RoyalBlue;
            HeaderControl_FontName = "Arial";
            HeaderControl_FontSize = 20;
            HeaderControl_GradientEnd = Color.DodgerBlue;
            HeaderControl_GradientStart = Color.RoyalBlue;
            ImageButton_BackColor = Color.Transparent;
            ImageButton_BorderColor = Color.Black;
            ImageButton_GradientEnd = Color.DodgerBlue;
            ImageButton_ForeColor = Color.White;
            // Fits the short ImageButton_Radius field.
            ImageButton_Radius = 16;
            ImageButton_GradientStart = Color.RoyalBlue;
            ImageButton_ShadowColor = Color.DimGray;
            ImageButton_ShadowDepth = 4;
            Gallery_ButtonBorderColor = Color.Black;
            Gallery_ButtonColor = Color.White;
            Gallery_ButtonPressed = Color.Black;
            Gallery_FontName = "Arial";
            Gallery_FontSize = 10;
            Gallery_ForeColor = Color.Black;
            Gallery_GradientEnd = Color.ForestGreen;
            Gallery_GradientStart = Color.LightGreen;
            Gallery_TextColorPressed = Color.White;
            KbDlg_BackColor = Color.White;
            KbDlg_GradientEnd = Color.SeaGreen;
            KbDlg_GradientStart = Color.MediumSeaGreen;
            KbDlg_HeaderEnd = Color.DodgerBlue;
            KbDlg_HeaderStart = Color.RoyalBlue;
            KbDlg_UseGradient = true;
            Keyboard_GradientEnd = Color.DodgerBlue;
            Keyboard_GradientStart = Color.RoyalBlue;
            Keyboard_Radius = 8;
            Keyboard_Spacing = 2;
            // Keyboard_UseGradient starts false while KbDlg_UseGradient above starts true.
            Keyboard_UseGradient = false;
            MsgDlg_ArrowColor = Color.Green;
            MsgDlg_ArrowColorDisabled = Color.DarkGray;
            MsgDlg_ArrowColorPressed = Color.Chartreuse;
            MsgDlg_BorderColor = Color.Black;
            MsgDlg_FontName = "Arial";
            MsgDlg_FontSize = 10;
            MsgDlg_HeaderEnd = Color.DodgerBlue;
            MsgDlg_HeaderStart = Color.RoyalBlue;
            MsgDlg_HighlightColor = Color.White;
            MsgDlg_MaxHeight = 0;
            // Three quarters of the primary screen width, truncated by the cast: a 1920-pixel
            // screen gives 1440 and a 1366-pixel screen gives 1024 (1024.5 truncated); the value
            // is fixed when the theme is constructed and is not recomputed if the screen changes.
            MsgDlg_MaxWidth = (int)(Screen.PrimaryScreen.Bounds.Width * 0.75);
            MsgDlg_MessageEnd = Color.DodgerBlue;
            MsgDlg_MessageStart = Color.RoyalBlue;
            MsgDlg_MinHeight = 150;
            MsgDlg_MinWidth = 200;
            MsgDlg_Offset = 1;
            MsgDlg_ShadowColor = Color.DimGray;
            MsgDlg_TextColor = Color.White;
            // MsgDlg_TextStyle and Text_TextStyle both start as TextStyle.Shadow, paired with the
            // DimGray shadow colors and an offset of 1.
            MsgDlg_TextStyle = TextStyle.Shadow;
            MsgDlg_ToolbarEnd = Color.DodgerBlue;
            MsgDlg_ToolbarStart = Color.RoyalBlue;
            PasswordDlg_GradientEnd = Color.Maroon;
            PasswordDlg_GradientStart = Color.LightCoral;
            PasswordDlg_HeaderEnd = Color.Navy;
            PasswordDlg_HeaderStart = Color.PowderBlue;
            Text_Color = Color.White;
            Text_HighlightColor = Color.White;
            Text_Offset = 1;
            Text_ShadowColor = Color.DimGray;
            Text_TextStyle = TextStyle.Shadow;
        }
        #endregion Set Defaults

        //===============================================================
        #region Properties
        //===============================================================
        /// <summary>
        /// Set to true if you want this to be the theme project wide.
        /// </summary>
        public bool DefaultTheme
        {
            // Returns the stored flag only; it does not check whether ThemeManager.CurrentTheme is
            // still this theme.
            get
            {
                return _DefaultTheme;
            }
            set
            {
                // The flag is stored whatever the value, but only true touches the manager:
                // setting false leaves ThemeManager.CurrentTheme unchanged, and setting true on a
                // second theme replaces the first as current without clearing the first theme's
                // flag.
                _DefaultTheme = value;
                if (value)
                {
                    ThemeManager.CurrentTheme = this;
                }
            }
        }
        /// <summary>
        /// These accessors do no checks and raise no change events, so controls using the theme do
        /// not learn of a change through them.
        /// </summary>
        public string ThemeName { get => mvarThemeName; set => mvarThemeName = value; }
        public Color ArrowColor { get => mvarArrowColor; set => mvarArrowColor = value; }
        public Color ArrowColorDisabled { get => mvarArrowColorDisabled; set => mvarArrowColorDisabled = value; }
        public Color ArrowColorPressed { get => mvarArrowColorPressed; set => mvarArrowColorPressed = value; }
        public Color BorderColor { get => mvarBorderColor; set => mvarBorderColor = value; }
        public int BorderWidth { get => mvarBorderWidth; set => mvarBorderWidth = value; }
        public Color ButtonBar_ButtonPressed { get => mvarButtonBar_ButtonPressed; set => mvarButtonBar_ButtonPressed = value; }
        public string ButtonBar_FontName { get => mvarButtonBar_FontName; set => mvarButtonBar_FontName = value; }
        public int ButtonBar_FontSize { get => mvarButtonBar_FontSize; set => mvarButtonBar_FontSize = value; }
        public Color ButtonBar_GradientEnd { get => mvarButtonBar_GradientEnd; set => mvarButtonBar_GradientEnd = value; }
        public Color ButtonBar_GradientStart { get => mvarButtonBar_GradientStart; set => mvarButtonBar_GradientStart = value; }
        public Color Gallery_ButtonBorderColor { get => mvarGallery_ButtonBorderColor; set => mvarGallery_ButtonBorderColor = value; }
        public Color Gallery_ButtonColor { get => mvarGallery_ButtonColor; set => mvarGallery_ButtonColor = value; }
        public Color Gallery_ButtonPressed { get => mvarGallery_ButtonPressed; set => mvarGallery_ButtonPressed = value; }
        public string Gallery_FontName { get => mvarGallery_FontName; set => mvarGallery_FontName = value; }
        public int Gallery_FontSize { get => mvarGallery_FontSize; set => mvarGallery_FontSize = value; }
        public Color Gallery_ForeColor { get => mvarGallery_ForeColor; set => mvarGallery_ForeColor = value; }
        public Color Gallery_GradientEnd { get => mvarGallery_GradientEnd; set => mvarGallery_GradientEnd = value; }
        public Color Gallery_GradientStart { get => mvarGallery_GradientStart; set => mvarGallery_GradientStart = value; }
        public Color Gallery_TextColorPressed { get => mvarGallery_TextColorPressed; set => mvarGallery_TextColorPressed = value; }
        public string HeaderControl_FontName { get => mvarHeaderControl_FontName; set => mvarHeaderControl_FontName = value; }
        public int HeaderControl_FontSize { get => mvarHeaderControl_FontSize; set => mvarHeaderControl_FontSize = value; }
        public Color HeaderControl_GradientEnd { get => mvarHeaderControl_GradientEnd; set => mvarHeaderControl_GradientEnd = value; }
        public Color HeaderControl_GradientStart { get => mvarHeaderControl_GradientStart; set => mvarHeaderControl_GradientStart = value; }
        public Color ImageButton_BackColor { get => mvarImageButton_BackColor; set => mvarImageButton_BackColor = value; }
        public Color ImageButton_BorderColor { get => mvarImageButton_BorderColor; set => mvarImageButton_BorderColor = value; }
        public Color ImageButton_ForeColor { get => mvarImageButton_ForeColor; set => mvarImageButton_ForeColor = value; }
        public Color ImageButton_GradientEnd { get => mvarImageButton_GradientEnd; set => mvarImageButton_GradientEnd = value; }
        public Color ImageButton_GradientStart { get => mvarImageButton_GradientStart; set => mvarImageButton_GradientStart = value; }
        /// <summary>
        /// Short-typed like its field, so setting it needs a short value or cast.
        /// </summary>
        public short ImageButton_Radius { get => mvarImageButton_Radius; set => mvarImageButton_Radius = value; }
        public Color ImageButton_ShadowColor { get => mvarImageButton_ShadowColor; set => mvarImageButton_ShadowColor = value; }
        public int ImageButton_ShadowDepth { get => mvarImageButton_ShadowDepth; set => mvarImageButton_ShadowDepth = value; }
        public Color Keyboard_GradientEnd { get => mvarKeyboard_GradientEnd; set => mvarKeyboard_GradientEnd = value; }
        public Color Keyboard_GradientStart { get => mvarKeyboard_GradientStart; set => mvarKeyboard_GradientStart = value; }
        public int Keyboard_Radius { get => mvarKeyboard_Radius; set => mvarKeyboard_Radius = value; }
        public int Keyboard_Spacing { get => mvarKeyboard_Spacing; set => mvarKeyboard_Spacing = value; }
        public bool Keyboard_UseGradient { get => mvarKeyboard_UseGradient; set => mvarKeyboard_UseGradient = value; }
        public Color KbDlg_BackColor { get => mvarKbDlg_BackColor; set => mvarKbDlg_BackColor = value; }
        public Color KbDlg_GradientEnd { get => mvarKbDlg_GradientEnd; set => mvarKbDlg_GradientEnd = value; }
        public Color KbDlg_GradientStart { get => mvarKbDlg_GradientStart; set => mvarKbDlg_GradientStart = value; }
        public Color KbDlg_HeaderEnd { get => mvarKbDlg_HeaderEnd; set => mvarKbDlg_HeaderEnd = value; }
        public Color KbDlg_HeaderStart { get => mvarKbDlg_HeaderStart; set => mvarKbDlg_HeaderStart = value; }
        public bool KbDlg_UseGradient { get => mvarKbDlg_UseGradient; set => mvarKbDlg_UseGradient = value; }
        public Color MsgDlg_ArrowColor { get => mvarMsgDlg_ArrowColor; set => mvarMsgDlg_ArrowColor = value; }
        public Color MsgDlg_ArrowColorDisabled { get => mvarMsgDlg_ArrowColorDisabled; set => mvarMsgDlg_ArrowColorDisabled = value; }
        public Color MsgDlg_ArrowColorPressed { get => mvarMsgDlg_ArrowColorPressed; set => mvarMsgDlg_ArrowColorPressed = value; }
        public Color MsgDlg_BorderColor { get => mvarMsgDlg_BorderColor; set => mvarMsgDlg_BorderColor = value; }
        public string MsgDlg_FontName { get => mvarMsgDlg_FontName; set => mvarMsgDlg_FontName = value; }
        public int MsgDlg_FontSize { get => mvarMsgDlg_FontSize; set => mvarMsgDlg_FontSize = value; }
        public Color MsgDlg_HeaderEnd { get => mvarMsgDlg_HeaderEnd; set => mvarMsgDlg_HeaderEnd = value; }
        public Color MsgDlg_HeaderStart { get => mvarMsgDlg_HeaderStart; set => mvarMsgDlg_HeaderStart = value; }
        public Color MsgDlg_HighlightColor { get => mvarMsgDlg_HighlightColor; set => mvarMsgDlg_HighlightColor = value; }
        public int MsgDlg_MaxHeight { get => mvarMsgDlg_MaxHeight; set => mvarMsgDlg_MaxHeight = value; }
        public int MsgDlg_MaxWidth { get => mvarMsgDlg_MaxWidth; set => mvarMsgDlg_MaxWidth = value; }
        public Color MsgDlg_MessageEnd { get => mvarMsgDlg_MessageEnd; set => mvarMsgDlg_MessageEnd = value; }
        public Color MsgDlg_MessageStart { get => mvarMsgDlg_MessageStart; set => mvarMsgDlg_MessageStart = value; }
        public int MsgDlg_MinHeight { get => mvarMsgDlg_MinHeight; set => mvarMsgDlg_MinHeight = value; }
        public int MsgDlg_MinWidth { get => mvarMsgDlg_MinWidth; set => mvarMsgDlg_MinWidth = value; }
        public int MsgDlg_Offset { get => mvarMsgDlg_Offset; set => mvarMsgDlg_Offset = value; }
        public Color MsgDlg_ShadowColor { get => mvarMsgDlg_ShadowColor; set => mvarMsgDlg_ShadowColor = value; }
        public Color MsgDlg_TextColor { get => mvarMsgDlg_TextColor; set => mvarMsgDlg_TextColor = value; }
        /// <summary>
        /// Both TextStyle properties hold whatever value is assigned; no check is made here.
        /// </summary>
        public TextStyle MsgDlg_TextStyle { get => mvarMsgDlg_TextStyle; set => mvarMsgDlg_TextStyle = value; }
        public Color MsgDlg_ToolbarEnd { get => mvarMsgDlg_ToolbarEnd; set => mvarMsgDlg_ToolbarEnd = value; }
        public Color MsgDlg_ToolbarStart { get => mvarMsgDlg_ToolbarStart; set => mvarMsgDlg_ToolbarStart = value; }
        public Color PasswordDlg_GradientEnd { get => mvarPasswordDlg_GradientEnd; set => mvarPasswordDlg_GradientEnd = value; }
        public Color PasswordDlg_GradientStart { get => mvarPasswordDlg_GradientStart; set => mvarPasswordDlg_GradientStart = value; }
        public Color PasswordDlg_HeaderEnd { get => mvarPasswordDlg_HeaderEnd; set => mvarPasswordDlg_HeaderEnd = value; }
        public Color PasswordDlg_HeaderStart { get => mvarPasswordDlg_HeaderStart; set => mvarPasswordDlg_HeaderStart = value; }
        public Color Text_Color { get => mvarText_Color; set => mvarText_Color = value; }
        public Color Text_HighlightColor { get => mvarText_HighlightColor; set => mvarText_HighlightColor = value; }
        public int Text_Offset { get => mvarText_Offset; set => mvarText_Offset = value; }
        public Color Text_ShadowColor { get => mvarText_ShadowColor; set => mvarText_ShadowColor = value; }
        public TextStyle Text_TextStyle { get => mvarText_TextStyle; set => mvarText_TextStyle = value; }
        #endregion Properties
    }
}
