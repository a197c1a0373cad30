using System;
using PortMode = SeltaTro.Serial.UniPort.PortMode;
using DataParity = SeltaTro.Serial.UniPort.DataParity;

namespace SeltaTro
{
    /// <summary>
    /// Asynchronous form of IPrintService. Every Begin method has a matching End method, which must be called with the
    /// returned IAsyncResult to finish the call and collect its result.
    /// </summary>
    public interface IPrintService_Async : RemObjects.SDK.IROService_Async
    {
        IAsyncResult BeginPrint(string PrinterDriver, PrinterSettings Settings, string PrintFormat, Int32 Copies, Parameter[] Values, AsyncCallback __Callback, object __UserData);
        string EndPrint(IAsyncResult __AsyncResult);

        IAsyncResult BeginPrintTemplate(string PrinterDriver, PrinterSettings Settings, string FileName, Int32 Copies, Parameter[] Values, AsyncCallback __Callback, object __UserData);
        string EndPrintTemplate(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetDriverNames(AsyncCallback __Callback, object __UserData);
        string[] EndGetDriverNames(IAsyncResult __AsyncResult);

        IAsyncResult BeginSetupPrinter(string PrinterDriver, PortMode Mode, DataParity Parity, Int32 DataBits, Int32 Port, string Host, Int32 BaudRate, AsyncCallback __Callback, object __UserData);
        void EndSetupPrinter(IAsyncResult __AsyncResult);

        IAsyncResult BeginPrintBusinessObject(string Catalog, string DataType, Parameter[] Keys, string FileName, AsyncCallback __Callback, object __UserData);
        string EndPrintBusinessObject(IAsyncResult __AsyncResult);
    }
}
