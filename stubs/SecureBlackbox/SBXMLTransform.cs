// Stand-in for SecureBlackbox's SBXMLTransform: the enveloped-signature transform, as .NET's.
using System.Security.Cryptography.Xml;

namespace SBXMLTransform
{
    public class TElXMLEnvelopedSignatureTransform : XmlDsigEnvelopedSignatureTransform { }
}
