// Stand-in for the NFS-e integrator's helper library (namespace Funcoes), which can't be had: the log,
// the configurator settings, the XML signer and the schema validator that plugin_isse calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Funcoes
{
    public static class Log
    {
        public static void WriteLine(string linha)
        {
            File.AppendAllText("integrador.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + linha + Environment.NewLine);
        }
    }

    public static class FunGenericas
    {
        /// <summary>
        /// Value of key chave in section [cnpj] of configurador.ini in the working folder, or "".
        /// </summary>
        public static string BuscaComplementosConfigurador(string cnpj, string chave)
        {
            if (!File.Exists("configurador.ini"))
                return "";
            string secao = null;
            foreach (string bruta in File.ReadAllLines("configurador.ini"))
            {
                string linha = bruta.Trim();
                int igual = linha.IndexOf('=');
                if (linha.StartsWith("[") && linha.EndsWith("]"))
                    secao = linha.Substring(1, linha.Length - 2).Trim();
                else if (igual > 0 && string.Equals(secao, cnpj, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(linha.Substring(0, igual).Trim(), chave, StringComparison.OrdinalIgnoreCase))
                    return linha.Substring(igual + 1).Trim();
            }
            return "";
        }
    }

    public static class AssinadorXml
    {
        /// <summary>
        /// Signs the first element named tag (any namespace) with an enveloped XMLDSig signature,
        /// RSA-SHA1 and SHA1, referencing "#" + its atributoId attribute; the Signature goes into
        /// the element's parent, right after it.
        /// </summary>
        public static void AssinaXML(X509Certificate2 certificado, string tag, string atributoId, object reservado, ref XmlDocument doc)
        {
            XmlElement elemento = (XmlElement)doc.GetElementsByTagName(tag, "*")[0];
            SignedXml assinatura = new SignedXml(doc);
            assinatura.SigningKey = certificado.GetRSAPrivateKey();
            assinatura.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            Reference referencia = new Reference("#" + elemento.GetAttribute(atributoId));
            referencia.DigestMethod = SignedXml.XmlDsigSHA1Url;
            referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            referencia.AddTransform(new XmlDsigC14NTransform());
            assinatura.AddReference(referencia);
            assinatura.KeyInfo = new KeyInfo();
            assinatura.KeyInfo.AddClause(new KeyInfoX509Data(certificado));
            assinatura.ComputeSignature();
            elemento.ParentNode.InsertAfter(doc.ImportNode(assinatura.GetXml(), true), elemento);
        }
    }

    public static class ValidadorXml
    {
        /// <summary>
        /// Checks doc against the schema arquivoXsd in the program's folder and throws listing
        /// every validation error.
        /// </summary>
        public static void ValidaXML(string ns, string arquivoXsd, XmlDocument doc)
        {
            doc.Schemas.Add(ns, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivoXsd));
            List<string> erros = new List<string>();
            doc.Validate((origem, e) => erros.Add(e.Message));
            if (erros.Count > 0)
                throw new XmlException("XML invalido para " + arquivoXsd + ": " + string.Join(" | ", erros));
        }
    }
}
