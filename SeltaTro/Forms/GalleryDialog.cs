/*
 * Shows a full-screen, borderless gallery of items and returns the one the user taps, or a default
 * when the user cancels or the idle deadline passes. The static Choose methods fill the gallery,
 * using reflection for typed lists. They then run the modal ShowDialog override and dispose the
 * dialog afterwards. Clicking an item stores it in SelectedItem and closes with OK, and the button
 * bar closes with Cancel. ShowDialog sets the Timer deadline, WatchDog checks it every second, and
 * changing the gallery page pushes it forward again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;

using SeltaTro.Utility;
using SeltaTro.Controls;

namespace SeltaTro.Forms
{
	/// <summary>
	/// Full-screen dialog for choosing an item from a gallery.
	/// </summary>
	public partial class GalleryDialog : BaseDialog
	{
    public delegate void GalleryEventHandler(GalleryDialog dialog);
    /// <summary>
    /// These events are static, so a subscriber receives every GalleryDialog instance, which is
    /// passed in as the argument.
    /// </summary>
    public static event GalleryEventHandler OnGalleryComplete;
    public static event GalleryEventHandler OnGalleryShown;

    /// <summary>
    /// Idle timeout in seconds; zero or less stops WatchDog from ever cancelling.
    /// </summary>
    private int _Timer = 0;
    private GalleryItem _SelectedItem = null;
    private System.ComponentModel.IContainer components = null;

		public GalleryDialog()
		{
			InitializeComponent();

      buttonBar1.AddItem("CANCEL");
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Logging and subscriber errors are caught and logged, so closing always reaches
      // base.OnClosing.
      try
      {
        if (SelectedItem == null)
          EventLog.LogEvent(EventLog.EventLevel.lgDebug, "Canceled");
        else
          EventLog.LogEvent(EventLog.EventLevel.lgDebug, String.Format("Menu: '{0}'", SelectedItem.ToString()));

        if (OnGalleryComplete != null)
          OnGalleryComplete(this);
      }
      catch (Exception ex)
      {
        EventLog.LogError(ex.Message);
      }

      base.OnClosing(e);
    }

    public void SelectItem(object value)
    {
      foreach (GalleryItem item in galleryControl1.Items)
      {
        if (object.Equals(item.Value, value))
        {
          item.IsDown = true;
          SelectedItem = item;
          Refresh();
        }

        // This runs on every loop pass, so with a non-empty gallery timer1 starts whether or not
        // an item matched. Its tick one second later releases the pressed look and closes with OK.
        timer1.Enabled = true;
      }
    }

    public DialogResult ShowDialog()
    {
      try
      {
        // A 30-second deadline is set first, and the Timer setter below replaces it when the
        // configured value is positive. For example, a setting of 45 gives now plus 45 s, while 0
        // leaves Timer at 0 so WatchDog never cancels.
        TimeOut = DateTime.Now.AddSeconds(30);

        Timer = LocalSettings.ReadInt("Keyboard", "TimeOut", 30);

        EventLog.LogEvent(EventLog.EventLevel.lgDebug, String.Format("Menu: '{0}'", Caption));

        if (OnGalleryShown != null)
          OnGalleryShown(this);
      }
      catch (Exception ex)
      {
        EventLog.LogError(ex);
      }

      return base.ShowDialog();
    }

    private void buttonBar1_ButtonClick(ButtonBarItem item)
    {
      // The clicked item is ignored, so any button on the bar cancels.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// DisplayMember names a string property used as the caption. ImageMember, if given, names
    /// either a Bitmap property or one convertible to an int image index. Returns the chosen
    /// object, or default(T) on cancel or timeout.
    /// </summary>
    public static T Choose<T>(List<T> DataSource, string DisplayMember, string ImageMember, string Caption)
    {
      Application.DoEvents();

      if (String.IsNullOrEmpty(DisplayMember))
        throw new Exception("DisplayMember missing");

      if (DataSource == null)
        throw new Exception("DataSource missing");

      GalleryDialog dlg = new GalleryDialog();
      try
      {
        dlg.headerControl1.Text = Caption;

        // build a list of categories
        for (int i = 0; i < DataSource.Count; i++)
        {
          GalleryItem Item = new GalleryItem();
          var obj = DataSource[i];
          Item.Value = obj;

          PropertyInfo prop = obj.GetType().GetProperty(DisplayMember);
          if (prop == null)
            throw new Exception(String.Format("Type '{0}' does not contain a property '{1}'", obj.GetType().Name, DisplayMember));
          // The cast throws if the property is not a string, which aborts building the gallery;
          // the finally block still disposes dlg.
          Item.Caption = (string)prop.GetValue(obj, null);

          if (!String.IsNullOrEmpty(ImageMember))
          {
            prop = obj.GetType().GetProperty(ImageMember);
            if (prop == null)
              throw new Exception(String.Format("Type '{0}' does not contain a property '{1}'", obj.GetType().Name, ImageMember));
            object val = prop.GetValue(obj, null);
            if (prop.PropertyType == typeof(Bitmap))
              Item.Image = (Bitmap)val;
            else
              Item.ImageIndex = Convert.ToInt32(val);
          }

          dlg.galleryControl1.Items.Add(Item);
        }

        if ((dlg.ShowDialog() == DialogResult.OK) && (dlg.SelectedItem != null))
        {
          Application.DoEvents();
          return (T)dlg.SelectedItem.Value;
        }

        Application.DoEvents();
        return default(T);
      }
      finally
      {
        dlg.Dispose();
      }
    }

    /// <summary>
    /// Returns the chosen caption, or String.Empty on cancel or timeout.
    /// </summary>
    public static string Choose(List<string> Items, string Caption)
    {
      Application.DoEvents();

      if (Items == null)
        throw new Exception("DataSource missing");

      GalleryDialog dlg = new GalleryDialog();
      try
      {
        dlg.headerControl1.Text = Caption;

        // build a list of categories
        for (int i = 0; i < Items.Count; i++)
        {
          dlg.galleryControl1.AddItem(Items[i], null, null);
        }

        Application.DoEvents();
        if (dlg.ShowDialog() == DialogResult.OK && dlg.SelectedItem != null)
          return dlg.SelectedItem.Caption;

        // reurn the default value
        return String.Empty;
      }
      finally
      {
        dlg.Dispose();
      }
    }

    private void galleryControl1_ItemClicked(object sender, GalleryItem item)
    {
      SelectedItem = item;
      DialogResult = DialogResult.OK;
    }

    public GalleryItem SelectedItem
    {
      get
      {
        return _SelectedItem;
      }
      set
      {
        _SelectedItem = value;
      }
    }

    public string Caption
    {
      get { return headerControl1.Text; }
      set { headerControl1.Text = value; }
    }

    public List<GalleryItem> Items
    {
      get { return galleryControl1.Items; }
    }

    public int Timer
    {
      get{return _Timer;}
      set 
      { 
        _Timer = value;
        if(value>0)
          TimeOut=DateTime.Now.AddSeconds(value);
      }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      timer1.Enabled = false;
      try
      {
        foreach (GalleryItem item in galleryControl1.Items)
        {
          item.IsDown = false;
        }
        Refresh();
      }
      catch { }
      DialogResult = DialogResult.OK;
    }
    private DateTime TimeOut;

    private void WatchDog_Tick(object sender, EventArgs e)
    {
      // Runs every second while the form exists and cancels only when a positive timeout is set
      // and its deadline has passed.
      if (Timer > 0)
      {
        if (DateTime.Now > TimeOut)
        {
          DialogResult = DialogResult.Cancel;
        }
      }
    }

    private void galleryControl1_PageChanged(object sender)
    {
      // Paging counts as activity and restarts the idle deadline.
      if (Timer>0)
        TimeOut = DateTime.Now.AddSeconds(Timer);
    }
  }
}
