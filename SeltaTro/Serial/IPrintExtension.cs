using System.Collections.Generic;

namespace SeltaTro.Serial
{
    /// <summary>
    /// A template command added by the calling program through BaseTransmit.RegisterExtension. It
    /// is asked before the built-in commands, so it can also take over NOW, VAR or EMIT.
    /// </summary>
    public interface IPrintExtension
    {
        /// <summary>True when the extension handles the command, given upper-cased ("TOTAL").</summary>
        bool ImplementsCommand(string command);

        /// <summary>
        /// The text that takes the command's place in the line; parameters is null when the
        /// command has no parameter list.
        /// </summary>
        string ProcessCommand(string command, Dictionary<string, object> variables, string[] parameters);
    }
}
