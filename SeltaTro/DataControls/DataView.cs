/*
 * A grid with a navigator bar above it, both driven through one BindingSource. Setting DataSource
 * binds the source and, when it is a List<T>, builds a table style whose columns come from
 * properties of T marked with VisibleInListView, ordered by ColumnIndex. Navigator arrow clicks
 * move the binding source, and with ColumnAutoWidth the columns share the view's width equally on
 * each resize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using SeltaTro.Data;
using System.Reflection;
using System.Linq;

namespace SeltaTro.DataControls
{
    public partial class DataView : UserControl
    {
        public DataView()
        {
            InitializeComponent();
            // The grid reads from the binding source, so moving the source's position moves the
            // grid's current row.
            dataGrid1.DataSource = bindingSource1;
            
            
        }
        
        public object DataSource 
        {
            get { return bindingSource1.DataSource; }
            set { 
                bindingSource1.DataSource = value; 
                // The binding source is set first because the table style's mapping name is taken
                // from it.
                InializeGrid(value);
            }
        }
        public int CurrentRowIndex
        {
            get { return dataGrid1.CurrentRowIndex; }
        }
        private void InializeGrid(object source)
        {
            if (source != null)
            {
                // The grid points at the raw source only while styles are rebuilt; it is rebound
                // to the binding source at the end.
                dataGrid1.DataSource = source;
                dataGrid1.TableStyles.Clear();
                Type t = source.GetType();
                
                // Only List<T> gets custom columns; other sources keep the grid's default columns.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type elementType = t.GetGenericArguments()[0];
                    DataGridTableStyle tableStyle = new DataGridTableStyle();
                    // A table style applies only when its mapping name matches the list name the
                    // grid sees, hence the name comes from the binding source.
                    tableStyle.MappingName = this.bindingSource1.GetListName(null);
                    PropertyInfo[] pi = elementType.GetProperties();
                    List<VisibleInListView> visibleColumns = new List<VisibleInListView>();
                    foreach (var item in pi)
                    {
                        Trace.WriteLine(item.Name);
                        if(Attribute.IsDefined(item,typeof(VisibleInListView)))
                        {
                            object[] atts = item.GetCustomAttributes(typeof(VisibleInListView),true);
                            if (atts != null && atts.Length > 0)
                            {
                                VisibleInListView column = (atts[0] as VisibleInListView);
                                // Recording the property name on the attribute lets the next loop
                                // bind each column by name.
                                column.MappingName = item.Name;
                                visibleColumns.Add(column);
                            }
                        }
                    }
                    // OrderBy is stable, so properties sharing a ColumnIndex keep the order
                    // GetProperties returned.
                    visibleColumns = new List<VisibleInListView>(visibleColumns.OrderBy(column => column.ColumnIndex));
                    foreach (var item in visibleColumns)
                    {
                        DataGridTextBoxColumn gridColumn = new DataGridTextBoxColumn();
                        if(string.IsNullOrEmpty(item.Caption))
                            gridColumn.HeaderText = item.MappingName;
                        else
                            gridColumn.HeaderText = item.Caption;
                        gridColumn.MappingName = item.MappingName;
                        // Equal share of the width less 60: a 378-wide view with 3 columns gives
                        // (378 - 60) / 3 = 106 each.
                        if(ColumnAutoWidth)
                            gridColumn.Width = (this.ClientRectangle.Width - 60) / visibleColumns.Count;
                        else
                            gridColumn.Width = item.Width;
                        gridColumn.Format = item.DataFormat;
                        tableStyle.GridColumnStyles.Add(gridColumn);
                    }
                    dataGrid1.TableStyles.Add(tableStyle);
                }
                dataGrid1.DataSource = bindingSource1;
            }
            // Set even when the source is null, which lets the resize handler start adjusting
            // widths.
            IsInitialized = true;
        }
        public event DatabaseNavigator.NavigatorButtonClicked ButtonClick;

        /// <summary>
        /// Re-raises navigator clicks, passing on the original sender and arguments; unless a
        /// handler sets Handled, the arrows then move the grid's current row.
        /// </summary>
        private void databaseNavigator1_ButtonClick(object sender, NavigatorButtonClickedArgs args)
        {
            if (ButtonClick != null)
            {
                ButtonClick(sender, args);
            }
            if (args.Handled)
                return;
            // Only the four arrow buttons are acted on here; the other buttons are left to
            // ButtonClick subscribers.
            switch (args.ButtonType)
            {
                case DatabaseNavigator.NavigatorButton.First: bindingSource1.MoveFirst(); break;
                case DatabaseNavigator.NavigatorButton.Prior: bindingSource1.MovePrevious(); break;
                case DatabaseNavigator.NavigatorButton.Next: bindingSource1.MoveNext(); break;
                case DatabaseNavigator.NavigatorButton.Last: bindingSource1.MoveLast(); break;
            }
        }
        private bool IsInitialized = false;
        private bool _ColumnAutoWidth = true;
        public bool ColumnAutoWidth
        {
            get { return _ColumnAutoWidth; }
            set { _ColumnAutoWidth = value; }
        }
        public bool ShowAdd
        {
            get { return databaseNavigator1.ShowAdd; }
            set { databaseNavigator1.ShowAdd = value; }
        }
        public bool ShowClear
        {
            get { return databaseNavigator1.ShowClear; }
            set { databaseNavigator1.ShowClear = value; }
        }
        public bool ShowDelete
        {
            get { return databaseNavigator1.ShowDelete; }
            set { databaseNavigator1.ShowDelete = value; }
        }
        public bool ShowEdit
        {
            get { return databaseNavigator1.ShowEdit; }
            set { databaseNavigator1.ShowEdit = value; }
        }
        public bool ShowExport
        {
            get { return databaseNavigator1.ShowExport; }
            set { databaseNavigator1.ShowExport = value; }
        }
        public bool ShowPrint
        {
            get { return databaseNavigator1.ShowPrint; }
            set { databaseNavigator1.ShowPrint = value; }
        }

        private void dataGrid1_Resize(object sender, EventArgs e)
        {
            // Only the first table style is resized, matching the single style InializeGrid adds.
            if (IsInitialized && ColumnAutoWidth && dataGrid1.TableStyles.Count > 0)
            {
                DataGridTableStyle tableStyle = dataGrid1.TableStyles[0];
                // Guards the division below against a style with no columns.
                if (tableStyle.GridColumnStyles.Count == 0)
                    return;
                int width = (this.ClientRectangle.Width - 60) / tableStyle.GridColumnStyles.Count;
                foreach (DataGridColumnStyle item in tableStyle.GridColumnStyles)
                {
                    item.Width = width;
                }
            }
        }
    }
}
