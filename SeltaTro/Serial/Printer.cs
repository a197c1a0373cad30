/*
 * Drives a ticket printer through the transmit base class with a PrinterDriver chosen by class
 * name, and renders the same ticket formats to bitmaps for preview. A format is text whose lines
 * are separated by carriage returns. Print sends each line through ProcessLine, and the commands
 * in it reach ProcessCommand, which handles scripts, images and PDF417 symbols here and leaves any
 * other command to the base class. SelectPrinter must be called before Print, and received
 * characters are passed to the selected driver. All instances share one static status dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO.Ports;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Drawing.Imaging;
using ZENDALIA_Controls.Printers;

namespace SeltaTro.Serial
{
	public class Printer : BaseTransmit
	{
		#region Fields

		/// <summary>
		/// Replaced only by SelectPrinter, which disposes the previous driver first.
		/// </summary>
		PrinterDriver _Driver = null;

		private IContainer components = null;

		#endregion

		#region Constructors

		public Printer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adding itself to the container lets the container dispose this component along with the
		/// others.
		/// </summary>
		public Printer(IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Looks up a public constructor whose parameter types match the arguments' runtime types
		/// and invokes it. SelectPrinter passes the printer itself as the only argument, so a
		/// driver needs a constructor that takes a Printer.
		/// </summary>
		public object CreateInstance(Type t, params object[] args)
		{
			Type[] argTypes = new Type[args.Length];
			for (int i = 0; i < args.Length; i++)
				argTypes[i] = args[i] == null ? null : args[i].GetType();

			ConstructorInfo ciConstructor = t.GetConstructor(argTypes);
			if (ciConstructor == null)
				throw new Exception(String.Format("Type '{0}' does not implement '{0}'(Printer printer)", t.Name));

			return ciConstructor.Invoke(args);
		}

		#endregion

		public PrinterDriver Driver
		{
			get
			{
				return _Driver;
			}
		}

		public void SelectPrinter(string DriverName)
		{
			// Selecting the driver already in use keeps it; any other name disposes the current
			// driver before the lookup.
			if (_Driver != null)
			{
				if (_Driver.GetType().Name == DriverName)
					return;

				_Driver.Dispose();
			}

			// The driver class is in the project
			Assembly asm = this.GetType().Assembly;
			// The name is the simple class name, matched case-sensitively in namespace
			// SeltaTro.Serial of this assembly, as returned by GetDriverNames.
			Type selected_type = asm.GetType(String.Format("SeltaTro.Serial.{0}", DriverName));
			if (selected_type != null)
			{
				Trace.WriteLine(String.Format("Printer driver '{0}'", DriverName));
				_Driver = (PrinterDriver)CreateInstance(selected_type, this);
				return;
			}

			string message = String.Format("Printer driver '{0}' not found", DriverName);
			Trace.WriteLine(message);
			throw new Exception(message);
		}

		/// <summary>
		/// Lists the simple names of the types in this assembly that are assignable to
		/// PrinterDriver, leaving out PrinterDriver itself and PreviewDriver, which GetPreviewImage
		/// creates directly. These names are for use with SelectPrinter.
		/// </summary>
		public static string[] GetDriverNames()
		{
			List<string> drivers = new List<string>();

			// Enumerate PrinterDrivers
			Type driver_type = typeof(PrinterDriver);
			Assembly cur_asm = typeof(Printer).Assembly;
			Type[] types = cur_asm.GetTypes();
			foreach (Type type in types)
			{
				if ((driver_type.IsAssignableFrom(type)) && (driver_type != type) && (type != typeof(PreviewDriver)))
					drivers.Add(type.Name);
			}

			return drivers.ToArray();
		}

		/// <summary>
		/// Static, so every Printer instance shows and hides the same dialog, which is created when
		/// the class is first used.
		/// </summary>
		static PrinterStatus status_dialog = new PrinterStatus();

		private delegate void ShowStatusDelegate(string Status);
		/// <summary>
		/// Calls from a worker thread are posted to the dialog's thread, without waiting for it: a
		/// print served on a pool thread goes on even when the dialog's thread runs no message
		/// loop. DoEvents lets the dialog paint while printing holds the UI thread.
		/// </summary>
		private void ShowStatus(string Status)
		{
			if (status_dialog == null)
				return;

			if (status_dialog.InvokeRequired)
			{
				status_dialog.BeginInvoke(new ShowStatusDelegate(ShowStatus), Status);
				return;
			}
			status_dialog.Caption = Status;
			if (!status_dialog.Visible)
				status_dialog.Show();

			Application.DoEvents();
		}

		private delegate void HideStatusDelegate();
		/// <summary>
		/// As in ShowStatus, a call from another thread is posted to the dialog's thread.
		/// </summary>
		private void HideStatus()
		{
			if (status_dialog == null)
				return;

			if (status_dialog.InvokeRequired)
			{
				status_dialog.BeginInvoke(new HideStatusDelegate(HideStatus));
				return;
			}
			if (status_dialog != null)
			{
				status_dialog.Hide();
			}
		}

		public static void ClosePreview()
		{
			PreviewDialog.ClosePreview();
		}
		public DialogResult ShowPreview(int Copies, string Format, Dictionary<string, object> Variables)
		{
			return PreviewDialog.ShowPreview(this, Copies, Format, Variables);
		}
		/// <summary>
		/// Fills in a caller's preview control and renders its image; a null preview does nothing.
		/// </summary>
		public void ShowPreview(TicketPreview preview, int copies, string Format, Dictionary<string, object> Variables)
		{
			if (preview != null)
			{
				preview.Printer = this;
				preview.Copies = copies;
				preview.Format = Format;
				preview.Variables = Variables;
				preview.Image = GetPreviewImage(Format, Variables);
			}
		}

		public Image GetPreviewImage(string Format, Dictionary<string, object> Variables)
		{
			// An empty format gives a blank 100 by 400 bitmap without running the preview driver.
			if (String.IsNullOrEmpty(Format))
				return new Bitmap(100, 400);

			PreviewDriver preview = new PreviewDriver(this);
			try
			{
				// Line feeds are removed and carriage returns split the lines, so A, CR, LF, B
				// gives A and B, while a line feed on its own starts no new line.
				string formatString = Format.Replace("\n", string.Empty);
				string[] formatLines = formatString.Split('\r');
				preview.BeginPrint();
				foreach (string line in formatLines)
				{
					PreviewLine(preview, line, Variables);
				}
				preview.EndPrint();

				// The ticket is copied onto a white bitmap of the same size, so the returned image
				// outlives the preview driver disposed below.
				Bitmap image = new Bitmap(preview.Ticket.Width, preview.Ticket.Height);
				using (Graphics g = Graphics.FromImage(image))
				{
					g.Clear(Color.White);
					g.DrawImage(preview.Ticket, 0, 0);
				}

				return image;
			}
			finally
			{
				preview.Dispose();
			}
		}

		/// <summary>
		/// A doubled brace draws one brace. Text between a brace and the next closing brace goes to
		/// ParseCommand, and its result is drawn; any other character is drawn as it stands. For
		/// Total {SUM}, the text Total and a space are drawn, then the result for SUM. A brace as
		/// the last character is drawn literally, and an unclosed command throws.
		/// </summary>
		public void PreviewLine(PreviewDriver preview, string data, Dictionary<string, object> variables)
		{
			Trace.WriteLine("PrintLine: " + data);
			for (int i = 0; i < data.Length; i++)
			{
				char c = data[i];
				if ((c == '{') && (i < data.Length - 1))
				{
					if (data[i + 1] == '{')
					{
						preview.DrawChar(c);
						i++;
						continue;
					}

					int commandIndex = i + 1;
					// Parse the command string
					int endIndex = data.IndexOf('}', i);
					if (endIndex == -1)
						throw new Exception(String.Format("Unterminated command: {0}", data));
					int length = endIndex - commandIndex;
					string commandString = data.Substring(commandIndex, length);
					preview.DrawText(ParseCommand(commandString, variables));
					i = endIndex;
				}
				else
					preview.DrawChar(c);
			}

			// Marks the end of the line for the preview driver.
			preview.DrawChar('\r');
		}

		/// <summary>
		/// Each character the base class receives is also passed to the selected driver, if there
		/// is one.
		/// </summary>
		protected override void DoCharacterReceived(char c)
		{
			base.DoCharacterReceived(c);

			if (Driver != null)
			{
				Driver.ProcessCharacter(c);
			}
		}

		/// <summary>
		/// A line feed follows each processed line, since Print removes the line feeds from the
		/// format before splitting it.
		/// </summary>
		public override void ProcessLine(string data, Dictionary<string, object> variables)
		{
			base.ProcessLine(data, variables);
			Send('\n');
		}

		protected override string ProcessCommand(string cmd_name, string[] parameters, Dictionary<string, object> variables)
		{
			// The driver is read once here; IMAGE and PDF417 need a driver to have been selected.
			PrinterDriver driver = _Driver;

			switch (cmd_name)
			{
				// The first parameter is the script file name, and the script's result or an error
				// message is returned as the command's text.
				case "SCRIPT":
					try
					{
						if (parameters.Length > 0)
							return ExecuteScript(parameters[0], variables);
						else
							return string.Empty;
					}
					catch (Exception ec)
					{
						Trace.WriteLine(ec.ToString());
						return ec.Message;
					}

				// When the first parameter names a variable, that variable's value must be a
				// Bitmap; otherwise the text itself goes to the driver's string overload. Exactly
				// three parameters pass the two numbers on as well, and any other count uses the
				// overload without them.
				case "IMAGE":
					if (parameters != null)
					{
						string name = parameters[0];
						if (variables.ContainsKey(name))
						{
							if (parameters.Length == 3)
								driver.PrintImage((Bitmap)variables[name], Convert.ToInt32(parameters[1]), Convert.ToInt32(parameters[2]));
							else
								driver.PrintImage((Bitmap)variables[name]);
						}
						else
						{
							if (parameters.Length == 3)
								driver.PrintImage(parameters[0], Convert.ToInt32(parameters[1]), Convert.ToInt32(parameters[2]));
							else
								driver.PrintImage(parameters[0]);
						}
					}
					return string.Empty;

				// Parameters are positional, and the defaults are errLevel 0, width 4, height 4,
				// and col, margin and scale 0. For example, PDF417("Code",2,3) gives errLevel 2,
				// width 3, height 4. Non-numeric or out-of-range numbers make Convert.ToInt16
				// throw. Each goes to the driver's parameter of its meaning; the driver's symbol
				// has no margin or scale, and its mode (standard) and rows (automatic) are fixed.
				case "PDF417":
					if (parameters == null)
					{
						return "PDF417(???)";
					}
					// Surrounding quotes are stripped, and the text is resolved through GetValue
					// with an empty default.
					string content = parameters[0].Trim('"');
					string pdf417 = GetValue(content, string.Empty, variables);
					short errLevel = 0;
					short width = 4;
					short height = 4;
					short col = 0;
					short margin = 0;
					short scale = 0;
					if (parameters.Length > 1)
						errLevel = Convert.ToInt16(parameters[1]);
					if (parameters.Length > 2)
						width = Convert.ToInt16(parameters[2]);
					if (parameters.Length > 3)
						height = Convert.ToInt16(parameters[3]);
					if (parameters.Length > 4)
						col = Convert.ToInt16(parameters[4]);
					if (parameters.Length > 5)
						margin = Convert.ToInt16(parameters[5]);
					if (parameters.Length > 6)
						scale = Convert.ToInt16(parameters[6]);
					driver.PrintPDF417(pdf417, 0, height, width, col, 0, errLevel);

					return string.Empty;
			}

			return base.ProcessCommand(cmd_name, parameters, variables);
		}

		public void CheckStatus()
		{
			if (Driver != null)
				Driver.CheckStatus();
		}

		#region Properties

		/// <summary>
		/// Gets a value indicating if we are currently printing (or waiting for status)
		/// </summary>
		public bool IsPrinting { get; protected set; }

		#endregion

		#region Script support

		public delegate void ScriptDelegate(PaxScript.Net.PaxScripter scripter);

		/// <summary>
		/// Wraps the file's text as the body of the static method PrinterScript.Print, which can
		/// use the registered printer and variables and a GetValue helper. The file therefore holds
		/// statements and may return a string; running off its end returns an empty string.
		/// </summary>
		protected virtual string ExecuteScript(string filename, Dictionary<string, object> variables)
		{
			string result = string.Empty;
			PaxScript.Net.PaxScripter scripter = new PaxScript.Net.PaxScripter();
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("public class PrinterScript");
				sb.AppendLine("{");
				sb.AppendLine("     public static void Main() {}");
				sb.AppendLine("");
				sb.AppendLine("     public static object GetValue(string var_name)");
				sb.AppendLine("     {");
				sb.AppendLine("          return printer.GetValue(var_name, variables);");
				sb.AppendLine("     }");
				sb.AppendLine("");
				sb.AppendLine("     public static string Print()");
				sb.AppendLine("     {");
				sb.AppendLine(LoadFromFile(filename));
				sb.AppendLine("");
				sb.AppendLine("     return string.Empty;");
				sb.AppendLine("     }");
				sb.AppendLine("}");
				string script = sb.ToString();

				scripter.RegisterType(typeof(Printer));
				scripter.RegisterType(typeof(DataTable));
				scripter.RegisterType(typeof(DataRow));
				scripter.RegisterType(typeof(SeltaTro.Utility.LocalSettings));

				scripter.AddModule("1");
				scripter.AddCode("1", script);
				scripter.RegisterInstance("printer", this);
				scripter.RegisterInstance("variables", variables);
				// Subscribers to OnInitScripter can register further types or instances after the
				// built-in ones and before the script runs.
				DoInitScript(scripter);

				result = (String)scripter.Invoke(PaxScript.Net.RunMode.Run, null, "PrinterScript.Print", new object[] { });

				// Errors are collected with their line numbers and written to the trace, and the
				// command then yields an empty string rather than the messages.
				if (scripter.HasErrors)
				{
					for (int i = 0; i < scripter.Error_List.Count; i++)
					{
						result += String.Format("\nError in line {0}: {1}\n{2}\n\n", scripter.Error_List[i].LineNumber, scripter.Error_List[i].Message, scripter.Error_List[i].Line);
					}

					Trace.WriteLine(result);
					return String.Empty;
				}

				return result;
			}
			catch (Exception ec)
			{
				Trace.WriteLine(ec.ToString());
				return ec.Message;
			}
			finally
			{
				scripter.Dispose();
			}
		}

		private void DoInitScript(PaxScript.Net.PaxScripter scripter)
		{
			if (OnInitScripter != null)
				OnInitScripter(scripter);
		}

		public event ScriptDelegate OnInitScripter;

		private string LoadFromFile(string filename)
		{
			string fileName = filename;
			// A name with no directory is looked for in the fixed TicketFormats folder. A file
			// that does not exist gives an empty body, so the script returns an empty string.
			if (string.IsNullOrEmpty(Path.GetDirectoryName(fileName)))
			{
				fileName = String.Format("\\NAND_Flash\\Extern\\TicketFormats\\{0}", fileName);
			}

			if (File.Exists(fileName))
			{
				using (StreamReader reader = new StreamReader(fileName))
				{
					try
					{
						return reader.ReadToEnd();
					}
					finally
					{
						reader.Close();
					}
				}
			}

			return string.Empty;
		}

		#endregion
		
		/// <summary>
		/// A call made while a print is under way returns without printing. If the port does not
		/// open, nothing is printed, but the finally block still resets the state, hides the status
		/// and calls Close.
		/// </summary>
		public void Print(int copies, string data, Dictionary<string, object> variables)
		{
			if (IsPrinting)
				return;

			if (Driver == null)
				throw new Exception("Please select a printer driver");

			Trace.WriteLine(String.Format("Print {0} copies to '{1}'", copies, Driver.GetType().Name));

			Open();
			try
			{
				IsPrinting = true;

				if (IsOpen)
				{
					ShowStatus("Printing...");

					Driver.CheckStatus();
					// Paper out sends one e-mail when EmailPaperOut is on, and any mail failure is
					// ignored. The call then blocks, polling CheckStatus until the driver no longer
					// reports paper out.
					if (Driver.IsPaperOut)
					{
						ShowStatus("Paper out");
						try
						{
							if (PrinterStatusEmail.EmailPaperOut)
								EMail.Client.Manager.SendEmail(PrinterStatusEmail.EmailList.ToArray(), new string[] { }, new string[] { }, "Paper Out", string.Format("The paper is Out at: {0}", PrinterStatusEmail.DeviceName));
						}
						catch { }
						while (Driver.IsPaperOut)
						{
							Driver.CheckStatus();
						}
					}
					else if (Driver.IsPaperLow)
					{
						ShowStatus("Paper low");
						// As with the paper-out mail, a mail failure is ignored and the ticket prints.
						try
						{
							if (PrinterStatusEmail.EmailPaperLow)
								EMail.Client.Manager.SendEmail(PrinterStatusEmail.EmailList.ToArray(), new string[] { }, new string[] { }, "Paper Low", string.Format("The paper is Low at: {0}", PrinterStatusEmail.DeviceName));
						}
						catch { }
					}
				
					Driver.BeginPrint();
					string formatString = data.Replace("\n", string.Empty);
					string[] formatLines = formatString.Split('\r');
					// Each copy runs every line. Copies are separated by EndOfPage and the last
					// one ends with EndPrint, so 3 copies give EndOfPage, EndOfPage, EndPrint.
					for (int c=0; c<copies;c++)
					{
						foreach (string line in formatLines)
							ProcessLine(line, variables);
						if ((copies>1) && (c<copies-1))
							Driver.EndOfPage();
						else
							Driver.EndPrint();
					}
				}
			}
			finally
			{
				// Reset in finally so that a failed print does not leave IsPrinting set and block
				// later prints.
				IsPrinting = false;
				HideStatus();
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}
	}
}
