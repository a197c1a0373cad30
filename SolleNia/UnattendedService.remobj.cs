/*
 * Server-side dispatch for the UnattendedService remote interface: each Invoke_ method reads its
 * named parameters from the incoming message, casts the service instance to IUnattendedService,
 * calls the matching method, then builds and finalizes a response message in the UnattendedLibrary
 * namespace. Methods that return a value write it as "Result" and report roDefault. The rest
 * finalize an empty response and report roNoResponse. The activator supplies the UnattendedService
 * object that these static handlers receive as __Instance.
 */
namespace SolleNia {
using RemObjects.SDK;
using RemObjects.SDK.Serialization;
using RemObjects.SDK.Server;

/// <summary>
/// Holds one static handler per remote operation; none of them keeps state between calls, so they
/// depend only on the message and instance passed in.
/// </summary>
[RemObjects.SDK.Server.InvokerAttribute]
[System.Reflection.ObfuscationAttribute(Exclude=true)]
public class UnattendedService_Invoker : Invoker
{
/// <summary>
/// Reads Caption, Entry and the Icon binary in that order, which matches the declared parameter
/// order of AddItem.
/// </summary>
static public void Invoke_AddItem(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
// The disposer is sized for the one Binary parameter and disposes it when the block exits,
// including when AddItem throws.
using (var __dispose = new ObjectDisposer(1))
{
string __value_Caption = __Message.ReadAnsiString("Caption");
string __value_Entry = __Message.ReadAnsiString("Entry");
var __value_Icon = (RemObjects.SDK.Types.Binary)__Message.Read("Icon", typeof(RemObjects.SDK.Types.Binary), StreamingFormat.None);
// Registering the stream here ties its lifetime to the using block, so the service must not keep a
// reference to Icon after AddItem returns.
__dispose.Add(__value_Icon);
((IUnattendedService)__Instance).AddItem(__value_Caption, __value_Entry, __value_Icon);
// The response is set up only after the call succeeds; an exception from AddItem skips these steps
// and propagates to the caller of Invoke_AddItem.
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "AddItemResponse");
__Message.FinalizeMessage();
// The method has no result, so no response is requested even though an empty response message was
// finalized.
__oResponseOptions = ResponseOptions.roNoResponse;
}

}
/// <summary>
/// Same pattern as AddItem: two strings naming display and value members, then a Data binary whose
/// stream is disposed when the block ends.
/// </summary>
static public void Invoke_AddItems(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
using (var __dispose = new ObjectDisposer(1))
{
string __value_DisplayMember = __Message.ReadAnsiString("DisplayMember");
string __value_ValueMember = __Message.ReadAnsiString("ValueMember");
var __value_Data = (RemObjects.SDK.Types.Binary)__Message.Read("Data", typeof(RemObjects.SDK.Types.Binary), StreamingFormat.None);
__dispose.Add(__value_Data);
((IUnattendedService)__Instance).AddItems(__value_DisplayMember, __value_ValueMember, __value_Data);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "AddItemsResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;
}

}
/// <summary>
/// Takes no parameters, so nothing is read and no disposer is needed before the call.
/// </summary>
static public void Invoke_ClearItems(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
((IUnattendedService)__Instance).ClearItems();
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "ClearItemsResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Port is read as a 32-bit integer between the two strings; the read order Host, Port, StationName
/// follows the method signature.
/// </summary>
static public void Invoke_ConfigureClient(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
string __value_Host = __Message.ReadAnsiString("Host");
int __value_Port = __Message.ReadInt32("Port");
string __value_StationName = __Message.ReadAnsiString("StationName");
((IUnattendedService)__Instance).ConfigureClient(__value_Host, __value_Port, __value_StationName);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "ConfigureClientResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Entries arrives as a Binary and is disposed after ConfirmEntries returns, so any data the
/// service needs must be copied during the call.
/// </summary>
static public void Invoke_ConfirmEntries(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
using (var __dispose = new ObjectDisposer(1))
{
var __value_Entries = (RemObjects.SDK.Types.Binary)__Message.Read("Entries", typeof(RemObjects.SDK.Types.Binary), StreamingFormat.None);
__dispose.Add(__value_Entries);
((IUnattendedService)__Instance).ConfirmEntries(__value_Entries);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "ConfirmEntriesResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;
}

}
/// <summary>
/// First of the value-returning handlers: the call runs before the response is initialized, and the
/// result is written between initialization and finalization.
/// </summary>
static public void Invoke_GetEntry(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
var __result = ((IUnattendedService)__Instance).GetEntry();
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "GetEntryResponse");
// The returned string is written under the fixed name "Result" as an ANSI string, matching how
// string parameters are read elsewhere here.
__Message.WriteAnsiString("Result", __result);
__Message.FinalizeMessage();
// roDefault asks for the response to be sent back, unlike the void handlers.
__oResponseOptions = ResponseOptions.roDefault;
}
static public void Invoke_GetMode(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
var __result = ((IUnattendedService)__Instance).GetMode();
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "GetModeResponse");
// GetMode returns an int, written as Int32, mirroring how SetMode reads its Mode argument.
__Message.WriteInt32("Result", __result);
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roDefault;
}
/// <summary>
/// Only the file name string is passed; what the service does with it is decided inside
/// LoadCustomKeyboard.
/// </summary>
static public void Invoke_LoadCustomKeyboard(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
string __value_Filename = __Message.ReadAnsiString("Filename");
((IUnattendedService)__Instance).LoadCustomKeyboard(__value_Filename);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "LoadCustomKeyboardResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
static public void Invoke_Ping(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
var __result = ((IUnattendedService)__Instance).Ping();
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "PingResponse");
// Ping's bool result is written as a Boolean and, like the other results, sent with roDefault.
__Message.WriteBoolean("Result", __result);
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roDefault;
}
/// <summary>
/// Keyboard is read as Int32 and handed on unchanged; no range check happens at this layer.
/// </summary>
static public void Invoke_SelectKeyboard(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
int __value_Keyboard = __Message.ReadInt32("Keyboard");
((IUnattendedService)__Instance).SelectKeyboard(__value_Keyboard);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "SelectKeyboardResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Caption is the only parameter; the response carries no data and is not sent back.
/// </summary>
static public void Invoke_SetCaption(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
string __value_Caption = __Message.ReadAnsiString("Caption");
((IUnattendedService)__Instance).SetCaption(__value_Caption);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "SetCaptionResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Counterpart of GetEntry: the string read here is passed directly to SetEntry with no validation.
/// </summary>
static public void Invoke_SetEntry(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
string __value_Entry = __Message.ReadAnsiString("Entry");
((IUnattendedService)__Instance).SetEntry(__value_Entry);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "SetEntryResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Mode is read as Int32 and forwarded unchanged.
/// </summary>
static public void Invoke_SetMode(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
int __value_Mode = __Message.ReadInt32("Mode");
((IUnattendedService)__Instance).SetMode(__value_Mode);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "SetModeResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
/// <summary>
/// Reads Caption before Msg, which follows the order of the ShowMessage parameters.
/// </summary>
static public void Invoke_ShowMessage(RemObjects.SDK.IROService __Instance, RemObjects.SDK.IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
{
string __value_Caption = __Message.ReadAnsiString("Caption");
string __value_Msg = __Message.ReadAnsiString("Msg");
((IUnattendedService)__Instance).ShowMessage(__value_Caption, __value_Msg);
__Message.InitializeResponseMessage(__ServerChannelInfo, "UnattendedLibrary", "UnattendedService", "ShowMessageResponse");
__Message.FinalizeMessage();
__oResponseOptions = ResponseOptions.roNoResponse;

}
}

/// <summary>
/// Supplies service instances to the server; the attribute marks it as the activator for
/// UnattendedService.
/// </summary>
[System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=false)]
[RemObjects.SDK.ActivatorAttribute]
public class UnattendedService_Activator : ServiceActivator {
	/// <summary>
	/// Returns a newly constructed UnattendedService on every call; the Invoke_ handlers receive
	/// that object as __Instance and cast it to IUnattendedService.
	/// </summary>
	public override RemObjects.SDK.IROService CreateInstance() {
		return new UnattendedService();
	}
}
}
