/*
 * Expands template text and writes the result to the port inherited from UniPort. ProcessLine
 * copies plain characters and sends each {command} span to ParseCommand. ParseCommand splits an
 * optional parenthesized parameter list with GetParameters and offers the command to the shared,
 * static list of registered extensions before falling back to the built-in NOW, VAR and EMIT
 * handling in ProcessCommand. VAR values come from the OnVarNeeded event first and otherwise from
 * the variables dictionary, where dotted names walk public properties by reflection. LoadTemplate
 * reads whole template text from a file or stream.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using SeltaTro.Forms;
using ZENDALIA_Controls;

namespace SeltaTro.Serial
{
    /// <summary>
    /// Uniport I/O device that can process a simple template syntax.
    /// </summary>
    public class BaseTransmit : UniPort
    {
        /// <summary>Delegate prototype to request a value for {var} command parameter key.</summary>
        /// <param name="args">Argument for the event handler.</param>
        public delegate void VarCmdHandler(VarRequestArguments args);

        /// <summary>
        /// Request value for {VAR cmd parameter key.
        /// </summary>
        public event VarCmdHandler OnVarNeeded;

        /// <summary>
        /// Holds the designer container; Dispose releases it before the base class closes the port.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create a new BaseTransmit.
        /// </summary>
        public BaseTransmit()
        {
            InitializeComponent();
            // Of the two constructors here, only the parameterless one registers the ImageLoader
            // panel with AdminDialog.
            AdminDialog.RegisterPanel(typeof(ImageLoader));
        }
        /// <summary>
        /// Create a new BaseTransmit within a container.
        /// </summary>
        /// <param name="container"></param>
        public BaseTransmit(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        /// <summary>
        /// Static, so every BaseTransmit instance shares the same extensions. Registration order
        /// sets precedence, because ParseCommand uses the first extension whose ImplementsCommand
        /// returns true.
        /// </summary>
        static List<IPrintExtension> extensions = new List<IPrintExtension>();
        /// <summary>
        /// Registering the same extension instance twice leaves one entry. The interface-typed ==
        /// compares references.
        /// </summary>
        public static void RegisterExtension(IPrintExtension extension)
        {
            foreach (IPrintExtension e in extensions)
            {
                if (e == extension)
                {
                    return;
                }
            }
            extensions.Add(extension);
        }
        public static void UnregisterExtension(IPrintExtension extension)
        {
            foreach (IPrintExtension e in extensions)
            {
                if (e == extension)
                {
                    // The method returns straight after Remove, so the foreach never advances over
                    // the changed list.
                    extensions.Remove(extension);
                    return;
                }
            }
        }

        /// <summary>
        /// Process a line of text as though it was processed in the {LINE} command.
        /// </summary>
        /// <param name="data">Text line.</param>
        /// <param name="variables">Dictionary of variables accessible from {VAR} command.</param>
        public virtual void ProcessLine(string data, Dictionary<string, object> variables)
        {
            // Parse, command and Send errors are traced and swallowed. Characters already sent
            // before a failure stay sent.
            try
            {
                string line = string.Empty;

                const char open_brace = '{';
                const char close_brace = '}';
                int i = 0;

                for (i = 0; i < data.Length; i++)
                {
                    char c = data[i];
                    // A '{' in the last position has no following character, so it is copied
                    // literally; "a{" yields "a{".
                    if (c == open_brace && i < data.Length - 1)
                    {
                        // A doubled brace stands for one '{' in the line and skips the second
                        // brace.
                        if (data[i + 1] == open_brace)  // Send as character
                        {
                            line += c;
                            i++;
                        }
                        else
                        {
                            // receive command parameter list
                            int param_start = i + 1;
                            // The search takes the first '}' after the brace, so commands cannot
                            // nest or contain '}'. A lone '}' outside a command is copied as is,
                            // and "}}" stays two braces.
                            int param_end = data.IndexOf(close_brace, i);

                            if (param_end == -1)
                                throw new Exception(string.Format("Unterminated command: {0}", data));

                            // For "{NOW}" at i = 0: param_start 1, param_end 4, length 3, command
                            // "NOW".
                            int param_length = param_end - param_start;

                            string command = data.Substring(param_start, param_length);

                            line += ParseCommand(command, variables);

                            // Leaves i on the closing brace; the loop's i++ then resumes just
                            // after it.
                            i = param_end;
                        }
                    }
                    else
                    {
                        line += c;
                    }
                }
                
                // A line whose text and commands all expand to nothing sends no characters.
                if (string.IsNullOrEmpty(data) || !string.IsNullOrEmpty(line))
                {
                    // Each character goes through Send(char), which only writes while the port is
                    // open. A character above 255 fails Convert.ToByte there; the rest of the line
                    // is then dropped by the catch above.
                    foreach (char c in line)
                    {
                        if (c == '\r')
                            Send('\n');
                        else
                            Send(c);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Splits a comma-separated list. Quoted items lose their quotes and may hold commas; text
        /// between a closing quote and the next comma is dropped. Unquoted items keep trailing
        /// spaces. "\"MM/dd\", 10" gives ["MM/dd", "10"]; "1,,2" gives ["1", "", "2"].
        /// </summary>
        private string[] GetParameters(string param_list)
        {
            // A trailing comma adds no empty item: "1," gives ["1"].
            string list = param_list.Trim();
            List<string> parameters = new List<string>();
            int end = 0;
            while (list.Length > 0)
            {
                if (list[0] == '"')
                {
                    // Drops the opening quote so IndexOf finds the closing one.
                    list = list.Remove(0, 1);
                    end = list.IndexOf('"');
                    if (end < 0)
                    {
                        throw new Exception(string.Format("Unterminated string literal: {0}", param_list));
                    }
                    // Adjacent quotes ("") produce an empty item.
                    if (end>0)
                        parameters.Add(list.Substring(0, end));
                    else
                        parameters.Add(string.Empty);
                    // Removes the item and its closing quote, then anything up to and including
                    // the next comma.
                    list = list.Remove(0, end+1);
                    end = list.IndexOf(',');
                    if (end >= 0)
                        list = list.Remove(0, end + 1);
                }
                else
                {
                    end = list.IndexOf(',');
                    // A comma at index 0 means an empty item. Resetting end keeps that case out of
                    // the throw below, and the sep branch then adds "".
                    if (end < 1) end = list.Length;
                    if (end > 0)
                    {
                        int sep = list.IndexOf(',');
                        if (sep >= 0)
                        {
                            parameters.Add(list.Substring(0, sep));
                            list = list.Remove(0, sep + 1);
                        }
                        else
                        {
                            parameters.Add(list);
                            list = string.Empty;
                        }
                        
                    }
                    else
                        throw new Exception("Unterminated command");
                }
                // Trimming here strips leading spaces from the next item and ends the loop when
                // only whitespace is left.
                list = list.Trim();
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Process the command.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="variables"></param>
        /// <returns></returns>
        protected virtual string ParseCommand(string cmd, Dictionary<string, object> variables)
        {
            // A '(' at index 0 does not count as function syntax, so the whole text becomes the
            // command name.
            int param_start = cmd.IndexOf('(');
            // Only the name is uppercased; parameters are cut from cmd, so format strings such as
            // "MM/dd" keep their case.
            string command = cmd.ToUpper();
            string[] parameters = null;
            if (param_start > 0) // function syntax
            {
                command = command.Remove(param_start, cmd.Length - param_start);
                // param_end is the last character before the first ')'. For "VAR(x,F2)": '(' at 3,
                // ')' at 8, param_end 7, and Substring(4, 4) gives "x,F2". Without ')' the length
                // is negative, Substring throws and ProcessLine drops the line.
                int param_end = cmd.IndexOf(")")-1;
                string param_list = cmd.Substring(param_start+1, param_end - param_start);
                parameters = GetParameters(param_list);
            }

            // Extensions get the uppercased name, the variables and the parameters in that order;
            // parameters are null when no parentheses were given.
            foreach (IPrintExtension e in extensions)
            {
                if (e.ImplementsCommand(command))
                {
                    return e.ProcessCommand(command, variables, parameters);
                }
            }
            return ProcessCommand(command, parameters, variables);
        }

        /// <summary>
        /// Process the print command, including any parameters.
        /// </summary>
        /// <param name="cmd_name">May be "NOW","EMIT","VAR",etc.</param>
        /// <param name="parameters">An array of command parameters.</param>
        /// <param name="variables"></param>
        /// <returns></returns>
        protected virtual string ProcessCommand(string cmd_name, string[] parameters, Dictionary<string, object> variables) 
        {
            switch (cmd_name)
            {
                // A parameter is spliced into a composite format: NOW(HH:mm) builds "{0:HH:mm}".
                // Empty parentheses give an empty array, so parameters[0] throws and the line is
                // dropped.
                case "NOW":
                    if (parameters == null)
                        return string.Format("{0:MM/dd/yyyy hh:mm tt}", DateTime.Now);
                    else
                        return string.Format(@"{0:" + parameters[0] + "}", DateTime.Now);
                case "VAR":
                    if (parameters == null)
                        return "VAR(???)";
                    else
                    {
                        // The key loses surrounding quotes. The optional second parameter is a
                        // format string, and the third is an alignment width.
                        string found_key = parameters[0].Trim('"');
                        string format = string.Empty;
                        if( parameters.Length>1 )
                            format = parameters[1];
                        string value = GetValue(found_key, format, variables);
                        if (parameters.Length > 2)
                        {
                            try
                            {
                                // The third parameter becomes an alignment, e.g. "-8" builds
                                // "{0,-8}" and left-justifies in eight characters. A bad width is
                                // traced and the value is returned unaligned.
                                string print_format = @"{0," + parameters[2] + "}";

                                value = string.Format(print_format, value);
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine(ex.ToString());
                            }
                        }
                        return value;
                    }
                case "EMIT":
                    if (parameters == null)
                        return string.Empty;
                    else
                    {
                        // Turns escape sequences such as \t into the characters they stand for.
                        // ProcessLine later sends any '\r' as '\n'.
                        return Regex.Unescape(parameters[0]);
                    }
                default:
                    // An unrecognized command is traced and expands to nothing.
                    System.Diagnostics.Trace.WriteLine(string.Format("Unrecognized command {0}", cmd_name));
                    return string.Empty;
            }
        }
        /// <summary>
        /// Gets a value requested by a command.
        /// </summary>
        /// <param name="var_name">Variable name</param>
        /// <param name="variables">Dictionary of variables</param>
        /// <returns>Value returned by variable name</returns>
        public virtual object GetValue(string var_name, Dictionary<string, object> variables)
        {
            // A null or empty dictionary yields an empty string rather than an error.
            if (variables == null || variables.Count<1)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("VAR '{0}' not found", var_name));
                return string.Empty;
            }
            else
            {
                object objOut = null;

                string new_key = var_name;
                int iPeriod = new_key.IndexOf('.');
                // With no dot, or a dot at index 0, the whole name is a dictionary key. The
                // indexer throws for a missing key; nothing in the VAR path catches that, so
                // ProcessLine drops the line.
                if (iPeriod < 1)
                    objOut = variables[new_key];
                else
                {
                    // For "order.Customer.Name": the first pass reads variables["order"] and
                    // leaves "Customer.Name". The second pass reads the Customer property and
                    // leaves "Name", which the block below reads before the loop ends.
                    while (iPeriod > 0)
                    {
                        string next_key = new_key.Substring(0, iPeriod);
                        new_key = new_key.Remove(0, iPeriod + 1);
                        if (objOut == null)
                        {
                            objOut = variables[next_key];
                        }
                        else
                        {
                            Type tOut = objOut.GetType();
                            // GetProperty matches a public property by exact, case-sensitive name.
                            System.Reflection.PropertyInfo oProp = tOut.GetProperty(next_key);
                            if (oProp == null)
                            {
                                System.Diagnostics.Trace.WriteLine(string.Format("Property '{0}' not found in '{1}'", next_key, var_name));
                                return string.Empty;
                            }
                            else
                            {
                                objOut = oProp.GetValue(objOut, null);
                                if (objOut == null)
                                    return string.Empty;
                            }
                        }
                        iPeriod = new_key.IndexOf('.');
                        // Once no dot remains, the final segment is read here, which also ends the
                        // loop with iPeriod at -1.
                        if (iPeriod == -1 && objOut != null)
                        {
                            Type tOut = objOut.GetType();
                            System.Reflection.PropertyInfo oProp = tOut.GetProperty(new_key);
                            if (oProp == null)
                            {
                                System.Diagnostics.Trace.WriteLine(string.Format("Property '{0}' not found in '{1}'", next_key, var_name));
                                return string.Empty;
                            }
                            else
                            {
                                objOut = oProp.GetValue(objOut, null);
                                if (objOut == null)
                                    return string.Empty;
                            }
                        }
                    }

                }
                // A resolved null is traced and printed as an empty string.
                if (objOut == null)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("VAR '{0}' not found", var_name));
                    return string.Empty;
                }
                else
                    return objOut;
            }
        }

        /// <summary>
        /// Gets a value requested by a command.
        /// </summary>
        /// <param name="var_name">Variable name</param>
        /// <param name="var_format">Format string for printing</param>
        /// <param name="variables">Dictionary of variables</param>
        /// <returns>Formatted string value</returns>
        public virtual string GetValue(string var_name, string var_format, Dictionary<string, object> variables)
        {
            object obj_out = null;

            // A handler gets first chance, and any non-null Value it sets overrides the
            // dictionary.
            if (OnVarNeeded != null)
            {
                try
                {
                    VarRequestArguments arg = new VarRequestArguments();
                    arg.Name = var_name;
                    arg.Value = null;
                    OnVarNeeded(arg);
                    obj_out = arg.Value;
                }
                catch (Exception ex)
                {
                    // A throwing handler is traced and the dictionary lookup still runs.
                    System.Diagnostics.Trace.WriteLine( string.Format("VAR '{0}': {1}", var_name, ex.ToString()));
                }
            }
            if (obj_out == null)
                obj_out = GetValue(var_name, variables);
            // A format is wrapped as a composite item: "F2" builds "{0:F2}", so 3.14159 prints
            // "3.14".
            if (string.IsNullOrEmpty(var_format))
                return obj_out.ToString();
            else
                return string.Format("{0:" + var_format + "}", obj_out);
        }
        /// <summary>
        /// Load a template file.
        /// </summary>
        /// <param name="FileName">File path and name.</param>
        /// <returns>String template</returns>
        public static string LoadTemplate(string FileName)
        {
            // read label string from a disk file
            if (File.Exists(FileName))
            {
                // A missing file returns an empty string instead of throwing.
                using (FileStream file_in = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    return LoadTemplate(file_in);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Load a template from a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static string LoadTemplate(Stream stream)
        {
            // Disposing the reader also closes the stream passed in, so callers cannot reuse it
            // afterwards.
            using (StreamReader rdr = new StreamReader(stream))
            {
                return rdr.ReadToEnd();
            }
        }

        #region Component Designer generated code
        /// <summary>Cleans up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components, then UniPort.Dispose closes the port if it is open.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
