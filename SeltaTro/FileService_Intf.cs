using System;
using RemObjects.SDK.Types;

namespace SeltaTro
{
    /// <summary>
    /// The device's files as a service (library "CommonLibrary"): list a folder, get, put, rename and delete a file,
    /// and look up, create and delete folders.
    /// </summary>
    public interface IFileService : RemObjects.SDK.IROService
    {
        TFileInfo[] GetDirectory(string SearchPath);
        Binary GetFile(string Filename);
        void PutFile(string Filename, Binary Data);
        void DeleteFile(string Filename);
        void RenameFile(string OriginalFilename, string NewFilename);
        bool DirectoryExists(string Directory);
        void CreateDirectory(string Directory);
        void DeleteDirectory(string Directory);
        bool FileExists(string Filename);
    }

    /// <summary>
    /// Asynchronous form of IFileService. Every Begin method has a matching End method, which must be called with the
    /// returned IAsyncResult to finish the call and collect its result.
    /// </summary>
    public interface IFileService_Async : RemObjects.SDK.IROService_Async
    {
        IAsyncResult BeginGetDirectory(string SearchPath, AsyncCallback __Callback, object __UserData);
        TFileInfo[] EndGetDirectory(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetFile(string Filename, AsyncCallback __Callback, object __UserData);
        Binary EndGetFile(IAsyncResult __AsyncResult);

        IAsyncResult BeginPutFile(string Filename, Binary Data, AsyncCallback __Callback, object __UserData);
        void EndPutFile(IAsyncResult __AsyncResult);

        IAsyncResult BeginDeleteFile(string Filename, AsyncCallback __Callback, object __UserData);
        void EndDeleteFile(IAsyncResult __AsyncResult);

        IAsyncResult BeginRenameFile(string OriginalFilename, string NewFilename, AsyncCallback __Callback, object __UserData);
        void EndRenameFile(IAsyncResult __AsyncResult);

        IAsyncResult BeginDirectoryExists(string Directory, AsyncCallback __Callback, object __UserData);
        bool EndDirectoryExists(IAsyncResult __AsyncResult);

        IAsyncResult BeginCreateDirectory(string Directory, AsyncCallback __Callback, object __UserData);
        void EndCreateDirectory(IAsyncResult __AsyncResult);

        IAsyncResult BeginDeleteDirectory(string Directory, AsyncCallback __Callback, object __UserData);
        void EndDeleteDirectory(IAsyncResult __AsyncResult);

        IAsyncResult BeginFileExists(string Filename, AsyncCallback __Callback, object __UserData);
        bool EndFileExists(IAsyncResult __AsyncResult);
    }
}
