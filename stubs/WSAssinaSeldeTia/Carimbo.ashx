<%@ WebHandler Language="C#" Class="Carimbo" %>
<%@ Assembly Name="System.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" %>
// Stand-in for an RFC 3161 timestamp server: signs tokens with stubs/pki/out/tsa.pfx, on Mono's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;

public class Carimbo : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	// A DER element: tag, length, then the parts.
	static byte[] D(byte tag, params byte[][] partes)
	{
		byte[] c = partes.SelectMany(p => p).ToArray();
		List<byte> r = new List<byte> { tag };
		if (c.Length < 128) r.Add((byte)c.Length);
		else
		{
			byte[] n = BitConverter.GetBytes(c.Length).Reverse().SkipWhile(b => b == 0).ToArray();
			r.Add((byte)(0x80 | n.Length));
			r.AddRange(n);
		}
		r.AddRange(c);
		return r.ToArray();
	}

	// The element at p (whole, with its header); p moves past it, or into it when entrar.
	static byte[] Ler(byte[] b, ref int p, bool entrar = false)
	{
		int ini = p++, len = b[p++];
		if (len > 127)
		{
			int n = len & 0x7F;
			len = 0;
			while (n-- > 0) len = len * 256 + b[p++];
		}
		byte[] e = new byte[p - ini + len];
		Array.Copy(b, ini, e, 0, e.Length);
		if (!entrar) p += len;
		return e;
	}

	public void ProcessRequest(HttpContext ctx)
	{
		byte[] pedido = new BinaryReader(ctx.Request.InputStream).ReadBytes(ctx.Request.ContentLength);
		byte[] resposta;
		try
		{
			// TimeStampReq: version, messageImprint, reqPolicy?, nonce?, certReq?, extensions?
			int p = 0;
			Ler(pedido, ref p, true);
			Ler(pedido, ref p);
			byte[] imprint = Ler(pedido, ref p);
			byte[] politica = new byte[] { 6, 4, 0x55, 0x1D, 0x20, 0 }; // anyPolicy, unless one is asked
			byte[] nonce = new byte[0];
			bool certReq = false;
			while (p < pedido.Length)
			{
				byte[] e = Ler(pedido, ref p);
				if (e[0] == 6) politica = e;
				else if (e[0] == 2) nonce = e;
				else if (e[0] == 1) certReq = e[2] != 0;
			}
			byte[] serie = Guid.NewGuid().ToByteArray();
			serie[0] = (byte)((serie[0] & 0x3F) | 0x40);
			byte[] tstInfo = D(0x30, new byte[] { 2, 1, 1 }, politica, imprint, D(2, serie),
				D(0x18, Encoding.ASCII.GetBytes(DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "Z")), nonce);

			X509Certificate2 tsa = new X509Certificate2(Path.Combine(HttpRuntime.AppDomainAppPath, "../pki/out/tsa.pfx"), "1234");
			CmsSigner signer = new CmsSigner(tsa);
			signer.DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1");
			signer.IncludeOption = certReq ? X509IncludeOption.EndCertOnly : X509IncludeOption.None;
			// ESS signing-certificate-v2: the SHA-256 of the TSA certificate.
			byte[] hash = SHA256.Create().ComputeHash(tsa.RawData);
			signer.SignedAttributes.Add(new AsnEncodedData(new Oid("1.2.840.113549.1.9.16.2.47"), D(0x30, D(0x30, D(0x30, D(4, hash))))));
			SignedCms cms = new SignedCms(new ContentInfo(new Oid("1.2.840.113549.1.9.16.1.4"), tstInfo), false);
			cms.ComputeSignature(signer);
			resposta = D(0x30, D(0x30, new byte[] { 2, 1, 0 }), cms.Encode());
		}
		catch (Exception)
		{
			// rejection, badDataFormat
			resposta = D(0x30, D(0x30, new byte[] { 2, 1, 2 }, new byte[] { 3, 2, 2, 4 }));
		}
		ctx.Response.ContentType = "application/timestamp-reply";
		ctx.Response.BinaryWrite(resposta);
	}
}
