/*
 * Creates service instances for server-side dispatch. The attribute hands out a
 * StandardClassFactory, which builds a new instance on each AcquireInstance call and activates it
 * for the client. On release, the factory deactivates the instance and disposes it.
 */
namespace RemObjects.SDK.Server.ClassFactories {
	using System;
	
	public class StandardClassFactoryAttribute : ClassFactoryAttribute {
	
		public override IClassFactory CreateClassFactory(string aInterfaceName, Type aType) {
			return new StandardClassFactory(aInterfaceName, aType);
		}	
		
		public override IClassFactory CreateClassFactory(string aInterfaceName, Type aType, ServiceAttribute aAttribute) {
			return new StandardClassFactory(aInterfaceName, aType, aAttribute);
		}	
	}
	
	public class StandardClassFactory : ClassFactory {
	
		protected internal StandardClassFactory (string aInterfaceName, Type aType) 
			: base (aInterfaceName, aType) 
		{
		}	
		
		protected internal StandardClassFactory (string aInterfaceName, Type aType, ServiceAttribute aAttribute) 
			: base (aInterfaceName, aType, aAttribute) 
		{
		}

		public override IROService AcquireInstance (Guid aClientID) {
			IROService result = DoCreateInstance();
			// If activation throws, the new instance is released before the exception is rethrown,
			// so the caller never receives a half-activated instance.
			try {
				ActivateInstance (aClientID, result);
			}
			catch (Exception) {
				ReleaseInstance (aClientID, result);
				throw;
			}
				
			return result;			
		}	
		
		public override void ReleaseInstance (Guid aClientID, IROService aInstance) {
			if (aInstance == null) return;
			// Disposal sits in finally, so an IDisposable instance is disposed even when
			// deactivation throws; a null instance is ignored.
			try {
				this.DeactivateInstance (aClientID, aInstance);
			}
			finally {
				IDisposable disposable = aInstance as IDisposable;
				if (disposable != null) disposable.Dispose();	
			}
		}
	}
}
