// Stand-in for the camera server's ImageCaptureService (library "CameraLibrary") and its generated server side,
// which the repo does not hold. There is no camera here: a capture is recorded by scale number.
using System.Collections.Generic;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using SeltaTro.SolleNia;

namespace BackOffice
{
    [StandardClassFactory]
    [Service(Name = "ImageCaptureService", InvokerClass = typeof(ImageCaptureService_Invoker), ActivatorClass = typeof(ImageCaptureService_Activator))]
    public class ImageCaptureService : Service, IImageCaptureService
    {
        /// <summary>
        /// The scale numbers whose camera was asked for an image, in order.
        /// </summary>
        public static readonly List<int> Captures = new List<int>();

        public bool CaptureImage(int ScaleNumber)
        {
            Captures.Add(ScaleNumber);
            return true;
        }
    }

    [InvokerAttribute]
    public class ImageCaptureService_Invoker : Invoker
    {
        public static void Invoke_CaptureImage(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            int __value_ScaleNumber = __Message.ReadInt32("ScaleNumber");
            var __result = ((IImageCaptureService)__Instance).CaptureImage(__value_ScaleNumber);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "CameraLibrary", "ImageCaptureService", "CaptureImageResponse");
            __Message.WriteBoolean("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }
    }

    [ActivatorAttribute]
    public class ImageCaptureService_Activator : ServiceActivator
    {
        public override IROService CreateInstance()
        {
            return new ImageCaptureService();
        }
    }
}
