/*
 * Describes one incoming call to a server channel in three layers: the channel alone, then the
 * channel with its network connection, then for HTTP the request and response pair as well. The
 * HTTP layer uses explicit interface members to act as the request's header view and as the
 * response object, so one instance answers for both sides. Basic credentials are parsed from the
 * Authorization header only when first asked for, and the result is kept.
 */
using System;
using System.Text;
using RemObjects.InternetPack.Http;
using RemObjects.InternetPack;

namespace RemObjects.SDK.Server
{
  public class ServerChannelInfo : IServerChannelInfo
  {
    private ServerChannel fServerChannel;

    public ServerChannelInfo(ServerChannel aServerChannel)
    {
      fServerChannel = aServerChannel;
    }

    public ServerChannel ServerChannel
    {
      get { return fServerChannel; }
    }
  }

  public class IpServerChannelInfo : ServerChannelInfo, IIpServerChannelInfo
  {
    private Connection fConnection;

    public IpServerChannelInfo(ServerChannel aServerChannel, Connection aConnection)
      : base(aServerChannel)
    {
      fConnection = aConnection;
    }

    public Connection Connection
    {
      get { return fConnection; }
    }
  }

  public class IpHttpServerChannelInfo : IpServerChannelInfo, IHttpRequest, IHttpHeader, IHttpResponse
  {
    private HttpServerRequest fRequest;
    private HttpServerResponse fResponse;
    /// <summary>
    /// Null until InitAuth has run. The three auth getters test it, so the header is parsed at most
    /// once per instance. When it ends as false, username and password stay null.
    /// </summary>
    private bool? fUsesAuth;
    private string fAuthUsername;
    private string fAuthPassword;

    public IpHttpServerChannelInfo(ServerChannel aServerChannel, Connection aConnection, HttpServerRequest aRequest, HttpServerResponse aResponse)
      : base(aServerChannel, aConnection)
    {
      fRequest = aRequest;
      fResponse = aResponse;
    }

    public HttpServerRequest Request
    {
      get { return fRequest; }
    }

    public HttpServerResponse Response
    {
      get { return fResponse; }
    }

    /// <summary>
    /// Gives no authentication unless the header starts with "Basic " in any letter case. The rest
    /// is Base64-decoded, read as UTF-8 and split at the first colon only, so "user:pa:ss" gives
    /// user "user" and password "pa:ss". Text with no colon also means no authentication. Invalid
    /// Base64 makes Convert.FromBase64String throw and leaves fUsesAuth null, so the next getter
    /// parses again.
    /// </summary>
    private void InitAuth()
    {
      string auth = fRequest.Header.GetHeaderValue("Authorization");
      if (String.IsNullOrEmpty(auth)
          || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
      {
        fUsesAuth = false;
        return;
      }

      byte[] lBuffer = Convert.FromBase64String(auth.Substring(6).Trim());
      auth = Encoding.UTF8.GetString(lBuffer, 0, lBuffer.Length);
      string[] parts = auth.Split(new char[] { ':' }, 2);
      if (parts.Length != 2)
      {
        fUsesAuth = false;
        return;
      }

      fUsesAuth = true;
      fAuthUsername = parts[0];
      fAuthPassword = parts[1];
    }

    public bool UsesAuthentication
    {
      get { if (!fUsesAuth.HasValue) InitAuth(); return fUsesAuth.Value; }
      set { }
    }

    public string AuthUsername
    {
      get { if (!fUsesAuth.HasValue) InitAuth(); return fAuthUsername; }
      set { }
    }

    public string AuthPassword
    {
      get { if (!fUsesAuth.HasValue) InitAuth(); return fAuthPassword; }
      set { }
    }

    public string Method
    {
      get { return fRequest.Header.RequestType; }
    }

    /// <summary>
    /// Returns this instance, so lookups go through the indexer below, which reads the request's
    /// headers. The response's headers are reached through IHttpResponse.Header instead.
    /// </summary>
    public IHttpHeader Header
    {
      get { return this; }
    }

    public string TargetUrl
    {
      get { return fRequest.Path; }
      set { /* nothing */ }
    }

    public string ContentType
    {
      get
      {
        HttpHeader lHeader = fRequest.Header["Content-Type"];
        return (lHeader == null) ? null : lHeader.Value;
      }
    }

    /// <summary>
    /// Returns null rather than throwing when the name is not in the request's parsed query string.
    /// </summary>
    public string GetQueryString(string val)
    {
      if (fRequest.QueryString.ContainsKey(val))
        return fRequest.QueryString[val];
      else
        return null;
    }

    /// <summary>
    /// Taken from the raw request path, not the parsed collection. For "/rpc?a=1&amp;b=2" it
    /// returns "a=1&amp;b=2"; a path with no "?" gives null.
    /// </summary>
    string IHttpRequest.QueryString
    {
      get
      {
        var path = fRequest.Header.RequestPath;
        int i = path.IndexOf("?");
        if (i > -1)
        {
          return path.Substring(i + 1);
        }
        else
          return null;
      }
    }


    string IHttpRequest.ToString()
    {
      return fRequest.Header.ToString();
    }

    public string this[string aName]
    {
      get 
      {
        var lHeader = fRequest.Header[aName];
        return (lHeader == null) ? null : lHeader.Value;
      }
      set 
      {
        /* nothing */
      }
    }



    /// <summary>
    /// Created on first use and then reused, so every call returns the same wrapper over the
    /// response's headers.
    /// </summary>
    IHttpHeader IHttpResponse.Header
    {
      get
      {
        if (fResponseWrapper == null)
          fResponseWrapper = new ResponseWrapper(fResponse);
        return fResponseWrapper;
      }
    }

    int IHttpResponse.Code
    {
      get { return fResponse.Code; }
      set { fResponse.Code = value; }
    }

    /// <summary>
    /// Unlike the public ContentType, which reads the request's header, this reads and writes the
    /// response's Content-Type header.
    /// </summary>
    string IHttpResponse.ContentType
    {
      get { return fResponse.Header.GetHeaderValue("Content-Type"); }
      set { fResponse.Header.SetHeaderValue("Content-Type", value); }
    }

    string IHttpResponse.Status
    {
      get { return fResponse.ResponseText; }
      set { fResponse.ResponseText = value; }
    }


    private class ResponseWrapper : IHttpHeader
    {
      private HttpServerResponse fResponse;

      public ResponseWrapper(HttpServerResponse aResponse)
      {
        fResponse = aResponse;
      }

      public string this[string aName]
      {
        get { return fResponse.Header.GetHeaderValue(aName); }
        set { fResponse.Header.SetHeaderValue(aName, value); }
      }
    }

    private ResponseWrapper fResponseWrapper;
  }
}
