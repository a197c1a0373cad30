using System;
using System.IO;
using System.Text;
using RemObjects.InternetPack.Http;
using SeltaTro.WebServer;
using Xunit;

namespace Tests.SeltaTro
{
    public class WebPageTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WebPageTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "forms"));
            File.WriteAllText(Path.Combine(root, "index.html"), "<p>home</p>");
            File.WriteAllText(Path.Combine(root, "forms", "order.html"), "<form></form>");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        WebPage Request(string method, string path, string body = "")
        {
            var request = new HttpServerRequest { ContentBytes = Encoding.ASCII.GetBytes(body) };
            request.Header.RequestType = method;
            request.Header.RequestPath = path;
            return new WebPage(request, new HttpServerResponse(), "index.html", root);
        }

        static string Body(WebPage page)
        {
            return Encoding.UTF8.GetString(page.Response.ContentBytes);
        }

        [Fact]
        public void GetAnswersWithTheHtmlFileUnderTheRoot()
        {
            Assert.Equal("<p>home</p>", Body(Request("GET", "/")));
            Assert.Equal("<form></form>", Body(Request("GET", "/forms/order.html")));
            Assert.Equal("<form></form>", Body(Request("GET", "/forms/order")));
            Assert.Equal("", Body(Request("GET", "/forms/../../" + Path.GetFileName(root) + "/index.html")));
        }

        [Fact]
        public void PostReadsTheFormsValues()
        {
            WebPage page = Request("POST", "/forms/order.html", "truck=AB+123&load=50%25&agree");
            Assert.Equal("AB 123", page.GetValue("truck"));
            Assert.Equal("50%", page.GetValue("load"));
            Assert.Equal("", page.GetValue("agree"));
            Assert.Equal("", page.GetValue("driver"));
        }
    }
}
