/*
 * Base for source document contexts. A subclass supplies FileName, and names, ranges, code
 * contexts and seeking come from virtual members with defaults that the IDebugDocumentContext2
 * methods turn into HRESULTs. Url turns FileName into a file URI, and BaseName recovers the file
 * name without extension from that URI, so the default Name, Title and MonikerName all rest on
 * FileName. A null from a virtual member becomes E_FAIL or E_NOTIMPL depending on the method, so a
 * subclass overrides only what it can answer.
 */
namespace DebugBase
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.VisualStudio.Debugger.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;

    public abstract class DebugDocumentContext : IDebugDocumentContext2
    {
        public abstract string FileName
        {
            get;
        }

        public virtual string BaseName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(new Uri(Url).AbsolutePath));
            }
        }

        public virtual string MonikerName
        {
            get { return BaseName; }
        }

        public virtual string Name
        {
            get { return BaseName; }
        }

        /// <summary>
        /// Null by default, so GetName for GN_STARTPAGEURL returns E_FAIL unless this is
        /// overridden.
        /// </summary>
        public virtual string StartPageUrl
        {
            get { return null; }
        }

        public virtual string Title
        {
            get { return BaseName; }
        }

        public virtual string Url
        {
            get { return new Uri(FileName).AbsoluteUri; }
        }

        /// <summary>
        /// Null by default, which makes GetDocument return E_NOTIMPL.
        /// </summary>
        public virtual IDebugDocument2 Document
        {
            get { return null; }
        }

        #region IDebugDocumentContext2 Members

        /// <summary>
        /// Comparison is not supported: the out index is zeroed and E_NOTIMPL is returned.
        /// </summary>
        int IDebugDocumentContext2.Compare(enum_DOCCONTEXT_COMPARE Compare, IDebugDocumentContext2[] rgpDocContextSet, uint dwDocContextSetLen, out uint pdwDocContext)
        {
            pdwDocContext = 0;
            return HRResult.E_NOTIMPL;
        }

        /// <summary>
        /// Defaults to an empty sequence rather than null, so EnumCodeContexts succeeds with an
        /// empty enumerator unless an override returns null.
        /// </summary>
        public virtual IEnumerable<IDebugCodeContext2> CodeContexts
        {
            get
            {
                yield break;
            }
        }

        int IDebugDocumentContext2.EnumCodeContexts(out IEnumDebugCodeContexts2 ppEnumCodeCxts)
        {
            ppEnumCodeCxts = null;
            // The property is read once for this check and again for the enumerator, so an
            // override that builds a new sequence on each get runs twice.
            if (CodeContexts == null)
            {
                return HRResult.E_FAIL;
            }

            ppEnumCodeCxts = new EnumDebugCodeContexts(CodeContexts);
            return HRResult.S_OK;
        }

        int IDebugDocumentContext2.GetDocument(out IDebugDocument2 ppDocument)
        {
            ppDocument = Document;
            if (Document == null)
            {
                return HRResult.E_NOTIMPL;
            }
            return HRResult.S_OK;
        }

        /// <summary>
        /// Only subclasses can set these two values; GetLanguageInfo reports them.
        /// </summary>
        public string LanguageName
        {
            get;
            protected set;
        }

        public Guid LanguageGuid
        {
            get;
            protected set;
        }

        int IDebugDocumentContext2.GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            pbstrLanguage = LanguageName;
            pguidLanguage = LanguageGuid;
            // Both ref arguments are overwritten before the check, so on E_FAIL the caller still
            // receives the null or empty name and the current LanguageGuid.
            if (string.IsNullOrEmpty(pbstrLanguage))
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        int IDebugDocumentContext2.GetName(enum_GETNAME_TYPE gnType, out string pbstrFileName)
        {
            switch (gnType)
            {
                case enum_GETNAME_TYPE.GN_BASENAME:
                    pbstrFileName = BaseName;
                    break;
                case enum_GETNAME_TYPE.GN_FILENAME:
                    pbstrFileName = FileName;
                    break;
                case enum_GETNAME_TYPE.GN_MONIKERNAME:
                    pbstrFileName = MonikerName;
                    break;
                case enum_GETNAME_TYPE.GN_NAME:
                    pbstrFileName = Name;
                    break;
                case enum_GETNAME_TYPE.GN_STARTPAGEURL:
                    pbstrFileName = StartPageUrl;
                    break;
                case enum_GETNAME_TYPE.GN_TITLE:
                    pbstrFileName = Title;
                    break;
                case enum_GETNAME_TYPE.GN_URL:
                    pbstrFileName = Url;
                    break;
                default:
                    pbstrFileName = null;
                    break;
            }

            // An unknown name type and a member that returns null both end here with E_FAIL.
            if (pbstrFileName == null)
            {
                return HRResult.E_FAIL;
            }

            return HRResult.S_OK;
        }

        /// <summary>
        /// Null by default; an override returns the span whose lines and indexes GetSourceRange
        /// copies out.
        /// </summary>
        public virtual TextSpan? SourceRange
        {
            get { return null; }
        }

        int IDebugDocumentContext2.GetSourceRange(TEXT_POSITION[] pBegPosition, TEXT_POSITION[] pEndPosition)
        {
            // A missing or empty output array throws ArgumentNullException instead of returning an
            // HRESULT, and a COM caller receives that exception as an error HRESULT.
            if (pBegPosition == null || pBegPosition.Length == 0)
            {
                throw new ArgumentNullException("pBegPosition");
            }
            if (pEndPosition == null || pEndPosition.Length == 0)
            {
                throw new ArgumentNullException("pEndPosition");
            }

            TextSpan? sourceRange = SourceRange;
            if (sourceRange == null)
            {
                return HRResult.E_NOTIMPL;
            }

            // Each int field of TextSpan is cast to uint in an unchecked context, so a negative
            // line or index would become a large unsigned value.
            pBegPosition[0].dwLine = (uint)sourceRange.Value.iStartLine;
            pBegPosition[0].dwColumn = (uint)sourceRange.Value.iStartIndex;
            pEndPosition[0].dwLine = (uint)sourceRange.Value.iEndLine;
            pEndPosition[0].dwColumn = (uint)sourceRange.Value.iEndIndex;
            return HRResult.S_OK;
        }

        /// <summary>
        /// Same contract as SourceRange, read by GetStatementRange.
        /// </summary>
        public virtual TextSpan? StatementRange
        {
            get { return null; }
        }

        int IDebugDocumentContext2.GetStatementRange(TEXT_POSITION[] pBegPosition, TEXT_POSITION[] pEndPosition)
        {
            if (pBegPosition == null || pBegPosition.Length == 0)
            {
                throw new ArgumentNullException("pBegPosition");
            }
            if (pEndPosition == null || pEndPosition.Length == 0)
            {
                throw new ArgumentNullException("pEndPosition");
            }

            TextSpan? statementRange = StatementRange;
            if (statementRange == null)
            {
                return HRResult.E_NOTIMPL;
            }

            pBegPosition[0].dwLine = (uint)statementRange.Value.iStartLine;
            pBegPosition[0].dwColumn = (uint)statementRange.Value.iStartIndex;
            pEndPosition[0].dwLine = (uint)statementRange.Value.iEndLine;
            pEndPosition[0].dwColumn = (uint)statementRange.Value.iEndIndex;
            return HRResult.S_OK;
        }

        /// <summary>
        /// Null by default, which makes the interface Seek return E_FAIL; an override supplies the
        /// context for a given count.
        /// </summary>
        public virtual IDebugDocumentContext2 Seek(int count)
        {
            return null;
        }

        int IDebugDocumentContext2.Seek(int nCount, out IDebugDocumentContext2 ppDocContext)
        {
            ppDocContext = Seek(nCount);
            if (ppDocContext == null)
            {
                return HRResult.E_FAIL;
            }

            return HRResult.S_OK;
        }

        #endregion
    }
}
