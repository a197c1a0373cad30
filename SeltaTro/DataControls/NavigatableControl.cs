/*
 * Base control for data views driven by a navigator: each operation is a virtual no-op for
 * subclasses to override, and assigning DataSource stores the value and then calls the
 * DataSourceChanged hook so a subclass can rebind.
 */
using System.Windows.Forms;

namespace SeltaTro.DataControls
{
    public partial class NavigatableControl : UserControl
    {
        public NavigatableControl()
        {
            InitializeComponent();
        }
        public object _DataSource;
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                this.DataSourceChanged();
            }
        }
        /// <summary>
        /// Called after the new value is stored, so overrides can already read DataSource.
        /// </summary>
        protected virtual void DataSourceChanged()
        { 
        }
        public virtual void Append() 
        { 
        }
        public virtual void Delete()
        { 
        }
        public virtual void Edit()
        { 
        }
        public virtual void First() 
        { 
        }
        public virtual void Last()
        { 
        }
        public virtual void Next() 
        {
        }
        public virtual void Prior()
        {

        }
        public virtual void RefreshDataSource()
        { 
        }

        
    }
}
