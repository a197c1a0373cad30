/*
 * Builds a full-screen settings menu from two sources: AdminPanel subclasses found by reflection
 * in the calling assembly and in this one, and items kept in a static registry that is shared by
 * every dialog. Each source item becomes an AdminPageItem holding a caption, group, icon and mode,
 * and is filtered by the requested mode. ShowUserSettings collects all items first, because
 * SetupGallery then sorts them and lays them out in one pass, starting each group on a new gallery
 * page. The headers list stores one title per page for the page-change handler. A click either
 * opens the panel's type through PopupDlg or runs a registered callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

using SeltaTro.Controls;
using SeltaTro.Properties;

namespace SeltaTro.Forms {
    /// <summary>
    /// The administration dialog is comprised of the Admin* controls (AdminPanel) in the assembly.
    /// </summary>
    public class AdminDialog : BaseDialog {
        private HeaderControl headerControl1;
        private GalleryControl galleryControl1;
        /// <summary>
        /// Page titles indexed by gallery page number; SetupGallery fills it and
        /// galleryControl1_PageChanged reads it.
        /// </summary>
        List<string> headers = new List<string>();
        List<AdminPageItem> items = new List<AdminPageItem>();
        /// <summary>
        /// Static, so every registration lasts for the process and is seen by every later dialog.
        /// </summary>
        private static List<AdminPageItem> _RegisteredPanels = new List<AdminPageItem>();
        private System.ComponentModel.IContainer components = null;

        #region Constructor
        public AdminDialog() {
            InitializeComponent();
            // These run on every construction, but RegisterCallback skips a group, caption and
            // mode that is already registered, so repeated dialogs add no duplicates.
            RegisterCallback("System", "Date / Time", AdminGroup.Both, Resources.clock_128, diade_ExecuteAction);
            RegisterCallback("System", "Network", AdminGroup.Both, Resources.net_admin_128, diade_ExecuteAction);
            RegisterCallback("System", "Reboot", AdminGroup.Both, Resources.refresh_128, diade_ExecuteAction);
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Shows the Admin Dialog
        /// </summary>
        /// <param name="caller">where to scan for the panels (use Assembly.GetExecutingAssembly() from calling program)</param>
        /// <param name="mode">pass in AdminPanel.AdminGroup.User for a user dialog or AdminPanel.AdminGroup.Admin for an Admin dialog</param>
        public static void ShowUserSettings(Assembly caller, AdminGroup mode){
            using (AdminDialog ctl = new AdminDialog()) {
                ctl.ScanAssembly(caller, mode);
                ctl.ScanAssembly(Assembly.GetExecutingAssembly(), mode);
                // This must run before SetupGallery, which sorts and pages only the items
                // collected so far.
                ctl.AddRegisteredPanels(mode);
                ctl.SetupGallery();
                ctl.ShowDialog();
            }
        }
        #endregion

        #region Setup Gallery
        private void AddRegisteredPanels(AdminGroup mode) {
            foreach (AdminPageItem api in RegisteredPanels) {
                // Items marked Both appear in either dialog, while Admin or User items appear only
                // when they match the requested mode. Unlike ScanAssembly, no Hidden check is made
                // here.
                if (api.Mode == mode || api.Mode == AdminGroup.Both) {
                    items.Add(api);
                }
            }
        }

        private void SetupGallery() {
            try {
                if (items.Count < 1) return;
                // The paging below opens a new group whenever GroupName changes between
                // neighbours, so a group stays on its own pages only if the sort leaves its items
                // adjacent.
                items.Sort();
                // With the designer's 2 rows and 3 columns, this gives 6 slots per page.
                int itemsPerPage = galleryControl1.Rows * galleryControl1.Columns;
                int index = 0;
                string header = items[0].GroupName;
                headers.Add(header);
                headerControl1.Text = header;
                for (int i = 0; i < items.Count; i++) {
                    AdminPageItem api = items[i];
                    if (header != api.GroupName) {
                        // This pads the rest of the current page with spacers so the new group
                        // starts on a fresh page. Example: group A has 2 items, so index is 2 and
                        // 4 spacers fill slots 2 to 5.
                        for (int j = index; j < itemsPerPage; j++) {
                            AddSpacer();
                            index += 1;
                        }
                        header = api.GroupName;
                        index = 0;
                        headers.Add(header);
                    }
                    galleryControl1.AddItem(api.Caption, api.Icon, api);
                    index += 1;
                    // A full page starts a new title. The header is set ahead from the next item,
                    // so when that item arrives it matches and no spacer page is added. Example: 7
                    // items of group B give the titles B and B on two pages.
                    if (index >= itemsPerPage) {
                        index = 0;
                        if (i < items.Count - 1)
                            header = items[i + 1].GroupName;
                        headers.Add(header);
                    }
                }
            } catch (Exception er) {
                Trace.WriteLine(er.Message);
            }
        }

        private void AddSpacer() {
            // No Value is set on a spacer, so galleryControl1_ItemClicked ignores clicks on it.
            GalleryItem gi = new GalleryItem();
            gi.IsSpacer = true;
            galleryControl1.Items.Add(gi);
        }
        #endregion

        #region Internal Methods
        private void ScanAssembly(Assembly asm, AdminGroup mode) {
            Type basetype = typeof(AdminPanel);
            Type[] types = asm.GetTypes();
            foreach (Type type in types) {
                // Only concrete subclasses of AdminPanel with a public parameterless constructor
                // qualify, because each one must be created here to read its metadata.
                if (basetype.IsAssignableFrom(type) && basetype != type && !type.IsAbstract && type.GetConstructor(new Type[0]) != null) {
                    // If the constructor throws, the exception leaves the scan, because it is
                    // outside the try.
                    Object o = Activator.CreateInstance(type) as Object;
                    AdminPanel panel = o as AdminPanel;
                    try {
                        if ((panel.Mode == mode || panel.Mode == AdminGroup.Both) && !panel.Hidden) {
                            items.Add(new AdminPageItem(panel.Caption, panel.GroupName, panel.Icon, type, panel.Mode));
                        }
                    } finally {
                        // The instance exists only to read its properties. The finally block
                        // disposes it even when a property getter throws.
                        if (panel != null) panel.Dispose();
                    }
                }
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Registered panels that can be localted outside of the Target Assembly
        /// </summary>
        public static List<AdminPageItem> RegisteredPanels { get { return _RegisteredPanels; } }

        /// <summary>
        /// Gets the index of the Type if found in RegisteredPanels list, otherwise -1 
        /// </summary>
        /// <param name="type">Type of the AdminPanel to find</param>
        /// <returns>The index of the Type if found in the RegisteredPanels list, otherwise -1</returns>
        public static int IndexOfRegisteredPanel(Type type) {
            for (int i = 0; i < RegisteredPanels.Count; i++) {
                if (RegisteredPanels[i].PageType == type)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Locates a registered callback on the admin dialog
        /// </summary>
        /// <param name="Group">Group assoicated with the Callback</param>
        /// <param name="Caption">Caption on the item</param>
        /// <param name="Mode">Admin or User Settings</param>
        /// <returns>An AdminPageItem if found, otherwise null</returns>
        public static AdminPageItem LocateCallback(string Group, string Caption, AdminGroup Mode) {
            foreach (AdminPageItem api in RegisteredPanels) {
                // All three must match exactly, with a case-sensitive string compare. Mode Both is
                // a different key from Admin or User.
                if (api.GroupName == Group && api.Caption == Caption && api.Mode == Mode)
                    return api;
            }
            return null;
        }

        /// <summary>
        /// Registers a callback on the for the admin dialog
        /// </summary>
        /// <param name="Group">Grouping of the item</param>
        /// <param name="Caption">Caption on the item</param>
        /// <param name="Mode">Admin or Settings</param>
        /// <param name="Icon">Icon on the button</param>
        /// <param name="callback">An anonymous function to call when the item is clicked</param>
        public static void RegisterCallback(string Group, string Caption, AdminGroup Mode, Image Icon, AdminPageItem.CallbackHandler callback) {
            AdminPageItem api = LocateCallback(Group, Caption, Mode);
            // The first registration wins. A later call with the same key leaves its callback and
            // icon unused.
            if (api == null) {
                api = new AdminPageItem();
                api.Action = AdminPageItem.ItemType.Callback;
                api.Mode = Mode;
                api.GroupName = Group;
                api.Caption = Caption;
                api.Icon = Icon;
                api.ExecuteAction += new AdminPageItem.CallbackHandler(callback);
                RegisteredPanels.Add(api);
            }
        }

        /// <summary>
        /// Registers an AdminPanel located outside of the Target Assembly
        /// </summary>
        /// <param name="type">Type of the AdminPanel control</param>
        public static void RegisterPanel(Type type) {
            // The search matches on the panel type, so registering a type twice keeps only the
            // first entry.
            foreach (AdminPageItem api in RegisteredPanels) {
                if (api.PageType == type)
                    return;
            }
            // The type must derive from AdminPanel and have a parameterless constructor. Otherwise
            // ctl is null and reading ctl.Caption throws. The using block disposes the temporary
            // instance after its metadata is copied.
            Object o = Activator.CreateInstance(type);
            using (AdminPanel ctl = o as AdminPanel) {
                RegisteredPanels.Add(new AdminPageItem(ctl.Caption, ctl.GroupName, ctl.Icon, type, ctl.Mode));
            }
        }
        #endregion

        #region Control Event Handler Methods
        private void galleryControl1_PageChanged(object sender) {
            // A page with no stored title shows the fallback text instead of throwing.
            if (galleryControl1.SelectedPage >= 0 && galleryControl1.SelectedPage < headers.Count)
                headerControl1.Text = headers[galleryControl1.SelectedPage];
            else
                headerControl1.Text = "Oops";
        }

        private void galleryControl1_ItemClicked(object sender, GalleryItem item) {
            if (item.Value == null) return;
            AdminPageItem api = (item.Value as AdminPageItem);
            // Items from ScanAssembly and RegisterPanel carry a PageType to show. Other items run
            // their registered callback.
            if (api.Action == AdminPageItem.ItemType.ShowPanel) {
                PopupDlg.ShowPanel(api.PageType);
            } else {
                api.DoCallback();
            }
        }

        /// <summary>
        /// This shared callback chooses its action by caption, so these strings must match the
        /// captions registered in the constructor.
        /// </summary>
        private static void diade_ExecuteAction(AdminPageItem item) {
            if (item.Caption == "Date / Time") {
                using (Process pr = new Process()) {
                    pr.StartInfo = new ProcessStartInfo("ctlpnl.exe", "cplmain.cpl,13");
                    pr.Start();
                    // This blocks the dialog's thread until the applet closes, so the culture
                    // cache is cleared only after the user has changed the settings.
                    pr.WaitForExit();
                    CultureInfo.CurrentCulture.ClearCachedData(); // refresh the date format
                }
            }
            if (item.Caption == "Reboot") {
                // This is started without waiting, unlike the other two actions.
                Process.Start(@"\Windows\SetPowerState.exe", "reboot");
            }
            if (item.Caption == "Network") {
                using (Process pr = new Process()) {
                    pr.StartInfo.FileName = "connmc.exe";
                    pr.StartInfo.WorkingDirectory = @"\windows";
                    pr.StartInfo.UseShellExecute = false;
                    // UseShellExecute is false, so the file is started directly from the given
                    // working directory. The wait keeps the menu inactive until the tool exits.
                    pr.Start();
                    pr.WaitForExit();
                }
            }
        }
        #endregion

        #region Boilerplate Code
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Rows and Columns set here decide the page size used by SetupGallery. The header is
        /// added after the gallery, so it docks to the top first and the fill-docked gallery takes
        /// the space that is left.
        /// </summary>
        private void InitializeComponent() {
            this.galleryControl1 = new SeltaTro.Controls.GalleryControl();
            this.headerControl1 = new SeltaTro.Controls.HeaderControl();
            this.SuspendLayout();
            // 
            // galleryControl1
            // 
            this.galleryControl1.ArrowColor = System.Drawing.Color.Green;
            this.galleryControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.galleryControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.galleryControl1.BorderColor = System.Drawing.Color.Black;
            this.galleryControl1.BorderWidth = 2;
            this.galleryControl1.ButtonBorderColor = System.Drawing.Color.Transparent;
            this.galleryControl1.ButtonBorderWidth = 1;
            this.galleryControl1.ButtonColor = System.Drawing.Color.Transparent;
            this.galleryControl1.ButtonColorPressed = System.Drawing.Color.Empty;
            this.galleryControl1.Columns = 3;
            this.galleryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.galleryControl1.ForeColor = System.Drawing.Color.Black;
            this.galleryControl1.GradientEnd = System.Drawing.Color.ForestGreen;
            this.galleryControl1.GradientStart = System.Drawing.Color.LightGreen;
            this.galleryControl1.HighlightColor = System.Drawing.Color.White;
            this.galleryControl1.Images = null;
            this.galleryControl1.Location = new System.Drawing.Point(0, 65);
            this.galleryControl1.Name = "galleryControl1";
            this.galleryControl1.Rows = 2;
            this.galleryControl1.SelectedPage = 0;
            this.galleryControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.galleryControl1.ShadowDepth = 2;
            this.galleryControl1.Size = new System.Drawing.Size(640, 415);
            this.galleryControl1.Spacing = 4;
            this.galleryControl1.TabIndex = 2;
            this.galleryControl1.Text = "galleryControl1";
            this.galleryControl1.TextColor = System.Drawing.Color.Black;
            this.galleryControl1.TextColorPressed = System.Drawing.Color.Black;
            this.galleryControl1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.galleryControl1.UseTheme = true;
            this.galleryControl1.PageChanged += new SeltaTro.Controls.GalleryControl.PageChangeHandler(this.galleryControl1_PageChanged);
            this.galleryControl1.ItemClicked += new SeltaTro.Controls.GalleryControl.ItemClickedHandler(this.galleryControl1_ItemClicked);
            // 
            // headerControl1
            // 
            this.headerControl1.ArrowColor = System.Drawing.Color.Green;
            this.headerControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.headerControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.headerControl1.BorderColor = System.Drawing.Color.Black;
            this.headerControl1.BorderWidth = 2;
            this.headerControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerControl1.ForeColor = System.Drawing.Color.White;
            this.headerControl1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.headerControl1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.headerControl1.HighlightColor = System.Drawing.Color.White;
            this.headerControl1.Icon = null;
            this.headerControl1.Location = new System.Drawing.Point(0, 0);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Offset = 2;
            this.headerControl1.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.headerControl1.ShowCloseButton = true;
            this.headerControl1.Size = new System.Drawing.Size(640, 65);
            this.headerControl1.TabIndex = 1;
            this.headerControl1.Text = "Settings Menu";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.headerControl1.UseTheme = true;
            // 
            // AdminDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.galleryControl1);
            this.Controls.Add(this.headerControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AdminDialog";
            this.Text = "AdminDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
