/*
 * Base for serializable data types. Reading and writing default to the serializer's generic
 * ReadObject and WriteObject. No attributes are reported unless a subclass overrides the attribute
 * methods. Subclasses raise PropertyChanged through TriggerPropertyChanged.
 */
using System;
using RemObjects.SDK;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RemObjects.SDK.Types
{
    [Serializable]
    public abstract class ComplexType : INotifyPropertyChanged
    {
        public ComplexType()
        {
        }

        public virtual string TypeName
        {
            // Uses the runtime type, so each subclass reports its own class name without
            // overriding this.
            get { return this.GetType().Name; }
        }

        public virtual int GetAttributeCount()
        {
            return 0;
        }

        public virtual string GetAttributeName(int aIndex)
        {
            return null;
        }

        public virtual string GetAttributeValue(int aIndex)
        {
            return null;
        }


        public virtual void WriteComplex(Serializer aSerializer)
        {
            aSerializer.WriteObject(this);
        }

        public virtual void ReadComplex(Serializer aSerializer)
        {
            aSerializer.ReadObject(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void TriggerPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
