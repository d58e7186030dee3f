// Stand-in for the DIA SDK's COM server (the DiaSource class and the session, symbol, line and
// source-file objects it hands out), which is a Windows-only native component. It reads a small
// symbol list instead of a program database: one symbol a line,
//   <name> <rva> <length> <file> <line>      (rva and length decimal or 0x-hex; '#' starts a comment)
// and serves from it the members the Dia wrappers and DiaExtensions call. Compiled into the main
// assembly.
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Microsoft.VisualStudio;

    public class DiaSource : IDiaDataSource
    {
        private string _lastError;
        private string _name;
        private List<DiaStandInSymbol> _symbols;

        /// <summary>
        /// Reads a text symbol list in the header's format, not a program database as DIA does. Any
        /// read or parse failure gives E_FAIL here, where DIA returns specific E_PDB error codes. A
        /// failed load keeps the list of an earlier successful load.
        /// </summary>
        public int loadDataFromPdb(string pdbPath)
        {
            try
            {
                var symbols = new List<DiaStandInSymbol>();
                var files = new Dictionary<string, DiaStandInSourceFile>(StringComparer.OrdinalIgnoreCase);
                foreach (var raw in File.ReadAllLines(pdbPath))
                {
                    var line = raw.Split('#')[0].Trim();
                    if (line.Length == 0)
                        continue;
                    var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 5)
                        throw new FormatException("expected <name> <rva> <length> <file> <line>: " + raw);
                    DiaStandInSourceFile file;
                    if (!files.TryGetValue(parts[3], out file))
                        files.Add(parts[3], file = new DiaStandInSourceFile(parts[3], (uint)files.Count + 1));
                    // Every symbol is tagged SymTagFunction, unlike a PDB, which holds many symbol
                    // kinds. Source files get ids 1, 2, 3… in the order they first appear.
                    symbols.Add(new DiaStandInSymbol(parts[0], SymTagEnum.SymTagFunction, ParseNumber(parts[1]), ParseNumber(parts[2]), file, ParseNumber(parts[4])));
                }
                _symbols = symbols.OrderBy(s => s.Rva).ToList();
                _name = Path.GetFileNameWithoutExtension(pdbPath);
                _lastError = null;
                return VSConstants.S_OK;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is FormatException || ex is OverflowException)
            {
                _lastError = ex.Message;
                return VSConstants.E_FAIL;
            }
        }

        private static uint ParseNumber(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return uint.Parse(text, CultureInfo.InvariantCulture);
        }

        public int get_lastError(out string pRetVal)
        {
            pRetVal = _lastError;
            return VSConstants.S_OK;
        }

        public int openSession(out IDiaSession ppSession)
        {
            // As with a data source that has loaded nothing, no session can be opened.
            ppSession = _symbols == null ? null : new DiaStandInSession(new DiaStandInSymbol(_name, SymTagEnum.SymTagExe, 0, 0, null, 0), _symbols);
            return ppSession == null ? VSConstants.E_UNEXPECTED : VSConstants.S_OK;
        }
    }

    internal class DiaStandInSession : IDiaSession, IDiaAddressMap
    {
        private readonly DiaStandInSymbol _globalScope;
        private readonly List<DiaStandInSymbol> _symbols;
        private ulong _loadAddress;
        private bool _addressMapEnabled = true;
        private bool _relativeVirtualAddressEnabled = true;
        private uint _imageAlign = 0x1000;

        public DiaStandInSession(DiaStandInSymbol globalScope, List<DiaStandInSymbol> symbols)
        {
            _globalScope = globalScope;
            _symbols = symbols;
        }

        public int get_loadAddress(out ulong pRetVal) { pRetVal = _loadAddress; return VSConstants.S_OK; }
        public int put_loadAddress(ulong NewVal) { _loadAddress = NewVal; return VSConstants.S_OK; }
        public int get_globalScope(out IDiaSymbol pRetVal) { pRetVal = _globalScope; return VSConstants.S_OK; }

        /// <summary>
        /// The symbols of the list are the children of the global scope; SymTagNull and a null name
        /// match every one.
        /// </summary>
        public int findChildren(IDiaSymbol parent, SymTagEnum symtag, string name, NameSearchOptions compareFlags, out IDiaEnumSymbols ppResult)
        {
            var comparison = (compareFlags & NameSearchOptions.nsfCaseInsensitive) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Only the global scope has children here, so any other parent gives an empty result,
            // where in DIA functions and other scopes have children of their own.
            var found = parent != _globalScope ? Enumerable.Empty<DiaStandInSymbol>()
                : _symbols.Where(s => (symtag == SymTagEnum.SymTagNull || s.Tag == symtag) && (name == null || string.Equals(s.Name, name, comparison)));
            ppResult = new DiaStandInEnumSymbols(found);
            return VSConstants.S_OK;
        }

        public int findSymbolByRVA(uint rva, SymTagEnum symtag, out IDiaSymbol ppSymbol)
        {
            ppSymbol = _symbols.FirstOrDefault(s => (symtag == SymTagEnum.SymTagNull || s.Tag == symtag) && rva >= s.Rva && rva - s.Rva < s.Length);
            return ppSymbol == null ? VSConstants.S_FALSE : VSConstants.S_OK;
        }

        public int findSymbolByVA(ulong va, SymTagEnum symtag, out IDiaSymbol ppSymbol)
        {
            return findSymbolByRVA((uint)(va - _loadAddress), symtag, out ppSymbol);
        }

        /// <summary>
        /// One line record per symbol whose code overlaps [rva, rva + length).
        /// </summary>
        public int findLinesByRVA(uint rva, uint length, out IDiaEnumLineNumbers ppResult)
        {
            // Each symbol overlapping the range gives one record spanning all its code at its
            // single line, where DIA gives one record per source line block.
            ppResult = new DiaStandInEnumLineNumbers(_symbols.Where(s => s.Rva < (ulong)rva + length && rva < (ulong)s.Rva + s.Length).Select(s => new DiaStandInLineNumber(s, _loadAddress)));
            return VSConstants.S_OK;
        }

        public int findLinesByVA(ulong va, uint length, out IDiaEnumLineNumbers ppResult)
        {
            return findLinesByRVA((uint)(va - _loadAddress), length, out ppResult);
        }

        /// <summary>
        /// These members return E_NOTIMPL with a null result in this stub, while DIA implements
        /// them.
        /// </summary>
        public int getEnumTables(out IDiaEnumTables ppEnumTables) { ppEnumTables = null; return VSConstants.E_NOTIMPL; }
        public int getSymbolsByAddr(out IDiaEnumSymbolsByAddr ppEnumbyAddr) { ppEnumbyAddr = null; return VSConstants.E_NOTIMPL; }
        public int findChildrenEx(IDiaSymbol parent, SymTagEnum symtag, string name, NameSearchOptions compareFlags, out IDiaEnumSymbols ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findChildrenExByAddr(IDiaSymbol parent, SymTagEnum symtag, string name, NameSearchOptions compareFlags, uint isect, uint offset, out IDiaEnumSymbols ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findChildrenExByVA(IDiaSymbol parent, SymTagEnum symtag, string name, NameSearchOptions compareFlags, ulong va, out IDiaEnumSymbols ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findChildrenExByRVA(IDiaSymbol parent, SymTagEnum symtag, string name, NameSearchOptions compareFlags, uint rva, out IDiaEnumSymbols ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findSymbolByAddr(uint isect, uint offset, SymTagEnum symtag, out IDiaSymbol ppSymbol) { ppSymbol = null; return VSConstants.E_NOTIMPL; }
        public int findSymbolByToken(UIntPtr token, SymTagEnum symtag, out IDiaSymbol ppSymbol) { ppSymbol = null; return VSConstants.E_NOTIMPL; }
        public int symsAreEquiv(IDiaSymbol symbolA, IDiaSymbol symbolB) { return symbolA == symbolB ? VSConstants.S_OK : VSConstants.S_FALSE; }
        public int symbolById(uint id, out IDiaSymbol ppSymbol) { ppSymbol = null; return VSConstants.E_NOTIMPL; }
        public int findSymbolByRVAEx(uint rva, SymTagEnum symtag, out IDiaSymbol ppSymbol, out IntPtr displacement) { ppSymbol = null; displacement = IntPtr.Zero; return VSConstants.E_NOTIMPL; }
        public int findSymbolByVAEx(ulong va, SymTagEnum symtag, out IDiaSymbol ppSymbol, out IntPtr displacement) { ppSymbol = null; displacement = IntPtr.Zero; return VSConstants.E_NOTIMPL; }
        public int findFile(IDiaSymbol pCompiland, string name, NameSearchOptions compareFlags, out IDiaEnumSourceFiles ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findFileById(uint uniqueId, out IDiaSourceFile ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findLines(IDiaSymbol compiland, IDiaSourceFile file, out IDiaEnumLineNumbers ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findLinesByAddr(uint seg, uint offset, uint length, out IDiaEnumLineNumbers ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findLinesByLinenum(IDiaSymbol compiland, IDiaSourceFile file, uint linenum, uint column, out IDiaEnumLineNumbers ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int findInjectedSource(string srcFile, out IDiaEnumInjectedSources ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }
        public int getEnumDebugStreams(out IDiaEnumDebugStreams ppResult) { ppResult = null; return VSConstants.E_NOTIMPL; }

        public int get_addressMapEnabled(out bool pRetVal) { pRetVal = _addressMapEnabled; return VSConstants.S_OK; }
        public int put_addressMapEnabled(bool NewVal) { _addressMapEnabled = NewVal; return VSConstants.S_OK; }
        public int get_relativeVirtualAddressEnabled(out bool pRetVal) { pRetVal = _relativeVirtualAddressEnabled; return VSConstants.S_OK; }
        public int put_relativeVirtualAddressEnabled(bool NewVal) { _relativeVirtualAddressEnabled = NewVal; return VSConstants.S_OK; }
        public int get_imageAlign(out uint pRetVal) { pRetVal = _imageAlign; return VSConstants.S_OK; }
        public int put_imageAlign(uint NewVal) { _imageAlign = NewVal; return VSConstants.S_OK; }
    }

    internal class DiaStandInSymbol : IDiaSymbol
    {
        public DiaStandInSymbol(string name, SymTagEnum tag, uint rva, uint length, DiaStandInSourceFile file, uint line)
        {
            Name = name;
            Tag = tag;
            Rva = rva;
            Length = length;
            File = file;
            Line = line;
        }

        public string Name { get; private set; }
        public SymTagEnum Tag { get; private set; }
        public uint Rva { get; private set; }
        public uint Length { get; private set; }
        public DiaStandInSourceFile File { get; private set; }
        public uint Line { get; private set; }

        public int get_name(out string pRetVal) { pRetVal = Name; return VSConstants.S_OK; }
    }

    internal class DiaStandInSourceFile : IDiaSourceFile
    {
        public DiaStandInSourceFile(string fileName, uint id)
        {
            FileName = fileName;
            Id = id;
        }

        public string FileName { get; private set; }
        public uint Id { get; private set; }

        public int get_fileName(out string pRetVal) { pRetVal = FileName; return VSConstants.S_OK; }
    }

    /// <summary>
    /// The line record of one symbol: its first line, at the symbol's address. Values the list
    /// does not hold (columns, section and offset, the compiland) answer S_FALSE.
    /// </summary>
    internal class DiaStandInLineNumber : IDiaLineNumber
    {
        private readonly DiaStandInSymbol _symbol;
        private readonly ulong _loadAddress;

        public DiaStandInLineNumber(DiaStandInSymbol symbol, ulong loadAddress)
        {
            _symbol = symbol;
            _loadAddress = loadAddress;
        }

        public int get_compiland(out IDiaSymbol pRetVal) { pRetVal = null; return VSConstants.S_FALSE; }
        public int get_sourceFile(out IDiaSourceFile pRetVal) { pRetVal = _symbol.File; return VSConstants.S_OK; }
        public int get_lineNumber(out uint pRetVal) { pRetVal = _symbol.Line; return VSConstants.S_OK; }
        public int get_lineNumberEnd(out uint pRetVal) { pRetVal = _symbol.Line; return VSConstants.S_OK; }
        public int get_columnNumber(out uint pRetVal) { pRetVal = 0; return VSConstants.S_FALSE; }
        public int get_columnNumberEnd(out uint pRetVal) { pRetVal = 0; return VSConstants.S_FALSE; }
        public int get_addressSection(out uint pRetVal) { pRetVal = 0; return VSConstants.S_FALSE; }
        public int get_addressOffset(out uint pRetVal) { pRetVal = 0; return VSConstants.S_FALSE; }
        public int get_relativeVirtualAddress(out uint pRetVal) { pRetVal = _symbol.Rva; return VSConstants.S_OK; }
        public int get_virtualAddress(out ulong pRetVal) { pRetVal = _loadAddress + _symbol.Rva; return VSConstants.S_OK; }
        public int get_length(out uint pRetVal) { pRetVal = _symbol.Length; return VSConstants.S_OK; }
        public int get_sourceFileId(out uint pRetVal) { pRetVal = _symbol.File.Id; return VSConstants.S_OK; }
        /// <summary>
        /// Every record claims to be a statement in this stub, where DIA marks each record as a
        /// statement or an expression.
        /// </summary>
        public int get_statement(out bool pRetVal) { pRetVal = true; return VSConstants.S_OK; }
        public int get_compilandId(out uint pRetVal) { pRetVal = 0; return VSConstants.S_FALSE; }
    }

    /// <summary>
    /// A fixed list read by index, or in order from a cursor with Next.
    /// </summary>
    internal class DiaStandInEnum<T>
    {
        private readonly T[] _items;
        private int _next;

        public DiaStandInEnum(IEnumerable<T> items)
        {
            _items = items.ToArray();
        }

        public int get_Count(out IntPtr pRetVal)
        {
            pRetVal = new IntPtr(_items.Length);
            return VSConstants.S_OK;
        }

        public int Item(uint index, out T symbol)
        {
            symbol = index < _items.Length ? _items[index] : default(T);
            return index < _items.Length ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        public int Next(UIntPtr celt, T[] rgelt, out UIntPtr pceltFetched)
        {
            var count = (int)Math.Min((ulong)celt, (ulong)(_items.Length - _next));
            Array.Copy(_items, _next, rgelt, 0, count);
            _next += count;
            pceltFetched = (UIntPtr)(uint)count;
            return (ulong)count == (ulong)celt ? VSConstants.S_OK : VSConstants.S_FALSE;
        }
    }

    internal class DiaStandInEnumSymbols : DiaStandInEnum<IDiaSymbol>, IDiaEnumSymbols
    {
        public DiaStandInEnumSymbols(IEnumerable<IDiaSymbol> items) : base(items) { }
    }

    internal class DiaStandInEnumLineNumbers : DiaStandInEnum<IDiaLineNumber>, IDiaEnumLineNumbers
    {
        public DiaStandInEnumLineNumbers(IEnumerable<IDiaLineNumber> items) : base(items) { }
    }
}
