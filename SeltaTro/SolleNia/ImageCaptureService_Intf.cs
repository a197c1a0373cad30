using System;

namespace SeltaTro.SolleNia
{
    /// <summary>
    /// The camera server's operation (library "CameraLibrary"): capture an image from the camera at a scale.
    /// </summary>
    public interface IImageCaptureService : RemObjects.SDK.IROService
    {
        bool CaptureImage(int ScaleNumber);
    }

    /// <summary>
    /// Asynchronous form of IImageCaptureService; EndCaptureImage takes the IAsyncResult that BeginCaptureImage
    /// returned.
    /// </summary>
    public interface IImageCaptureService_Async : RemObjects.SDK.IROService_Async
    {
        IAsyncResult BeginCaptureImage(int ScaleNumber, AsyncCallback __Callback, object __UserData);
        bool EndCaptureImage(IAsyncResult __AsyncResult);
    }
}
