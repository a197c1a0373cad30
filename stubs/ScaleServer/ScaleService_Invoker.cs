// Stand-in for the scale server's generated server side of ScaleService (library "ServerLibrary"), which the repo
// does not hold: each Invoke_<Method> reads the parameters the kiosk's ScaleService_Proxy writes and calls the
// service; Ping's answer goes back under "Result", the other calls send no response.
using RemObjects.SDK;
using RemObjects.SDK.Server;
using Unattended;

namespace ServerLibrary
{
    [InvokerAttribute]
    public class ScaleService_Invoker : Invoker
    {
        public static void Invoke_CompleteStep(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_StationName = __Message.ReadAnsiString("StationName");
            string __value_Entry = __Message.ReadAnsiString("Entry");
            ((IScaleService)__Instance).CompleteStep(__value_StationName, __value_Entry);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "CompleteStepResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_ResetStation(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_StationName = __Message.ReadAnsiString("StationName");
            ((IScaleService)__Instance).ResetStation(__value_StationName);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "ResetStationResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_Ping(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((IScaleService)__Instance).Ping();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "PingResponse");
            __Message.WriteBoolean("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_ConfirmSuccess(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_StationName = __Message.ReadAnsiString("StationName");
            ((IScaleService)__Instance).ConfirmSuccess(__value_StationName);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "ConfirmSuccessResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_CardScanned(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            int __value_SiteCode = __Message.ReadInt32("SiteCode");
            int __value_AccessCode = __Message.ReadInt32("AccessCode");
            string __value_StationName = __Message.ReadAnsiString("StationName");
            ((IScaleService)__Instance).CardScanned(__value_SiteCode, __value_AccessCode, __value_StationName);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "CardScannedResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_CreditCard(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Track1 = __Message.ReadAnsiString("Track1");
            string __value_Track2 = __Message.ReadAnsiString("Track2");
            string __value_Track3 = __Message.ReadAnsiString("Track3");
            string __value_StationName = __Message.ReadAnsiString("StationName");
            ((IScaleService)__Instance).CreditCard(__value_Track1, __value_Track2, __value_Track3, __value_StationName);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "CreditCardResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_SaveSignature(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(1))
            {
                string __value_StationName = __Message.ReadAnsiString("StationName");
                var __value_Signature = (RemObjects.SDK.Types.Binary)__Message.Read("Signature", typeof(RemObjects.SDK.Types.Binary), StreamingFormat.Default);
                __dispose.Add(__value_Signature);
                ((IScaleService)__Instance).SaveSignature(__value_StationName, __value_Signature);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "ServerLibrary", "ScaleService", "SaveSignatureResponse");
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roNoResponse;
            }
        }
    }

    [ActivatorAttribute]
    public class ScaleService_Activator : ServiceActivator
    {
        public override IROService CreateInstance()
        {
            return new ScaleService();
        }
    }
}
