// Stand-in for paxScript.NET's scanner base and token classes, which the first commit's
// PaxScript/Net/Token.cs is written against; the engine's scanning is done by Mono's compiler
// (see PaxScripter), so only the members Token reads are here.
namespace PaxScript.Net
{
    internal enum TokenClass
    {
    }

    internal class BaseScanner
    {
        /// <summary>The text being scanned; a token is a span of it.</summary>
        public string buff;
    }
}
