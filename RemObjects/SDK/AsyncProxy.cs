/*
 * Abstract base for asynchronous proxies: its four constructors forward unchanged to Proxy, and it
 * overrides __GetMessage to return __Message.Clone() instead of __Message.
 */
namespace RemObjects.SDK
{
  public abstract class AsyncProxy : Proxy
  {
    public AsyncProxy(IMessage iMessage, IClientChannel iClientChannel) : 
        base(iMessage, iClientChannel)
    {
    }
    
    public AsyncProxy(IRemoteService aRemoteService) : 
        base(aRemoteService)
    {
    }
    
    public AsyncProxy(IMessage iMessage, IClientChannel iClientChannel, string aOverrideInterfaceName) : 
        base(iMessage, iClientChannel, aOverrideInterfaceName)
    {
    }
    
    public AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName)
    {
    }
    
    protected override IMessage __GetMessage()
    {
      // Each asynchronous call builds its request on the object that Clone returns, not on the
      // stored __Message.
      return this.__Message.Clone();
    }
  }
}
