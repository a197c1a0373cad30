/*
 * Asynchronous counterpart of the ImageCaptureService client proxy: BeginCaptureImage builds the
 * same CaptureImage request and hands it to the channel's AsyncDispatch, and EndCaptureImage reads
 * the Boolean result from the reply.
 */
using System;

using RemObjects.SDK;
using RemObjects.SDK.Cloners;
using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia
{
  public class ImageCaptureService_AsyncProxy : AsyncProxy, IImageCaptureService_Async {

    public ImageCaptureService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel) {
    }
    
    public ImageCaptureService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    public ImageCaptureService_AsyncProxy(IRemoteService aRemoteService) : base(aRemoteService) {
    }
    
    public ImageCaptureService_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName) {
    }

    protected override string __GetInterfaceName() {
      return "ImageCaptureService";
    }

    /// <summary>
    /// Returns at once; the callback and user data go to AsyncDispatch, and the returned
    /// IAsyncResult must later be passed to EndCaptureImage.
    /// </summary>
    public virtual IAsyncResult BeginCaptureImage(int ScaleNumber, AsyncCallback __Callback, object __UserData) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CameraLibrary", this.__GetActiveInterfaceName(), "CaptureImage");
      __Message.WriteInt32("ScaleNumber", ScaleNumber);
      __Message.FinalizeMessage();
      IAsyncResult __AsyncResult = this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
      return __AsyncResult;
    }

    /// <summary>
    /// Takes the reply message from the IAsyncResult, which must come from BeginCaptureImage since
    /// it is cast to IClientAsyncResult, then reads "Result" and clears the message.
    /// </summary>
    public virtual System.Boolean EndCaptureImage(IAsyncResult __AsyncResult) {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      System.Boolean __result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __result;
    }
  }
}
