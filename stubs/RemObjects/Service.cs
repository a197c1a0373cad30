// Stand-in for the remoting SDK's service side (RemObjects.SDK.Server: Service, ServiceAttribute, Invoker,
// ServiceActivator, class factories, ObjectDisposer, ResponseOptions). A service class carries [Service], which
// names its invoker (static Invoke_<Method> members) and its activator; its class factory attribute, or else
// StandardClassFactory, hands out the instance for each call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RemObjects.SDK.Server.ClassFactories;

namespace RemObjects.SDK.Server
{
    public enum ResponseOptions
    {
        roDefault,
        roNoResponse
    }

    public class Service : Component, IROService
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public Type InvokerClass { get; set; }
        public Type ActivatorClass { get; set; }
    }

    public class Invoker
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class InvokerAttribute : Attribute
    {
    }

    public abstract class ServiceActivator
    {
        public abstract IROService CreateInstance();
    }

    public interface IClassFactory
    {
        IROService AcquireInstance(Guid aClientID);
        void ReleaseInstance(Guid aClientID, IROService aInstance);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public abstract class ClassFactoryAttribute : Attribute
    {
        public abstract IClassFactory CreateClassFactory(string aInterfaceName, Type aType);
        public abstract IClassFactory CreateClassFactory(string aInterfaceName, Type aType, ServiceAttribute aAttribute);
    }

    public abstract class ClassFactory : IClassFactory
    {
        private readonly Type fType;
        private readonly ServiceAttribute fAttribute;

        protected ClassFactory(string aInterfaceName, Type aType) : this(aInterfaceName, aType, null)
        {
        }

        protected ClassFactory(string aInterfaceName, Type aType, ServiceAttribute aAttribute)
        {
            fType = aType;
            fAttribute = aAttribute;
        }

        public abstract IROService AcquireInstance(Guid aClientID);
        public abstract void ReleaseInstance(Guid aClientID, IROService aInstance);

        /// <summary>
        /// Through the service's activator when it names one, else its parameterless constructor.
        /// </summary>
        protected IROService DoCreateInstance()
        {
            if (fAttribute != null && fAttribute.ActivatorClass != null)
                return ((ServiceActivator)Activator.CreateInstance(fAttribute.ActivatorClass)).CreateInstance();
            return (IROService)Activator.CreateInstance(fType);
        }

        protected virtual void ActivateInstance(Guid aClientID, IROService aInstance)
        {
        }

        protected virtual void DeactivateInstance(Guid aClientID, IROService aInstance)
        {
        }
    }

    /// <summary>
    /// Disposes the parameters an invoker has read once the call is over.
    /// </summary>
    public class ObjectDisposer : IDisposable
    {
        private readonly List<object> fObjects;

        public ObjectDisposer(int aCapacity)
        {
            fObjects = new List<object>(aCapacity);
        }

        public void Add(object aObject)
        {
            fObjects.Add(aObject);
        }

        public void Dispose()
        {
            foreach (object lObject in fObjects)
                if (lObject is IDisposable) ((IDisposable)lObject).Dispose();
        }
    }

    /// <summary>
    /// The services found in TypeManager.TypeAssemblies, by the name their [Service] gives (or their class name).
    /// </summary>
    internal class ServiceRegistry
    {
        private readonly Dictionary<string, KeyValuePair<Type, IClassFactory>> fServices = new Dictionary<string, KeyValuePair<Type, IClassFactory>>();

        public ServiceRegistry()
        {
            foreach (System.Reflection.Assembly lAssembly in TypeManager.TypeAssemblies)
                foreach (Type lType in lAssembly.GetTypes())
                {
                    ServiceAttribute lService = (ServiceAttribute)Attribute.GetCustomAttribute(lType, typeof(ServiceAttribute), false);
                    if (lService == null) continue;
                    string lName = lService.Name ?? lType.Name;
                    ClassFactoryAttribute lFactory = (ClassFactoryAttribute)Attribute.GetCustomAttribute(lType, typeof(ClassFactoryAttribute), false);
                    fServices[lName] = new KeyValuePair<Type, IClassFactory>(lService.InvokerClass,
                        lFactory != null ? lFactory.CreateClassFactory(lName, lType, lService) : new StandardClassFactory(lName, lType, lService));
                }
        }

        /// <summary>
        /// Runs the request through the service's invoker; the reply is written into the same message.
        /// Returns false when the method sends no response.
        /// </summary>
        public bool Invoke(Message aMessage, IServerChannelInfo aChannelInfo)
        {
            KeyValuePair<Type, IClassFactory> lService;
            if (!fServices.TryGetValue(aMessage.InterfaceName, out lService))
                throw new Exception("Unknown service '" + aMessage.InterfaceName + "'.");
            System.Reflection.MethodInfo lMethod = lService.Key.GetMethod("Invoke_" + aMessage.MessageName);
            if (lMethod == null)
                throw new Exception("Unknown method '" + aMessage.MessageName + "' in service '" + aMessage.InterfaceName + "'.");

            IROService lInstance = lService.Value.AcquireInstance(aMessage.ClientID);
            object[] lArguments = { lInstance, aMessage, aChannelInfo, null };
            try
            {
                lMethod.Invoke(null, lArguments);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw e.InnerException;
            }
            finally
            {
                lService.Value.ReleaseInstance(aMessage.ClientID, lInstance);
            }
            return (ResponseOptions)lArguments[3] != ResponseOptions.roNoResponse;
        }
    }
}
