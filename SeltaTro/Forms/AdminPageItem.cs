using System;
using System.Drawing;

namespace SeltaTro.Forms
{
    /// <summary>
    /// One tile of the settings menu: an AdminPanel type that PopupDlg shows, or a callback that
    /// runs when the tile is tapped. The menu sorts its items by group, then caption, and starts
    /// a page at each group.
    /// </summary>
    public class AdminPageItem : IComparable<AdminPageItem>
    {
        public enum ItemType
        {
            ShowPanel,
            Callback
        }

        public delegate void CallbackHandler(AdminPageItem item);
        public event CallbackHandler ExecuteAction;

        public AdminPageItem()
        {
        }

        public AdminPageItem(string caption, string groupName, Image icon, Type pageType, AdminGroup mode)
        {
            Caption = caption;
            GroupName = groupName;
            Icon = icon;
            PageType = pageType;
            Mode = mode;
        }

        public ItemType Action { get; set; }
        public AdminGroup Mode { get; set; }
        public string GroupName { get; set; }
        public string Caption { get; set; }
        public Image Icon { get; set; }
        public Type PageType { get; set; }

        public void DoCallback()
        {
            if (ExecuteAction != null)
                ExecuteAction(this);
        }

        public int CompareTo(AdminPageItem other)
        {
            int result = string.Compare(GroupName, other.GroupName);
            if (result == 0)
                result = string.Compare(Caption, other.Caption);
            return result;
        }
    }
}
