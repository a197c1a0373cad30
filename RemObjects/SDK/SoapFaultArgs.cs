/*
 * Passes a fault's raw XML node together with its code, actor, message and detail strings as event
 * arguments. A handler can read the node itself and the parts already taken from it.
 */
using System;
using RemObjects.SDK.Parser;
using System.Xml;
using RemObjects.SDK.Types;

namespace RemObjects.SDK {
  /// <summary>
  /// Holds the parts of a SOAP fault. They are fixed at construction and read through the
  /// accessors.
  /// </summary>
  public class SoapFaultArgs : EventArgs {
    private readonly XmlNode fFaultNode;
    private readonly String fFaultCode;
    private readonly String fFaultActor;
    private readonly String fFaultString;
    private readonly String fFaultDetail;

    public XmlNode FaultNode {
      get { return fFaultNode; }
    }

    public String FaultCode {
      get { return fFaultCode; }
    }

    public String FaultActor {
      get { return fFaultActor; }
    }

    public String FaultString {
      get { return fFaultString; }
    }

    public String FaultDetail {
      get { return fFaultDetail; }
    }

    /// <summary>
    /// Each argument is stored as given with no check, so any of them may be null.
    /// </summary>
    public SoapFaultArgs(XmlNode aFaultNode, string aFaultCode, string aFaultActor, string aFaultString, string aFaultDetail)
      : base() {
        fFaultNode = aFaultNode;
        fFaultCode = aFaultCode;
        fFaultActor = aFaultActor;
        fFaultString = aFaultString;
        fFaultDetail = aFaultDetail;
    }
  }
}
