/*
 * Client side of a RemObjects SDK remote interface named ImageCaptureService:
 * ImageCaptureService_Proxy turns each CaptureImage call into a request message, sends it over the
 * client channel and waits for the Boolean reply. CoImageCaptureService is a factory that hands
 * out the proxy typed as IImageCaptureService.
 */
using System;

using RemObjects.SDK;
using RemObjects.SDK.Cloners;
using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia
{
  public class ImageCaptureService_Proxy : Proxy, IImageCaptureService {

    public ImageCaptureService_Proxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel) {
    }
    
    public ImageCaptureService_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    public ImageCaptureService_Proxy(IRemoteService aRemoteService) : base(aRemoteService) {
    }
    
    public ImageCaptureService_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName) {
    }

    /// <summary>
    /// Interface name the base Proxy uses for requests; the constructors taking
    /// aOverrideInterfaceName pass another name to the base.
    /// </summary>
    protected override string __GetInterfaceName() {
      return "ImageCaptureService";
    }

    /// <summary>
    /// Writes ScaleNumber into a request addressed to CameraLibrary and the active interface name,
    /// dispatches it synchronously, reads the Boolean "Result" from the reply and clears the
    /// message.
    /// </summary>
    public virtual System.Boolean CaptureImage(int ScaleNumber) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CameraLibrary", this.__GetActiveInterfaceName(), "CaptureImage");
      __Message.WriteInt32("ScaleNumber", ScaleNumber);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      System.Boolean __result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __result;
    }
  }
  
  public class CoImageCaptureService {

    public static IImageCaptureService Create(IMessage aMessage, IClientChannel aClientChannel) {
      return new ImageCaptureService_Proxy (aMessage, aClientChannel);
    }
    
    public static IImageCaptureService Create(IRemoteService aRemoteService) {
      return new ImageCaptureService_Proxy (aRemoteService);
    }
  }


}
