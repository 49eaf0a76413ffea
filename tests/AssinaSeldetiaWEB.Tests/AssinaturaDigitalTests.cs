/*
 * Loads a small laudo XML into the SBXMLCore DOM, signs it through AssinaturaDigital.Assinar, and
 * then reads the output again with System.Security.Cryptography.Xml so the signature is checked by
 * a second library. One test signs with a PFX certificate and checks the format marker, the XAdES
 * properties, and that editing SL_TEXTO breaks verification. The other gives Assinar a key file
 * that holds no key and expects the load error.
 */
using System;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Xml;
using AssinaSeldetiaWEBCore;
using AssinaSeldetiaWEBCore.DAO;
using SBX509;
using SBXMLCore;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>AssinaturaDigital.Assinar signs SL_TEXTO (XAdES, enveloped) with the test PKI's certificate or a key file.</summary>
	public class AssinaturaDigitalTests
	{
		/// <summary>
		/// Namespace of the XAdES 1.3.2 qualifying properties; SigningTime and SigningCertificate
		/// are counted under it.
		/// </summary>
		private const string XADES = "http://uri.etsi.org/01903/v1.3.2#";

		public AssinaturaDigitalTests()
		{
			Ambiente.Preparar();
		}

		private static TElXMLDOMDocument Documento()
		{
			TElXMLDOMDocument doc = new TElXMLDOMDocument();
			doc.LoadXml("<laudo><SL_FORMATO>HTML</SL_FORMATO><SL_TEXTO>Laudo de <b>exemplo</b></SL_TEXTO></laudo>");
			return doc;
		}

		private static bool Verifica(XmlDocument doc)
		{
			SignedXml s = new SignedXml(doc);
			// Takes the first ds:Signature element; CheckSignature with no argument verifies with
			// the key found in the signature's own KeyInfo.
			s.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
			return s.CheckSignature();
		}

		[Fact]
		public void AssinaComCertificado()
		{
			TElX509Certificate cert = new TElX509Certificate();
			// The test expects 0 back from the load of the PFX before it goes on.
			Assert.Equal(0, cert.LoadFromFileAuto(Path.Combine(Ambiente.Stubs, "pki", "out", "signer.pfx"), "1234"));
			TElXMLDOMDocument doc = Documento();

			Assert.True(new AssinaturaDigital().Assinar(ref doc, "", cert, new ConfigInfo()));

			XmlDocument lido = new XmlDocument();
			lido.LoadXml(doc.OuterXml);
			// Signing also rewrites SL_FORMATO, so its value shows the document went through
			// Assinar.
			Assert.Equal("XSIGN", lido.SelectSingleNode("//SL_FORMATO").InnerText);
			Assert.True(Verifica(lido));
			Assert.Equal(1, lido.GetElementsByTagName("SigningTime", XADES).Count);
			Assert.Equal(1, lido.GetElementsByTagName("SigningCertificate", XADES).Count);
			// The signed text is altered after signing, and verification must then fail, which
			// shows that SL_TEXTO is covered by the signature.
			lido.SelectSingleNode("//SL_TEXTO/b").InnerText = "alterado";
			Assert.False(Verifica(lido));
		}

		[Fact]
		public void ArquivoSemChaveFalha()
		{
			string arquivo = Path.Combine(Ambiente.Pasta, "sem-chave.txt");
			File.WriteAllText(arquivo, "não é chave");
			AssinaturaDigital a = new AssinaturaDigital();
			a.KeyFile = arquivo;
			TElXMLDOMDocument doc = Documento();

			// No certificate is given, so Assinar has to load its key from KeyFile, and a file
			// without a key fails with this message.
			Exception e = Assert.Throws<Exception>(() => a.Assinar(ref doc, "", null, new ConfigInfo()));
			Assert.Equal("Chave não carregada.", e.Message);
		}
	}
}
