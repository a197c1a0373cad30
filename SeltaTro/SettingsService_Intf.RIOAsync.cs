using System;

namespace SeltaTro
{
    /// <summary>
    /// Asynchronous form of ISettingsService. Every Begin method has a matching End method, which must be called with the
    /// returned IAsyncResult to finish the call and collect its result.
    /// </summary>
    public interface ISettingsService_Async : RemObjects.SDK.IROService_Async
    {
        IAsyncResult BeginReadBool(string Node, string Key, bool DefaultValue, AsyncCallback __Callback, object __UserData);
        bool EndReadBool(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadDateTime(string Node, string Key, DateTime DefaultValue, AsyncCallback __Callback, object __UserData);
        DateTime EndReadDateTime(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadDouble(string Node, string Key, Double DefaultValue, AsyncCallback __Callback, object __UserData);
        Double EndReadDouble(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadInt(string Node, string Key, Int32 DefaultValue, AsyncCallback __Callback, object __UserData);
        Int32 EndReadInt(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadString(string Node, string Key, string DefaultValue, AsyncCallback __Callback, object __UserData);
        string EndReadString(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadStrings(string Node, string Key, string[] DefaultValues, AsyncCallback __Callback, object __UserData);
        string[] EndReadStrings(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteBool(string Node, string Key, bool Value, AsyncCallback __Callback, object __UserData);
        void EndWriteBool(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteDateTime(string Node, string Key, DateTime Value, AsyncCallback __Callback, object __UserData);
        void EndWriteDateTime(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteDouble(string Node, string Key, Double Value, AsyncCallback __Callback, object __UserData);
        void EndWriteDouble(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteInt(string Node, string Key, Int32 Value, AsyncCallback __Callback, object __UserData);
        void EndWriteInt(IAsyncResult __AsyncResult);

        IAsyncResult BeginReadSettings(AsyncCallback __Callback, object __UserData);
        string EndReadSettings(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteSettings(string Settings, AsyncCallback __Callback, object __UserData);
        void EndWriteSettings(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteString(string Node, string Key, string Value, AsyncCallback __Callback, object __UserData);
        void EndWriteString(IAsyncResult __AsyncResult);

        IAsyncResult BeginWriteStrings(string Node, string Key, string[] Values, AsyncCallback __Callback, object __UserData);
        void EndWriteStrings(IAsyncResult __AsyncResult);
    }
}
