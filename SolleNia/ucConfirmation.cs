/*
 * Shows a table for the operator to confirm, with OK and Cancel buttons that call back into the
 * main form through Controller.MainForm. Setting DataSource rebuilds the grid on the UI thread
 * with one text column per table column. The grid is disabled, so it only displays data.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SolleNia
{
    public class ucConfirmation : UserControl
    {
        private IContainer components;
        private SeltaTro.Controls.HeaderControl headerControl1;
        private SeltaTro.Controls.ButtonBar buttonBar1;
        private DataGrid dataGrid1;
        private DataTable _DataSource;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.headerControl1 = new SeltaTro.Controls.HeaderControl();
            this.buttonBar1 = new SeltaTro.Controls.ButtonBar();
            this.dataGrid1 = new DataGrid();
            base.SuspendLayout();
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
            this.headerControl1.Offset = 1;
            this.headerControl1.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.headerControl1.ShowCloseButton = false;
            this.headerControl1.Size = new System.Drawing.Size(648, 62);
            this.headerControl1.TabIndex = 2;
            this.headerControl1.Text = "Please Confirm";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Windows;
            this.headerControl1.UseTheme = true;
            // 
            // buttonBar1
            // 
            this.buttonBar1.ArrowColor = Color.Green;
            this.buttonBar1.ArrowColorDisabled = Color.DarkGray;
            this.buttonBar1.ArrowColorPressed = Color.Chartreuse;
            this.buttonBar1.BorderColor = Color.Black;
            this.buttonBar1.BorderWidth = 2;
            this.buttonBar1.ButtonColorPressed = Color.Empty;
            this.buttonBar1.ButtonsPerPage = 2;
            this.buttonBar1.Dock = DockStyle.Bottom;
            this.buttonBar1.ForeColor = Color.White;
            this.buttonBar1.GradientEnd = Color.DodgerBlue;
            this.buttonBar1.GradientStart = Color.RoyalBlue;
            this.buttonBar1.HighlightColor = Color.White;
            this.buttonBar1.Images = null;
            this.buttonBar1.Location = new Point(0, 324);
            this.buttonBar1.Name = "buttonBar1";
            this.buttonBar1.Offset = 1;
            this.buttonBar1.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
            this.buttonBar1.ShadowColor = Color.DimGray;
            this.buttonBar1.Size = new Size(648, 77);
            this.buttonBar1.TabIndex = 3;
            this.buttonBar1.Text = "buttonBar1";
            this.buttonBar1.TextColorPressed = Color.Black;
            this.buttonBar1.TextStyle = SeltaTro.TextStyle.Windows;
            this.buttonBar1.UseTheme = true;
            this.buttonBar1.ButtonClick += new SeltaTro.Controls.ButtonBar.ButtonClickEventHandler(this.buttonBar1_ButtonClick);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.FromArgb(((System.Int32)(128)), ((System.Int32)(128)), ((System.Int32)(128)));
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Enabled = false;
            this.dataGrid1.Font = new Font("Arial", 20.0F, FontStyle.Bold);
            this.dataGrid1.Location = new Point(0, 62);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(648, 262);
            this.dataGrid1.TabIndex = 4;
            base.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.Controls.Add(this.dataGrid1);
            base.Controls.Add(this.buttonBar1);
            base.Controls.Add(this.headerControl1);
            base.Name = "ucConfirmation";
            base.Size = new System.Drawing.Size(648, 401);
            base.ResumeLayout(false);
        }

        public DataTable DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
                UpdateDisplay();
            }
        }

        /// <summary>
        /// A parameterless delegate, so that UpdateDisplay itself can be queued with BeginInvoke.
        /// </summary>
        private delegate void MethodInvoker();

        private void UpdateDisplay()
        {
            if (base.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(this.UpdateDisplay);
                // BeginInvoke queues the call and returns at once, so the DataSource setter can
                // finish before the grid shows the new table.
                BeginInvoke(method, null);
            }
            else
            {
                // Unbinding first means that a null DataSource leaves an empty grid.
                dataGrid1.DataSource = null;
                if (this.DataSource != null)
                {
                    dataGrid1.DataSource = this.DataSource;
                    dataGrid1.TableStyles.Clear();
                    DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
                    // The grid applies a table style only when its MappingName equals the bound
                    // list's name, which for a DataTable is its TableName.
                    dataGridTableStyle.MappingName = DataSource.TableName;
                    foreach (DataColumn dataColumn in this.DataSource.Columns)
                    {
                        DataGridColumnStyle dataGridColumnStyle = new DataGridTextBoxColumn();
                        // Each column gets half the grid width less 20 pixels: at the designed
                        // width of 648 that is 314, so two columns span all but 20 pixels.
                        dataGridColumnStyle.Width = (dataGrid1.Width - 20) / 2;
                        dataGridColumnStyle.MappingName = dataColumn.ColumnName;
                        dataGridColumnStyle.HeaderText = dataColumn.ColumnName;
                        dataGridTableStyle.GridColumnStyles.Add(dataGridColumnStyle);
                    }
                    dataGrid1.TableStyles.Add(dataGridTableStyle);
                }
            }
        }

        public ucConfirmation()
        {
            this.InitializeComponent();
            buttonBar1.AddItem("OK");
            buttonBar1.AddItem("Cancel");
        }

        private void buttonBar1_ButtonClick(SeltaTro.Controls.ButtonBarItem item)
        {
            // The buttons are told apart only by their captions, as added in the constructor.
            if(item.Caption == "Cancel")
            {
                Controller.MainForm.ResetStation();
            }
            if (item.Caption == "OK")
            {
                Controller.MainForm.Confirmed();
            }
        }
    }
}
