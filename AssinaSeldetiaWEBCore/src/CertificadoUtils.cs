/*
 * Checks whether an X.509 certificate is fit for signing, and obtains the certificate to use.
 * ValidaCertificado first validates the chain against the Windows certificate stores with CRL
 * checking. It then requires version 3 or later, an end-entity certificate, both digital signature
 * and non-repudiation key usage, and CRL distribution points. It stops at the first failure and
 * leaves a Portuguese message in sMsg. Self-signed or OCSP failures can still be accepted by the
 * user through a Yes/No dialog. CarregaCertificado returns either a certificate loaded from a PFX
 * file or the one held in the selected ListView item. ErroLoadFromFileAuto turns a load error code
 * into text.
 */
namespace AssinaSeldetiaWEBCore
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using SBCertValidator;
    using SBX509;
    using SBX509Ext;

    public class CertificadoUtils
    {
        public static bool ValidaCertificado(TElX509Certificate certificate, ref StringBuilder sMsg)
        {
            // The HTTP CRL retriever and OCSP client factories are registered on every call,
            // before any validation runs.
            SBHTTPCRL.__Global.RegisterHTTPCRLRetrieverFactory();
            SBHTTPOCSPClient.__Global.RegisterHTTPOCSPClientFactory();

            // The caller's builder is emptied first, so sMsg describes only this check.
            sMsg.Clear();

            bool cer_valid = false;
            bool cer_entidadeFinal;
            bool cer_hasCRLlist;

            int r = 0;
            TSBCertificateValidity v = TSBCertificateValidity.cvInvalid;

            TElX509CertificateValidator TrustManager = new TElX509CertificateValidator();

            // The validator draws on the Windows certificate stores, checks CRLs but not OCSP, and
            // validates the complete chain even for trusted certificates.
            TrustManager.InitializeWinStorages();
            TrustManager.CheckCRL = true;
            TrustManager.CheckOCSP = false;
            TrustManager.ForceCompleteChainValidationForTrusted = true;

            // Validate fills v with the overall validity and r with a reason code. v starts as
            // cvInvalid.
            TrustManager.Validate(certificate, ref v, ref r);

            // Any result other than cvOk ends validation here. The message is the common name
            // followed by the text from retornaValidity.
            if (v != TSBCertificateValidity.cvOk)
            {
                string sValidade = retornaValidity(v, r);
                sMsg.Append("O certificado '");
                sMsg.Append(certificate.SubjectName.CommonName);
                sMsg.Append("' possui inconformidades. ");
                sMsg.AppendLine(sValidade);
                
                // The text contains "auto-assinado" when the validity is cvSelfSigned or the
                // reason is exactly 1. The dialog's default button is No (Button2).
                if (sValidade.Contains("auto-assinado"))
                {
                    sMsg.AppendLine("Deseja utilizá-lo assim mesmo ?");
                    if (MessageBox.Show(sMsg.ToString(), "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // sMsg is passed by ref, so the caller's reference is replaced by an empty
                        // builder and the caller sees true with no message.
                        sMsg = new StringBuilder();
                        return true;
                    }
                }

                // Only the reason text for code 256 contains "OCSP", so this dialog appears only
                // for that reason.
                if (sValidade.Contains("OCSP"))
                {
                    sMsg.AppendLine("Deseja utilizá-lo assim mesmo ?");
                    if (MessageBox.Show(sMsg.ToString(), "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        sMsg = new StringBuilder();
                        return true;
                    }
                }

                // Any other validation failure, or a declined dialog, returns false with the
                // message left in sMsg.
                return false;
            }

            // Version 1 and 2 certificates are rejected before their extensions are read.
            if (certificate.Version < 3)
            {
                sMsg.Append("A versão do certificado '");
                sMsg.Append(certificate.SubjectName.CommonName);
                sMsg.Append("' é menor que Versão 3");
                return false;
            }

            // These flags are computed from the extensions and then tested in a fixed order. The
            // order is end-entity, then key usage, then CRL points, so only the first failing rule
            // is reported.
            cer_entidadeFinal = false;
            cer_valid = false;
            cer_hasCRLlist = false;

            TElCertificateExtensions exts;
            exts = certificate.Extensions;
            // Both key usage bits must be set. A certificate with only DigitalSignature fails the
            // usage check at the next step.
            if (exts.KeyUsage.DigitalSignature && exts.KeyUsage.NonRepudiation)
                cer_valid = true;

            // If cer_entidadeFinal stays false, the "não é de entidade final" message results.
            if (!exts.BasicConstraints.CA)
                cer_entidadeFinal = true;

            // At least one CRL distribution point is needed, or the last check rejects the
            // certificate.
            if (exts.CRLDistributionPoints.Count > 0)
                cer_hasCRLlist = true;

            if (!cer_entidadeFinal)
            {
                sMsg.Append("Certificado '");
                sMsg.Append(certificate.SubjectName.CommonName);
                sMsg.Append("' não é de entidade final");
                return false;
            }

            if (!cer_valid)
            {
                sMsg.Append("Certificado '");
                sMsg.Append(certificate.SubjectName.CommonName);
                sMsg.Append("' não possui finalidade de Assinatura Digital e/ou Não-Repúdio");
                return false;
            }

            if (!cer_hasCRLlist)
            {
                sMsg.Append("'");
                sMsg.Append(certificate.SubjectName.CommonName);
                sMsg.Append("' não possui pontos de distribuição da lista de certificados revogados");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the text in two parts. The first part is a line for the validity value, and only
        /// cvSelfSigned, cvStorageError and cvChainUnvalidated produce text. The second part is the
        /// text for the reason code. For example, cvSelfSigned with reason 8 gives "certificado é
        /// auto-assinado", a newline, then "Certificado expirado".
        /// </summary>
        private static string retornaValidity(TSBCertificateValidity validity, int reason)
        {
            string ret = "";

            if (validity == TSBCertificateValidity.cvSelfSigned)
            {
                ret = "certificado é auto-assinado";
            }
            else if (validity == TSBCertificateValidity.cvStorageError)
            {
                ret = "certificado não foi validado devido a um erro de armazenamento de certificado.";
            }
            else if (validity == TSBCertificateValidity.cvChainUnvalidated)
            {
                ret = "cadeia de certificados não foi validado porque, enquanto o próprio certificado é válido , um ou mais dos Certificados de AC na cadeia tem problemas de validação .";
            }

            // The newline is always added, so an unmatched validity yields a string starting with
            // a line break.
            ret += Environment.NewLine;
            // Reason is compared for equality with single values. A code that is not exactly one
            // of them, such as 10, adds nothing after the newline.
            if (reason == 1)
            {
                ret = ret + "certificado é auto-assinado";
            }
            else if (reason == 2)
            {
                ret = ret + "Certificado está revogado pela Emissora";
            }
            else if (reason == 4)
            {
                ret = ret + "Certificado ainda não é válido";
            }
            else if (reason == 8)
            {
                ret = ret + "Certificado expirado";
            }
            else if (reason == 16)
            {
                ret = ret + "O certificado contém uma assinatura digital inválida , pode ser corrompido";
            }
            else if (reason == 32)
            {
                ret = ret + "Emissor (CA) do certificado não foi encontrado.";
            }
            else if (reason == 64)
            {
                ret = ret + "Emissor do certificado (CA) foi encontrado , mas a política de uso da chave não permitem a utilização deste certificado para assinar outros certificados.";
            }
            else if (reason == 128)
            {
                ret = ret + "Lista de Certificados Revogados para este certificado não pôde ser recuperado e / ou validado.";
            }
            else if (reason == 256)
            {
                ret = ret + "A Resposta OCSP para este certificado não pôde ser recuperado e / ou validado.";
            }
            else if (reason == 512)
            {
                ret = ret + "Certificado fornecido não inclui o nome especificado e / ou o endereço IP . Ou o lado remoto em TLS ou remetente no S / MIME está mal configurado , ou o certificado é mal utilizado pelo lado remoto ou o remetente , ou autenticidade das lado remoto ou o remetente é forjado .";
            }
            else if (reason == 1024)
            {
                ret = ret + "Certificado fornecido não podem ser utilizados para a atividade escolhida ( identificação de servidor TLS ou cliente ou S / MIME mensagem do remetente .";
            }
            else if (reason == 2048)
            {
                ret = ret + "Certificado fornecido foi encontrado na lista de certificados bloqueados";
            }

            return ret;
        }

        /// <summary>
        /// If IsCertificadoPFX is true, the certificate is loaded from CertificadoPfxFile with
        /// SenhaPfxFile, and lvCertificados is not read. Otherwise the certificate comes from the
        /// Tag of the first selected ListView item, which must hold a TElX509Certificate.
        /// </summary>
        public static TElX509Certificate CarregaCertificado(bool IsCertificadoPFX, ListView lvCertificados,  string CertificadoPfxFile, string SenhaPfxFile)
        {
            TElX509Certificate Certificate = new TElX509Certificate();
            if (IsCertificadoPFX)
            {
                try
                {
                    Certificate = new TElX509Certificate();
                    // LoadFromFileAuto reports failure through a nonzero return code rather than
                    // an exception.
                    var erro = Certificate.LoadFromFileAuto(CertificadoPfxFile, SenhaPfxFile);

                    if (erro != 0)
                        throw new Exception(ErroLoadFromFileAuto(erro));
                }
                catch (Exception ex)
                {
                    // Any exception is rewrapped, keeping only its message text.
                    throw new Exception(ex.Message);
                }
            }
            else
            {
                // With no selected item, Certificate becomes null, and the check below throws
                // "Selecione um certificado !".
                if (lvCertificados.SelectedItems.Count > 0)
                    Certificate = ((TElX509Certificate)lvCertificados.SelectedItems[0].Tag);
                else
                    Certificate = null;
            }

            if (Certificate == null)
                throw new Exception("Selecione um certificado !");
            return Certificate;
        }

        /// <summary>
        /// Maps each known load error code to a Portuguese message. Any code not listed returns "",
        /// so the exception thrown in CarregaCertificado then carries an empty message.
        /// </summary>
        public static string ErroLoadFromFileAuto(int ret)
        {
            if (ret == 0x000000319)
            {
                return "Buffer não contém uma seqüência PFX válido ";
            }
            else if (ret == 0x000001F02)
            {
                return "A mensagem PFX não contém qualquer certificado ";
            }
            else if (ret == 0x000001F03)
            {
                return "Alguns parâmetros de mensagem PFX são inválidos ";
            }
            else if (ret == 0x000001F04)
            {
                return "PFX versão mensagem é inválido ";
            }
            else if (ret == 0x000001F05)
            {
                return "PFX mensagem contém conteúdo inválido ";
            }
            else if (ret == 0x000001F06)
            {
                return "AuthenticatedSafe parte da mensagem PFX é inválido ";
            }
            else if (ret == 0x000001F07)
            {
                return "MAC parte do PFX mensagem mensagem PFX é inválido ";
            }
            else if (ret == 0x000001F08)
            {
                return "A entidade localizada na mensagem PFX tem inválido tipo de conteúdo ";
            }
            else if (ret == 0x000001F09)
            {
                return "A entidade localizada na mensagem PFX tem formato inválido ";
            }
            else if (ret == 0x000001F0A)
            {
                return "A chave privada contida na mensagem PFX tem formato inválido ";
            }
            else if (ret == 0x000001F0B)
            {
                return "Saving: Carregando algoritmo inválido PBE especificado: algoritmo PBE desconhecido foi usado para criptografar a mensagem ";
            }
            else if (ret == 0x000001F0C)
            {
                return "Erro interno. Entre em contato com EldoS apoio para obter mais detalhes. ";
            }
            else if (ret == 0x000001F0D)
            {
                return "Params algoritmo PBE (contagem de iteração e salto) são inválidos ";
            }
            else if (ret == 0x000001F0E)
            {
                return "O certificado contido na mensagem PFX tem formato inválido ";
            }
            else if (ret == 0x000001F0F)
            {
                return "O certificado contida na mensagem PFX tem tipo não suportado ";
            }
            else if (ret == 0x000001F10)
            {
                return "A chave privada contida na mensagem PFX tem formato inválido ";
            }
            else if (ret == 0x000001F11)
            {
                return "MAC verificação falhou ";
            }
            else if (ret == 0x000001F12)
            {
                return "Saving: nada para salvar ";
            }
            else if (ret == 0x000001F13)
            {
                return "Senha inválida foi especificada. Certificado não pode decifrar.";
            }
            else if (ret == 0x000001F14)
            {
                return "Buffer não tem espaço suficiente para armazenar certificado codificado ";
            }

            return "";
        }

    }
}
