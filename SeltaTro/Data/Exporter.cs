/*
 * Component holding a list of exportable types and a Session; callers fill ExportableTypes through
 * the returned list, and the container constructor adds the component to that container so it is
 * disposed with it.
 */
using SeltaTro.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeltaTro.Data
{
    public partial class Exporter : Component
    {
        private List<Type> _ExportableTypes = new List<Type>();
        public List<Type> ExportableTypes { get { return _ExportableTypes; } }
        public Exporter()
        {
            InitializeComponent();
        }
        public Exporter(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        public Session session { get; set; }
        
        public void Execute(string ExportName)
        { 
        }
    }
}
