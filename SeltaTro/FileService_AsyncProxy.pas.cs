/*
 * Client-side asynchronous proxy for the FileService interface, offering file and directory
 * operations as Begin/End pairs. Each Begin method builds a request on the message from
 * __GetMessage for library CommonLibrary and the active interface name. It writes the file or
 * directory names as ANSI strings (plus a Binary payload for PutFile), finalizes the message and
 * passes it to AsyncDispatch with the caller's callback and state. Each End method gets the
 * message back from the IClientAsyncResult, reads Result when the operation returns one, and then
 * clears the message. Operations without a result still have an End method that gets and clears
 * the message.
 */
namespace SeltaTro
{
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  /// <summary>
  /// Uses the same construction and dispatch pattern as DatabaseService_AsyncProxy and implements
  /// IFileService_Async with virtual Begin and End methods.
  /// </summary>
  public class FileService_AsyncProxy : RemObjects.SDK.AsyncProxy, IFileService_Async
  {
    /// <summary>
    /// The constructors only forward to AsyncProxy. They take either a message and client channel
    /// or a remote service, each with an optional aOverrideInterfaceName.
    /// </summary>
    public FileService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) : 
        base(aMessage, aClientChannel)
    {
    }
    
    public FileService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) : 
        base(aMessage, aClientChannel, aOverrideInterfaceName)
    {
    }
    
    public FileService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) : 
        base(aRemoteService)
    {
    }
    
    public FileService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName)
    {
    }
    
    /// <summary>
    /// Returns the literal FileService to the base class; requests name the interface through
    /// __GetActiveInterfaceName() rather than calling this method.
    /// </summary>
    protected override string __GetInterfaceName()
    {
      return "FileService";
    }
    
    /// <summary>
    /// Sends SearchPath as an ANSI string; the reply is decoded as an array of TFileInfo.
    /// </summary>
    public virtual System.IAsyncResult BeginGetDirectory(string SearchPath, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetDirectory");
      message.WriteAnsiString("SearchPath", SearchPath);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual TFileInfo[] EndGetDirectory(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TFileInfo[] result;
      // Read returns an object that is cast to TFileInfo[]. If the object has another runtime
      // type, the cast throws InvalidCastException, and a null result passes through as null.
      result = ((TFileInfo[])(message.Read("Result", typeof(TFileInfo[]), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Requests a file by Filename; its content comes back as a Binary in EndGetFile.
    /// </summary>
    public virtual System.IAsyncResult BeginGetFile(string Filename, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetFile");
      message.WriteAnsiString("Filename", Filename);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual RemObjects.SDK.Types.Binary EndGetFile(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      RemObjects.SDK.Types.Binary result;
      // The Binary is held in a local so that Clear can run before the method returns the object
      // that Read produced.
      result = ((RemObjects.SDK.Types.Binary)(message.Read("Result", typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Writes Filename, then the Data payload as a Binary field through the general Write. The
    /// operation has no result, so EndPutFile reads nothing.
    /// </summary>
    public virtual System.IAsyncResult BeginPutFile(string Filename, RemObjects.SDK.Types.Binary Data, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "PutFile");
      message.WriteAnsiString("Filename", Filename);
      message.Write("Data", Data, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    /// <summary>
    /// No Result field is read here; the method only retrieves the message and clears it. Like the
    /// other End methods, it throws at the cast if given an IAsyncResult that is not an
    /// IClientAsyncResult.
    /// </summary>
    public virtual void EndPutFile(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      message.Clear();
    }
    
    /// <summary>
    /// Sends only Filename; as with PutFile, the End method returns void.
    /// </summary>
    public virtual System.IAsyncResult BeginDeleteFile(string Filename, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteFile");
      message.WriteAnsiString("Filename", Filename);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual void EndDeleteFile(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      message.Clear();
    }
    
    /// <summary>
    /// Writes OriginalFilename before NewFilename, both as ANSI strings; nothing is returned.
    /// </summary>
    public virtual System.IAsyncResult BeginRenameFile(string OriginalFilename, string NewFilename, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "RenameFile");
      message.WriteAnsiString("OriginalFilename", OriginalFilename);
      message.WriteAnsiString("NewFilename", NewFilename);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual void EndRenameFile(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      message.Clear();
    }
    
    /// <summary>
    /// Sends Directory as an ANSI string. The answer comes back as a bool through ReadBoolean, the
    /// same read that FileExists uses.
    /// </summary>
    public virtual System.IAsyncResult BeginDirectoryExists(string Directory, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "DirectoryExists");
      message.WriteAnsiString("Directory", Directory);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual bool EndDirectoryExists(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool result;
      result = message.ReadBoolean("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Like DeleteDirectory below, this sends only Directory, and its End method returns nothing
    /// and only clears the message.
    /// </summary>
    public virtual System.IAsyncResult BeginCreateDirectory(string Directory, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "CreateDirectory");
      message.WriteAnsiString("Directory", Directory);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual void EndCreateDirectory(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      message.Clear();
    }
    
    public virtual System.IAsyncResult BeginDeleteDirectory(string Directory, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteDirectory");
      message.WriteAnsiString("Directory", Directory);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual void EndDeleteDirectory(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      message.Clear();
    }
    
    /// <summary>
    /// Sends Filename as an ANSI string and gets a bool back.
    /// </summary>
    public virtual System.IAsyncResult BeginFileExists(string Filename, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "FileExists");
      message.WriteAnsiString("Filename", Filename);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual bool EndFileExists(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool result;
      // The bool value is copied into result before Clear, so clearing the message cannot change
      // the value that is returned.
      result = message.ReadBoolean("Result");
      message.Clear();
      return result;
    }
  }
}
