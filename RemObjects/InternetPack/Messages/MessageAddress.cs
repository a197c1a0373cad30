/*
 * Represents mail-style addresses as a display name plus an address, read from and written to the
 * form "name <address>". MessageAddresses keeps a list of them and joins them with commas. Parsing
 * goes through FromString, whether called directly, from ParseAddress or from the one-argument
 * Add.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RemObjects.InternetPack.Messages {
	public class MessageAddress {

		public string Name {
			get { return fName; }
			set { fName = value; }
		}

		public string Address {
			get { return fAddress; }
			set { fAddress = value; }
		}

		public void Clear() {
			fName = "";
			fAddress = "";
		}

		public bool IsSet() {
			return (fName.Length > 0) || (fAddress.Length > 0);
		}

		/// <summary>
		/// The angle brackets are always written, so an address with an empty name gives "
		/// &lt;address&gt;".
		/// </summary>
		public override string ToString() {
			return String.Format("{0} <{1}>", fName, fAddress);
		}

		/// <summary>
		/// With no '&lt;', the whole untrimmed input becomes the address. Otherwise the name is the
		/// trimmed text before '&lt;', and the address is the text after it up to '&gt;', or to the
		/// end if there is no '&gt;'. For example, "Box &lt;mbox&gt;" gives Name "Box" and Address
		/// "mbox".
		/// </summary>
		public void FromString(string input) {
			int i = input.IndexOf('<');
			if (i == -1) {
				fAddress = input;
				fName = "";
			}
			else {
				fName = input.Substring(0, i).Trim();
				input = input.Substring(i + 1);
				i = input.IndexOf('>');
				if (i != -1)
					input = input.Substring(0, i);
				fAddress = input;
			}
		}


		public static MessageAddress ParseAddress(string input) {
			MessageAddress o = new MessageAddress();
			o.FromString(input);
			return o;
		}

		public MessageAddress() { }

		string fName = string.Empty;
		string fAddress = string.Empty;
	}


	public class MessageAddresses: List<MessageAddress> {
		public MessageAddress Add(string name, string address) {
			MessageAddress o = new MessageAddress();
			o.Name = name;
			o.Address = address;

			Add(o);
			return o;
		}

		public MessageAddress Add(string address) {
			MessageAddress o = new MessageAddress();
			o.FromString(address);

			Add(o);
			return o;
		}

		/// <summary>
		/// An empty list gives an empty string.
		/// </summary>
		public override string ToString() {
			StringBuilder oSb = new StringBuilder();
			bool bFirst = true;
			foreach (MessageAddress o in this) {
				if (!bFirst)
					oSb.Append(", ");
				else
					bFirst = false;
				oSb.Append(o.ToString());
			}
			return oSb.ToString();
		}

		/// <summary>
		/// Each string is parsed as exactly one address, and nothing splits a string on commas.
		/// </summary>
		public static MessageAddresses ParseAddresses(IEnumerable<string> input) {
			MessageAddresses oAddresses = new MessageAddresses();
			foreach (string s in input)
				oAddresses.Add(MessageAddress.ParseAddress(s));
			return oAddresses;
		}

	}
}
