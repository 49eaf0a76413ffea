// Stand-in for SecureBlackbox's SBPDF: a PDF read with PDFsharp and signed in an incremental update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using SBPAdES;

namespace SBPDF
{
    public static class __Global
    {
        /// <summary>Gives PDFsharp its fonts: DejaVu Sans (fonts-dejavu-core) for every family.</summary>
        public static void Initialize()
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new Fontes();
        }

        private class Fontes : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familia, bool negrito, bool italico)
            {
                return new FontResolverInfo(negrito ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string nome) { return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + nome + ".ttf"); }
        }
    }

    public enum TSBPDFWidgetBackgroundStyle { pbsDefault, pbsNoBackground }

    public class TElPDFCustomTextCollection
    {
        internal readonly List<Tuple<string, double, double, double>> Linhas = new List<Tuple<string, double, double, double>>();

        /// <summary>A line of text; x and y (its baseline) from the stamp's lower-left corner, in points.</summary>
        public void Add(string texto, double x, double y, double tamanhoFonte) { Linhas.Add(Tuple.Create(texto, x, y, tamanhoFonte)); }
    }

    /// <summary>The visible stamp. Sizes and offsets are in points, offsets from the page's lower-left corner.</summary>
    public class TElPDFSignatureWidgetProps
    {
        public TSBPDFWidgetBackgroundStyle BackgroundStyle { get; set; }
        /// <summary>Recorded: the callers turn these off, and Width, Height and the font sizes are then used as given.</summary>
        public bool AutoSize { get; set; }
        public bool AutoFontSize { get; set; }
        /// <summary>Puts the stamp in the page's lower-right corner instead of at OffsetX/OffsetY.</summary>
        public bool AutoPos { get; set; } = true;
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double Width { get; set; } = 200;
        public double Height { get; set; } = 60;
        public double TitleFontSize { get; set; } = 9;
        public double TimestampFontSize { get; set; } = 7;
        public double SectionTitleFontSize { get; set; } = 7;
        public double SectionTextFontSize { get; set; } = 7;
        /// <summary>The stamp's first line (by default "Assinado por: " and the author).</summary>
        public string SignerCaption { get; set; } = "";
        /// <summary>Leaves out the reason, location and date lines below the caption.</summary>
        public bool HideDefaultText { get; set; }
        public TElPDFCustomTextCollection CustomText { get; } = new TElPDFCustomTextCollection();
        public bool ShowOnAllPages { get; set; }

        internal void Desenhar(XGraphics g, TElPDFSignature sig)
        {
            if (BackgroundStyle != TSBPDFWidgetBackgroundStyle.pbsNoBackground)
                g.DrawRectangle(XPens.Gray, XBrushes.WhiteSmoke, 0, 0, Width, Height);
            double y = 2 + TitleFontSize;
            g.DrawString(SignerCaption != "" ? SignerCaption : "Assinado por: " + sig.AuthorName, Fonte(TitleFontSize, true), XBrushes.Black, 4, y);
            if (!HideDefaultText)
            {
                foreach (var s in new[] { Tuple.Create("Motivo: ", sig.Reason), Tuple.Create("Local: ", sig.Location) })
                    if (!string.IsNullOrEmpty(s.Item2))
                    {
                        y += Math.Max(SectionTitleFontSize, SectionTextFontSize) + 2;
                        XFont f = Fonte(SectionTitleFontSize, true);
                        g.DrawString(s.Item1, f, XBrushes.Black, 4, y);
                        g.DrawString(s.Item2, Fonte(SectionTextFontSize, false), XBrushes.Black, 4 + g.MeasureString(s.Item1, f).Width, y);
                    }
                g.DrawString("Data: " + sig.SigningTime.ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss"), Fonte(TimestampFontSize, false),
                    XBrushes.Black, 4, y + TimestampFontSize + 2);
            }
            foreach (var l in CustomText.Linhas)
                g.DrawString(l.Item1, Fonte(l.Item4, false), XBrushes.Black, l.Item2, Height - l.Item3);
        }

        private static XFont Fonte(double tamanho, bool negrito) { return new XFont("DejaVu Sans", tamanho, negrito ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode)); }
    }

    public class TElPDFSignature
    {
        public TElPDFAdvancedPublicKeySecurityHandler Handler { get; set; }
        public string AuthorName { get; set; } = "";
        public string Reason { get; set; } = "";
        public string Location { get; set; } = "";
        /// <summary>UTC.</summary>
        public DateTime SigningTime { get; set; } = DateTime.UtcNow;
        public bool Invisible { get; set; } = true;
        /// <summary>2 certifies the document (DocMDP: only form filling and signing allowed afterwards).</summary>
        public int SignatureType { get; set; }
        /// <summary>The page (from 0) of the stamp, or of the invisible signature's field.</summary>
        public int Page { get; set; }
        public TElPDFSignatureWidgetProps WidgetProps { get; } = new TElPDFSignatureWidgetProps();
    }

    public class TElPDFDocument
    {
        private Stream fluxo;
        private byte[] original;
        private PdfDocument doc;
        private readonly List<TElPDFSignature> novas = new List<TElPDFSignature>();

        /// <summary>Recorded only: the handlers are the caller's objects either way.</summary>
        public bool OwnActivatedSecurityHandlers { get; set; }
        public bool Encrypted { get; private set; }
        /// <summary>Whether the document already holds a signature.</summary>
        public bool Signed { get; private set; }
        public int PageInfoCount { get { return doc == null ? 0 : doc.PageCount; } }

        /// <summary>Reads the whole stream; Close(true) appends to it.</summary>
        public void Open(Stream s)
        {
            fluxo = s;
            MemoryStream m = new MemoryStream();
            s.Position = 0;
            s.CopyTo(m);
            Abrir(m.ToArray());
        }

        private void Abrir(byte[] dados)
        {
            original = dados;
            bool senha = false;
            try
            {
                doc = PdfReader.Open(new MemoryStream(dados), PdfDocumentOpenMode.Import, a => { senha = true; a.Abort = true; });
            }
            catch (Exception) when (senha) { }
            Encrypted = senha || Regex.IsMatch(Trailer(out _), @"/Encrypt\b");
            PdfDictionary form = Encrypted ? null : doc.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            Signed = form != null && TemAssinatura(form.Elements.GetArray("/Fields"));
        }

        /// <summary>The text from the last cross-reference section (table and trailer, or stream) on; anterior, its offset.</summary>
        private string Trailer(out long anterior)
        {
            string texto = Encoding.GetEncoding(28591).GetString(original);
            anterior = long.Parse(Regex.Match(texto, @"startxref\s+(\d+)", RegexOptions.RightToLeft).Groups[1].Value);
            return texto.Substring((int)anterior);
        }

        private static bool TemAssinatura(PdfArray campos)
        {
            if (campos == null) return false;
            for (int i = 0; i < campos.Elements.Count; i++)
            {
                PdfDictionary c = campos.Elements.GetDictionary(i);
                if (c != null && ((c.Elements.GetName("/FT") == "/Sig" && c.Elements["/V"] != null) || TemAssinatura(c.Elements.GetArray("/Kids"))))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The index counts only signatures added since Open, starting at 0. In SecureBlackbox the
        /// returned index also counts the signatures the document already held.
        /// </summary>
        public int AddSignature()
        {
            novas.Add(new TElPDFSignature());
            return novas.Count - 1;
        }

        public TElPDFSignature get_Signatures(int i) { return novas[i]; }

        /// <summary>With salvar, signs each added signature, appending one update per signature to the stream.</summary>
        public void Close(bool salvar)
        {
            if (salvar)
                foreach (TElPDFSignature sig in novas)
                {
                    byte[] atualizacao = Assinar(sig);
                    fluxo.Position = original.Length;
                    fluxo.Write(atualizacao, 0, atualizacao.Length);
                    fluxo.Flush();
                    Abrir(original.Concat(atualizacao).ToArray());
                }
            novas.Clear();
            doc = null;
        }

        /// <summary>The update section that adds sig (field, widgets, stamp, signature value) to the document.</summary>
        private byte[] Assinar(TElPDFSignature sig)
        {
            if (doc == null || Encrypted) throw new InvalidOperationException("Documento protegido por senha");
            TElPDFAdvancedPublicKeySecurityHandler h = sig.Handler;
            int tamanho = h.Preparar();
            List<PdfObject> escrever = new List<PdfObject>();
            PdfCatalog cat = doc.Internals.Catalog;
            string placeholder = "<" + new string('0', 2 * tamanho) + ">", faixa = "[0 0000000000 0000000000 0000000000]";

            PdfDictionary valor = Novo(escrever);
            valor.Elements.SetName("/Type", "/Sig");
            valor.Elements.SetName("/Filter", "/" + h.CustomName);
            valor.Elements.SetName("/SubFilter", "/" + h.SubFiltro);
            valor.Elements["/ByteRange"] = new PdfLiteral(faixa);
            valor.Elements["/Contents"] = new PdfLiteral(placeholder);
            valor.Elements.SetString("/Name", sig.AuthorName);
            if (!string.IsNullOrEmpty(sig.Reason)) valor.Elements.SetString("/Reason", sig.Reason);
            if (!string.IsNullOrEmpty(sig.Location)) valor.Elements.SetString("/Location", sig.Location);
            valor.Elements.SetDateTime("/M", sig.SigningTime.ToLocalTime());
            if (sig.SignatureType == 2)
            {
                PdfDictionary param = new PdfDictionary(doc), referencia = new PdfDictionary(doc);
                param.Elements.SetName("/Type", "/TransformParams");
                param.Elements.SetInteger("/P", 2);
                param.Elements.SetName("/V", "/1.2");
                referencia.Elements.SetName("/Type", "/SigRef");
                referencia.Elements.SetName("/TransformMethod", "/DocMDP");
                referencia.Elements["/TransformParams"] = param;
                valor.Elements["/Reference"] = new PdfArray(doc, referencia);
                PdfDictionary perms = new PdfDictionary(doc);
                perms.Elements["/DocMDP"] = valor.Reference;
                cat.Elements["/Perms"] = perms;
                Marcar(escrever, cat);
            }

            PdfDictionary form = cat.Elements.GetDictionary("/AcroForm");
            if (form == null)
            {
                form = Novo(escrever);
                cat.Elements["/AcroForm"] = form.Reference;
                Marcar(escrever, cat);
            }
            PdfArray campos = form.Elements.GetArray("/Fields");
            if (campos == null) form.Elements["/Fields"] = campos = new PdfArray(doc);
            form.Elements.SetInteger("/SigFlags", 3);
            Marcar(escrever, campos, form, cat);

            // The field is its own widget, on sig.Page; the other pages of ShowOnAllPages get stamp annotations
            // with the same appearance (a field with several widgets is taken as unsigned by older poppler).
            PdfDictionary campo = Novo(escrever);
            campo.Elements.SetName("/FT", "/Sig");
            campo.Elements.SetString("/T", "Assinatura" + (campos.Elements.Count + 1));
            campo.Elements["/V"] = valor.Reference;
            campos.Elements.Add(campo.Reference);

            TElPDFSignatureWidgetProps w = sig.WidgetProps;
            PdfDictionary aparencia = sig.Invisible ? null : Aparencia(sig, escrever);
            IEnumerable<int> paginas = new[] { sig.Page };
            if (!sig.Invisible && w.ShowOnAllPages) paginas = paginas.Concat(Enumerable.Range(0, doc.PageCount).Where(i => i != sig.Page));
            foreach (int i in paginas)
            {
                PdfPage pagina = doc.Pages[i];
                PdfRectangle mb = pagina.MediaBox;
                double x = w.AutoPos ? mb.X2 - w.Width - 20 : mb.X1 + w.OffsetX, y = w.AutoPos ? mb.Y1 + 20 : mb.Y1 + w.OffsetY;
                PdfDictionary anotacao = i == sig.Page ? campo : Novo(escrever);
                anotacao.Elements.SetName("/Type", "/Annot");
                anotacao.Elements.SetName("/Subtype", anotacao == campo ? "/Widget" : "/Stamp");
                anotacao.Elements["/P"] = pagina.Reference;
                anotacao.Elements.SetInteger("/F", 132);
                anotacao.Elements["/Rect"] = new PdfRectangle(aparencia == null ? new XRect() : new XRect(x, y, w.Width, w.Height));
                if (aparencia != null)
                {
                    PdfDictionary ap = new PdfDictionary(doc);
                    ap.Elements["/N"] = aparencia.Reference;
                    anotacao.Elements["/AP"] = ap;
                }
                PdfArray anotacoes = pagina.Elements.GetArray("/Annots");
                if (anotacoes == null) pagina.Elements["/Annots"] = anotacoes = new PdfArray(doc);
                anotacoes.Elements.Add(anotacao.Reference);
                Marcar(escrever, anotacoes, pagina);
            }
            return Atualizacao(escrever, h, sig.SigningTime, placeholder, faixa);
        }

        private PdfDictionary Novo(List<PdfObject> escrever)
        {
            PdfDictionary d = new PdfDictionary(doc);
            doc.Internals.AddObject(d);
            escrever.Add(d);
            return d;
        }

        /// <summary>Rewrites the first indirect object among os (the changed one and those it sits in).</summary>
        private static void Marcar(List<PdfObject> escrever, params PdfObject[] os)
        {
            PdfObject o = os.First(x => x.IsIndirect);
            if (!escrever.Contains(o)) escrever.Add(o);
        }

        /// <summary>The stamp as a form XObject: drawn by PDFsharp on a page of its own, then taken into this document.</summary>
        private PdfDictionary Aparencia(TElPDFSignature sig, List<PdfObject> escrever)
        {
            TElPDFSignatureWidgetProps w = sig.WidgetProps;
            PdfDocument tmp = new PdfDocument();
            PdfPage p = tmp.AddPage();
            p.Width = XUnit.FromPoint(w.Width);
            p.Height = XUnit.FromPoint(w.Height);
            using (XGraphics g = XGraphics.FromPdfPage(p)) w.Desenhar(g, sig);
            MemoryStream m = new MemoryStream();
            tmp.Save(m, false);
            p = PdfReader.Open(m, PdfDocumentOpenMode.Import).Pages[0];

            PdfDictionary form = Novo(escrever);
            form.Elements.SetName("/Type", "/XObject");
            form.Elements.SetName("/Subtype", "/Form");
            form.Elements["/BBox"] = new PdfRectangle(new XRect(0, 0, w.Width, w.Height));
            form.Elements["/Resources"] = Copiar(p.Elements["/Resources"], new Dictionary<PdfObject, PdfObject>(), escrever);
            form.CreateStream(p.Contents.CreateSingleContent().Stream.UnfilteredValue);
            return form;
        }

        /// <summary>A copy, in this document, of an item of another one (the indirect objects it reaches become new ones).</summary>
        private PdfItem Copiar(PdfItem item, Dictionary<PdfObject, PdfObject> copias, List<PdfObject> escrever)
        {
            PdfReference r = item as PdfReference;
            PdfObject o = r != null ? r.Value : item as PdfObject, c;
            if (o == null) return item;
            if (copias.TryGetValue(o, out c)) return c.Reference;
            PdfDictionary d = o as PdfDictionary;
            c = d != null ? (PdfObject)new PdfDictionary(doc) : new PdfArray(doc);
            if (o.IsIndirect)
            {
                doc.Internals.AddObject(c);
                escrever.Add(c);
                copias[o] = c;
            }
            if (d != null)
            {
                foreach (string k in d.Elements.Keys) ((PdfDictionary)c).Elements[k] = Copiar(d.Elements[k], copias, escrever);
                if (d.Stream != null) ((PdfDictionary)c).CreateStream(d.Stream.Value);
            }
            else
                foreach (PdfItem i in ((PdfArray)o).Elements) ((PdfArray)c).Elements.Add(Copiar(i, copias, escrever));
            return o.IsIndirect ? (PdfItem)c.Reference : c;
        }

        /// <summary>Writes the objects, the xref section and trailer, then fills /ByteRange and /Contents.</summary>
        private byte[] Atualizacao(List<PdfObject> escrever, TElPDFAdvancedPublicKeySecurityHandler h, DateTime quando, string placeholder, string faixa)
        {
            Encoding latin1 = Encoding.GetEncoding(28591);
            long anterior;
            string trailer = Trailer(out anterior);
            MemoryStream u = new MemoryStream();
            if (original[original.Length - 1] != '\n' && original[original.Length - 1] != '\r') u.WriteByte((byte)'\n');
            SortedDictionary<int, long> posicoes = new SortedDictionary<int, long>();
            foreach (PdfObject o in escrever)
            {
                posicoes[o.Internals.ObjectNumber] = original.Length + u.Position;
                doc.Internals.WriteObject(u, o);
            }
            long xref = original.Length + u.Position;
            StringBuilder t = new StringBuilder("xref\n");
            foreach (var p in posicoes) t.AppendFormat("{0} 1\n{1:D10} 00000 n\r\n", p.Key, p.Value);
            int tamanhoAnterior = int.Parse(Regex.Match(trailer, @"/Size\s+(\d+)").Groups[1].Value);
            t.AppendFormat("trailer\n<</Size {0}/Prev {1}", Math.Max(tamanhoAnterior, posicoes.Keys.Max() + 1), anterior);
            foreach (string chave in new[] { @"/Root\s+\d+\s+\d+\s+R", @"/Info\s+\d+\s+\d+\s+R", @"/ID\s*\[\s*<[0-9A-Fa-f]*>\s*<[0-9A-Fa-f]*>\s*\]" })
                t.Append(Regex.Match(trailer, chave).Value);
            t.AppendFormat(">>\nstartxref\n{0}\n%%EOF\n", xref);
            byte[] b = latin1.GetBytes(t.ToString());
            u.Write(b, 0, b.Length);

            byte[] r = u.ToArray();
            string s = latin1.GetString(r);
            int ini = s.IndexOf(placeholder, StringComparison.Ordinal), fim = ini + placeholder.Length, iniFaixa = s.IndexOf(faixa, StringComparison.Ordinal);
            long a = original.Length + ini, c = original.Length + fim;
            byte[] f = latin1.GetBytes(string.Format("[0 {0} {1} {2}]", a, c, original.Length + r.Length - c).PadRight(faixa.Length));
            Array.Copy(f, 0, r, iniFaixa, f.Length);
            byte[] cms = h.Assinar(original.Concat(r.Take(ini)).Concat(r.Skip(fim)).ToArray(), quando);
            string hex = BitConverter.ToString(cms).Replace("-", "");
            if (hex.Length > placeholder.Length - 2) throw new InvalidOperationException("Assinatura maior que o espaço reservado no documento");
            b = latin1.GetBytes(hex);
            Array.Copy(b, 0, r, ini + 1, b.Length);
            return r;
        }
    }
}
