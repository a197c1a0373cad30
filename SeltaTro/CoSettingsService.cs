/*
 * Static factory that returns a SettingsService_Proxy typed as ISettingsService, built from either
 * a message and client channel or a remote service.
 */
using RemObjects.SDK;
using RemObjects.SDK.Types;
namespace SeltaTro {
public class CoSettingsService {
  public static ISettingsService Create(IMessage aMessage, IClientChannel aClientChannel) {
    return new SettingsService_Proxy(aMessage, aClientChannel);
  }
  public static ISettingsService Create(IRemoteService aRemoteService) {
    return new SettingsService_Proxy(aRemoteService);
  }
}
}
