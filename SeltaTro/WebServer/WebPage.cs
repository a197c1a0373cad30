using System;
using System.IO;
using System.Collections.Generic;
using RemObjects.InternetPack.Http;
using System.Text.RegularExpressions;

namespace SeltaTro.WebServer
{
    /// <summary>
    /// This class represents a web form page that users cna access from their desktop browser to submit form requests to the DAssistant.
    /// </summary>
    public class WebPage
    {
        private HttpServerRequest _Request;
        private HttpServerResponse _Response;
        private string _Html;
        private string _DefaultDocument;
        protected string RootPath = String.Empty;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        #region Public Methods

        /// <summary>
        /// Assigns DefaultDocument and RootPath before loading, because LoadFromFile reads both.
        /// LoadFromFile is virtual, so an override runs before any subclass constructor body.
        /// </summary>
        public WebPage(HttpServerRequest aRequest, HttpServerResponse aResponse, string aDefaultDocument, string aPath)
        {
            _Request = aRequest;
            _Response = aResponse;
            DefaultDocument = aDefaultDocument;
            RootPath = aPath;
            
            // A missing file or a rejected path leaves html empty, and a GET then answers with an
            // empty body.
            html = LoadFromFile(aRequest.Header.RequestPath);
            InitializePage();
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the raw html data for the web page.
        /// </summary>
        public string html { get { return _Html; } set { _Html = value; } }

        /// <summary>
        /// This is the file to return if none is requested.
        /// </summary>
        public string DefaultDocument { get { return _DefaultDocument; } set { _DefaultDocument = value; } }

        /// <summary>
        /// This is the Http request from the client.
        /// </summary>
        public HttpServerRequest Request { get { return _Request; } set { _Request = value; } }

        /// <summary>
        /// This is the Http response from the server.
        /// </summary>
        public HttpServerResponse Response { get { return _Response; } set { _Response = value; } }
        
        /// <summary>
        /// This holds values passed from the web browser form.
        /// </summary>
        public Dictionary<string, string> Values { get { return _Values; } }

        /// <summary>
        /// This will return the value that the user entered on the web page form, or String.Empty it no value was entered.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Returns the string value of the specified control.</returns>
        public string GetValue(string name)
        {
            // A name the form never sent returns String.Empty instead of throwing.
            try
            {
                return Values[name];
            }
            catch
            {
                return String.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Maps a URL path to a file under RootPath and returns its text. Returns an empty string
        /// when the path contains a '..' segment or the file does not exist.
        /// </summary>
        protected virtual string LoadFromFile(string aPath)
        {
            var localpath = aPath.Replace('/', System.IO.Path.DirectorySeparatorChar);
            var separator = System.IO.Path.DirectorySeparatorChar.ToString();

            // An empty path or a bare separator falls back to DefaultDocument, so "/" serves the
            // default page.
            if (String.IsNullOrEmpty(localpath) || (localpath == separator))
                localpath = separator + DefaultDocument;

            localpath = Path.ChangeExtension(localpath, ".html");

            // These two checks leave exactly one separator between RootPath and the relative path.
            // For example, on the device RootPath "\Web\" and "\index.html" give "\Web\index.html",
            // and "\Web" and "index.html" give the same.
            if (localpath.StartsWith(separator) && RootPath.EndsWith(separator))
                localpath = localpath.Remove(0, 1);

            if (!localpath.StartsWith(separator) && !RootPath.EndsWith(separator))
                localpath = separator + localpath;

            if (HasParentSegment(localpath))
                return string.Empty;

            var fullpath = String.Format("{0}{1}", RootPath, localpath);

            if (File.Exists(fullpath))
            {
                using (var sr = new System.IO.StreamReader(fullpath))
                {
                    var script = sr.ReadToEnd();
                    return script;
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// True for any segment made only of dots and spaces that contains "..", such as "..",
        /// "..." or ".. ". Both '\' and '/' separate segments.
        /// </summary>
        private static bool HasParentSegment(string aPath)
        {
            foreach (var segment in aPath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            {
                if (segment.TrimEnd(' ', '.').Length == 0 && segment.IndexOf("..") >= 0)
                    return true;
            }
            return false;
        }



        private void InitializePage()
        {
            if ( Request.Header.RequestType == "GET" )
            {
                // return html for this page
                Response.Header.ContentType = "text/html";

                Response.ContentString = html;
            }

            // The body is form-encoded as name=value pairs joined by '&'.
            if( Request.Header.RequestType == "POST" )
            {
                // we submitted data to the page.  Parse the dat now and assign them into the _values property.
               string requestString = Request.ContentString;

               // split the string by a '&'
                string[] ValuePairs = requestString.Split( '&' );
                foreach (string ValuePair in ValuePairs )
                {
                    // split on the '='
                    string[] Pair = ValuePair.Split( '=' );

                    string key = Pair[0];

                    // A pair without '=' gives the name an empty value.
                    string value = ( Pair.Length > 1 ? Pair[ 1 ] : String.Empty ).Replace( "+", " " );  // replace any '+' with ' '
                    // Turning "%XX" into "\xXX" lets Regex.Unescape decode the two hex digits. For
                    // example, "a+b%21" becomes "a b!".
                    value = value.Replace( "%", "\\x" );  // replace any '%' with '\x' (that's so the Regex.Unescape will recognize them)
                    value = Regex.Unescape( value );
                    // * * * NOTICE: we do not currently support entering the '=' character into their form because of the logic code used for parsing.

                    Values.Add( key, value );
                }
            }

            

        }
    }
}
