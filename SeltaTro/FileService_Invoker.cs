using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;

namespace SeltaTro
	{
	//
	// Reads each call's parameters under the names FileService_AsyncProxy writes them, calls
	// FileService and writes its result as "Result"; calls with no result send no response.
	//

	[InvokerAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public class FileService_Invoker : Invoker
		{
		public FileService_Invoker()
			: base()
			{
			}

		public static void Invoke_GetDirectory(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string SearchPath = __Message.ReadAnsiString(@"SearchPath");
			TFileInfo[] __Result = ((IFileService)(__Instance)).GetDirectory(SearchPath);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"GetDirectoryResponse");
			__Message.Write(@"Result", __Result, typeof(TFileInfo[]), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetDirectory

		public static void Invoke_GetFile(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Filename = __Message.ReadAnsiString(@"Filename");
			Binary __Result = ((IFileService)(__Instance)).GetFile(Filename);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"GetFileResponse");
			__Message.Write(@"Result", __Result, typeof(Binary), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetFile

		public static void Invoke_PutFile(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Filename = __Message.ReadAnsiString(@"Filename");
			Binary Data = (Binary)__Message.Read(@"Data", typeof(Binary), StreamingFormat.Default);
			__ObjectList.Add(Data);
			((IFileService)(__Instance)).PutFile(Filename,Data);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"PutFileResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_PutFile

		public static void Invoke_DeleteFile(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Filename = __Message.ReadAnsiString(@"Filename");
			((IFileService)(__Instance)).DeleteFile(Filename);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"DeleteFileResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_DeleteFile

		public static void Invoke_RenameFile(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string OriginalFilename = __Message.ReadAnsiString(@"OriginalFilename");
			string NewFilename = __Message.ReadAnsiString(@"NewFilename");
			((IFileService)(__Instance)).RenameFile(OriginalFilename,NewFilename);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"RenameFileResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_RenameFile

		public static void Invoke_DirectoryExists(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Directory = __Message.ReadAnsiString(@"Directory");
			bool __Result = ((IFileService)(__Instance)).DirectoryExists(Directory);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"DirectoryExistsResponse");
			__Message.WriteBoolean(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_DirectoryExists

		public static void Invoke_CreateDirectory(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Directory = __Message.ReadAnsiString(@"Directory");
			((IFileService)(__Instance)).CreateDirectory(Directory);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"CreateDirectoryResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_CreateDirectory

		public static void Invoke_DeleteDirectory(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Directory = __Message.ReadAnsiString(@"Directory");
			((IFileService)(__Instance)).DeleteDirectory(Directory);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"DeleteDirectoryResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_DeleteDirectory

		public static void Invoke_FileExists(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Filename = __Message.ReadAnsiString(@"Filename");
			bool __Result = ((IFileService)(__Instance)).FileExists(Filename);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"FileService", @"FileExistsResponse");
			__Message.WriteBoolean(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_FileExists
		} // FileService_Invoker

	[ActivatorAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
	public class FileService_Activator : ServiceActivator
		{
		public FileService_Activator()
			: base()
			{
			}

		public override IROService CreateInstance()
			{
			return new FileService();
			} // CreateInstance

		} // FileService_Activator

	} // namespace
