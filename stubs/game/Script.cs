// Stand-in game (see Game.cs): the "script" it runs, read from the .uc files it is given. No
// compiler, no interpreter: it knows the classes, their variables, functions, locals and code
// lines, and keeps every int/float/bool/byte variable in a 4-byte slot of its memory array,
// starting from the class's defaultproperties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInGame {
    public class Variable {
        public string Name;
        public string Type;
        public int Address;
    }

    public class Function {
        public UcClass Class;
        public string Name;
        public int FirstLine;
        public int CodeAddress;
        public int CodeSize;
        public List<Variable> Locals = new List<Variable>();
        public List<int> CodeLines = new List<int>();
        // Byte offset of each line inside the function text kept at CodeAddress.
        public Dictionary<int, int> LineOffsets = new Dictionary<int, int>();
        public string FrameText(int line) {
            return string.Format("Function {0}.{1}.{2}:{3:X4}", Class.Package, Class.Name, Name, LineOffsets[line]);
        }
    }

    public class UcClass {
        public string Package;
        public string Name;
        public string BaseName;
        public int ObjectAddress;
        public List<Variable> Vars = new List<Variable>();
        public List<Function> Functions = new List<Function>();
        public string FullName { get { return Package + "." + Name; } }
    }

    public class Script {
        static readonly Regex ClassDecl = new Regex(@"^\s*class\s+(\w+)(?:\s+extends\s+(\w+))?", RegexOptions.IgnoreCase);
        static readonly Regex VarDecl = new Regex(@"^\s*(var|local)\b(?:\s*\([^)]*\))?\s+([^;{]+);", RegexOptions.IgnoreCase);
        static readonly Regex FuncDecl = new Regex(@"\b(?:function|event)\s+(?:[\w<>]+\s+)?(\w+)\s*\(", RegexOptions.IgnoreCase);

        public readonly byte[] Memory = new byte[0x10000];
        public readonly List<UcClass> Classes = new List<UcClass>();
        int _nextCode = 0x1000;
        int _nextSlot = 0x8000;

        public Script(string classesDir) {
            foreach (var file in Directory.GetFiles(classesDir, "*.uc", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                Load(file);
        }

        public UcClass Find(string name) {
            // Accepts "Class" or "Package.Class", in any case.
            return Classes.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(c.FullName, name, StringComparison.OrdinalIgnoreCase));
        }

        public Variable FindVariable(int address) {
            return Classes.SelectMany(c => c.Vars.Concat(c.Functions.SelectMany(f => f.Locals))).FirstOrDefault(v => v.Address == address);
        }

        void Load(string file) {
            // The package is the folder above Classes (<Pkg>/Classes/X.uc), else the file's folder.
            var dir = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(file)));
            var cls = new UcClass {
                Name = Path.GetFileNameWithoutExtension(file),
                Package = string.Equals(dir.Name, "Classes", StringComparison.OrdinalIgnoreCase) && dir.Parent != null ? dir.Parent.Name : dir.Name,
                ObjectAddress = _nextSlot
            };
            var lines = File.ReadAllLines(file);
            Function func = null;
            var funcText = new StringBuilder();
            int depth = 0, funcDepth = 0;
            bool inComment = false, inDefaults = false;
            for (var i = 0; i < lines.Length; i++) {
                var text = StripComments(lines[i], ref inComment).Trim();
                if (text.Length == 0) {
                    if (func != null)
                        funcText.Append(lines[i]).Append('\n');
                    continue;
                }
                var m = ClassDecl.Match(text);
                if (m.Success && depth == 0 && func == null) {
                    cls.BaseName = m.Groups[2].Success ? m.Groups[2].Value : null;
                    continue;
                }
                if (depth == 0 && text.StartsWith("defaultproperties", StringComparison.OrdinalIgnoreCase))
                    inDefaults = true;
                m = Regex.Match(text, @"^(\w+)\s*=\s*(.+)$");
                var v = m.Success && inDefaults ? cls.Vars.FirstOrDefault(x => string.Equals(x.Name, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase)) : null;
                if (v != null)
                    SetValue(v, m.Groups[2].Value.Trim());
                m = FuncDecl.Match(text);
                if (func == null && m.Success) {
                    func = new Function { Class = cls, Name = m.Groups[1].Value, FirstLine = i + 1 };
                    funcDepth = depth;
                    funcText.Clear();
                }
                if (func != null)
                    func.LineOffsets[i + 1] = Encoding.UTF8.GetByteCount(funcText.ToString());
                m = VarDecl.Match(text);
                if (m.Success) {
                    var vars = Declare(m.Groups[2].Value);
                    if (m.Groups[1].Value.ToLowerInvariant() == "local") {
                        if (func != null)
                            func.Locals.AddRange(vars);
                    }
                    else if (func == null)
                        cls.Vars.AddRange(vars);
                }
                else if (func != null && depth > funcDepth && text.Trim('{', '}', ' ', '\t').Length > 0) {
                    func.CodeLines.Add(i + 1);
                }
                if (func != null)
                    funcText.Append(lines[i]).Append('\n');
                depth += text.Count(c => c == '{') - text.Count(c => c == '}');
                inDefaults &= depth > 0 || text.StartsWith("defaultproperties", StringComparison.OrdinalIgnoreCase);
                if (func != null && depth <= funcDepth && (text.Contains("}") || text.EndsWith(";"))) {
                    // The function's text becomes its "code" in memory, read by the disassembly.
                    var code = Encoding.UTF8.GetBytes(funcText.ToString());
                    code = code.Take(Math.Min(code.Length, 0x8000 - _nextCode)).ToArray();
                    Array.Copy(code, 0, Memory, _nextCode, code.Length);
                    func.CodeAddress = _nextCode;
                    func.CodeSize = code.Length;
                    _nextCode += code.Length;
                    if (func.CodeLines.Count > 0)
                        cls.Functions.Add(func);
                    func = null;
                }
            }
            Classes.Add(cls);
        }

        List<Variable> Declare(string declaration) {
            // "int A, B[3]" or "config float C" or "array<int> D": the type is the word before the
            // first name, the names follow, separated by commas.
            var parts = declaration.Split(',');
            var first = Regex.Split(parts[0].Trim(), @"\s+");
            var type = first.Length > 1 ? first[first.Length - 2] : "int";
            var names = new[] { first[first.Length - 1] }.Concat(parts.Skip(1));
            var result = new List<Variable>();
            foreach (var name in names) {
                result.Add(new Variable { Name = Regex.Replace(name.Trim(), @"\[.*\]", ""), Type = type, Address = _nextSlot });
                _nextSlot += 4;
            }
            return result;
        }

        static string StripComments(string line, ref bool inComment) {
            var result = new StringBuilder();
            for (var i = 0; i < line.Length; i++) {
                if (inComment) {
                    if (line[i] == '*' && i + 1 < line.Length && line[i + 1] == '/') {
                        inComment = false;
                        i++;
                    }
                }
                else if (line[i] == '/' && i + 1 < line.Length && line[i + 1] == '/')
                    break;
                else if (line[i] == '/' && i + 1 < line.Length && line[i + 1] == '*') {
                    inComment = true;
                    i++;
                }
                else
                    result.Append(line[i]);
            }
            return result.ToString();
        }

        // The watch type name (as the debugger parses it) and value of a variable.
        public static string TypeName(Variable v) {
            switch (v.Type.ToLowerInvariant()) {
                case "int": return "Int";
                case "float": return "Float";
                case "bool": return "Bool";
                case "byte": return "Byte";
                case "string": return "Str";
                case "name": return "Name";
                default: return v.Type.StartsWith("array", StringComparison.OrdinalIgnoreCase) ? "Array" : "Object";
            }
        }

        public string Value(Variable v) {
            switch (TypeName(v)) {
                case "Int": return BitConverter.ToInt32(Memory, v.Address).ToString();
                case "Float": return BitConverter.ToSingle(Memory, v.Address).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                case "Bool": return BitConverter.ToInt32(Memory, v.Address) != 0 ? "True" : "False";
                case "Byte": return Memory[v.Address].ToString();
                // A string variable always reads as "" here and a name, object or array variable
                // as None, whatever value the script gives it, while the game shows the value the
                // variable actually holds.
                case "Str": return "\"\"";
                default: return "None";
            }
        }

        public bool SetValue(Variable v, string text) {
            byte[] bytes;
            int i;
            float f;
            bool b;
            switch (TypeName(v)) {
                case "Int":
                case "Byte":
                    if (!int.TryParse(text, out i)) return false;
                    bytes = BitConverter.GetBytes(i);
                    break;
                case "Float":
                    if (!float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) return false;
                    bytes = BitConverter.GetBytes(f);
                    break;
                case "Bool":
                    if (!bool.TryParse(text, out b)) return false;
                    bytes = BitConverter.GetBytes(b ? 1 : 0);
                    break;
                default:
                    return false;
            }
            Array.Copy(bytes, 0, Memory, v.Address, 4);
            return true;
        }
    }
}
