namespace SeltaTro.Serial
{
    /// <summary>
    /// Asks the OnVarNeeded handler for the value of a {VAR} key; a handler that leaves Value null
    /// lets the variables dictionary answer.
    /// </summary>
    public class VarRequestArguments
    {
        /// <summary>The key named in the command.</summary>
        public string Name { get; set; }

        /// <summary>The value the handler supplies.</summary>
        public object Value { get; set; }
    }
}
