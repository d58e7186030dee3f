/*
 * Builds one debugger stack frame from a line of call-stack text reported by the UnrealScript
 * debugger, together with its line, position and code range. The constructor sets the frame's
 * names, language and code context. For Function or State frames it also tries to map the package
 * and class to a .uc file: first through the debugger interface's class-file table, then by a
 * conventional path under the solution folder, then by searching the solution's project items.
 * Only a file that exists, together with a positive line, gives the frame a document context and
 * debug info. EnumProperties selects this frame on the debugger interface and lists self followed
 * by the sorted locals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DebugBase;
using DebugBase.Extensions;

using Microsoft.VisualStudio;

using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;

using Public = Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
  public class UcStackFrame : DebugStackFrame
  {
    private int _frameNumber;
    private string _text;
    private int _line;
    private int _position;

    public UcStackFrame(UcDebugThread thread, int frameNumber, string text, int line, int position, int codeSize, long codeAddress)
    {
      _frameNumber = frameNumber;
      _text = text;
      _line = line;
      _position = position;

      Thread = thread;

      // Without both a code size and an address the frame has no code context, and so cannot be
      // disassembled.
      if (codeSize != 0 && codeAddress != 0)
      {
        CodeContext = new UcDebugStackFrameContext(codeSize, codeAddress, position, text);
      }

      // The code size chooses the label: a size of 2 or less gives "C++", while a size of 3 gives
      // "UnrealScript".
      Language = codeSize > 2 ? "UnrealScript" : "C++";
      LanguageGuid = typeof(UcLanguageService).GUID;
      Name = text;
      FunctionName = text;
      if (_line > 0)
      {
        FunctionName += string.Format(" Line {0}", line);
      }
      ExpressionContext = new UcDebugExpressionContext(this);

      // For example, "Function Pkg.Cls:Func" splits into Function, Pkg, Cls and Func, four parts,
      // so the type is Function, the package is Pkg and the class is Cls.
      var parts = text.Split(' ', '.', ':');
      if (parts.Length == 4 || parts.Length == 5)
      {
        var type = parts[0];
        var packageName = parts[1];
        var className = parts[2];

        // Frames of any other type get no source lookup and therefore no document context.
        if (type == "Function" || type == "State")
        {
          string fileName = null;
          // A null thread, program or process, or a missing class-file table, leaves fileName null
          // and falls through to the solution search.
          if (thread != null)
          {
            var program = thread.Program;
            if (program != null)
            {
              var process = program.Process;
              if (process != null)
              {
                var di = process.DebuggerInterface;
                if (di.ClassFiles != null)
                {
                  // The key is upper-cased, so Pkg.Cls is looked up as PKG.CLS; a miss leaves
                  // fileName null.
                  di.ClassFiles.TryGetValue((packageName + '.' + className).ToUpperInvariant(), out fileName);
                }
              }
            }
          }

          if (fileName == null)
          {
            var sol = VSServices.Solution;
            if (sol != null)
            {
              string path, sln, opts;
              if (Microsoft.VisualStudio.ErrorHandler.Succeeded(sol.GetSolutionInfo(out path, out sln, out opts)))
              {
                // Tries the solution directory joined with Pkg\Classes\Cls.uc.
                var testPath = Path.Combine(path, string.Format("{0}\\Classes\\{1}.uc", packageName, className));
                if (File.Exists(testPath))
                {
                  fileName = testPath;
                }
              }

              if (fileName == null)
              {
                var searchTarget = className + ".uc";
                // Matches only the file name, ignoring case and folder, so when several projects
                // hold Cls.uc the first one in hierarchy order wins.
                foreach (var item in sol.GetProjectHierarchies().SelectMany(h => h.GetHierarchyItems()))
                {
                  if (fileName == null)
                  {
                    var canonicalName = item.GetCanonicalName();
                    if (!string.IsNullOrEmpty(canonicalName) && Path.GetFileName(canonicalName).Equals(searchTarget, StringComparison.OrdinalIgnoreCase))
                    {
                      fileName = Path.GetFullPath(canonicalName);
                    }
                  }

                  if (fileName != null)
                  {
                    break;
                  }
                }
              }
            }
          }

          // File.Exists returns false for null, so an unresolved name simply leaves the frame
          // without source; this also checks paths taken from the class-file table.
          if (File.Exists(fileName) && _line > 0)
          {
            DocumentContext = new UcDebugDocumentContext(fileName, _line);
            HasDebugInfo = true;
          }
        }
      }
    }

    #region Properties
    public new UcDebugThread Thread { get { return (UcDebugThread)base.Thread; } set { base.Thread = value; } }
    public int FrameNumber { get { return _frameNumber; } }
    public string Text { get { return _text; } }
    public int Line { get { return _line; } }

    #endregion

    protected override IEnumerable<Public.DEBUG_PROPERTY_INFO> EnumProperties(Public.enum_DEBUGPROP_INFO_FLAGS requestedFields, int radix, Guid filter, int timeout)
    {
      // Returns null rather than an empty list when the process is not a UcDebugProcess.
      var process = Thread.GetProgram().GetProcess() as UcDebugProcess;
      if (process == null)
        return null;

      var wti = process.DebuggerInterface;
      // The frame selection lives on the shared debugger interface and has to come before Locals,
      // SelfId, SelfName and SelfType are read below.
      wti.ChangeStack(_frameNumber);

      // The query is lazy, so names, values and types are read from the interface only when the
      // caller enumerates the result.
      var rslt =
        from local in wti.Locals
        select new { local, prop = new UcDebugProperty(wti, local.Id) }
        into o
        orderby o.local.ObjectNameWithoutIndex, o.local.ObjectIndex ascending
        select new Public.DEBUG_PROPERTY_INFO
        {
          bstrName = o.local.Name,
          bstrFullName = o.local.GetFullName(process.DebuggerInterface),
          bstrValue = o.local.GetValue(radix),
          bstrType = o.local.GetDataType(process.DebuggerInterface),
          pProperty = o.prop,
          dwAttrib = o.prop.Attributes,
          dwFields = (Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_FULLNAME |
                            Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB |
                            Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_TYPE | Public.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
        };

      // The self entry sets no full-name flag, because it has no full name to give.
      var self = new UcDebugProperty(wti, wti.SelfId);
      var raw = new[]
                {
                    new Public.DEBUG_PROPERTY_INFO
                    {
                        bstrName = "self",
                        bstrValue = process.DebuggerInterface.SelfName,
                        bstrType = process.DebuggerInterface.SelfType,
                        pProperty = self,
                        dwAttrib = self.Attributes,
                        dwFields = (Microsoft.VisualStudio.Debugger.Interop.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME |
                            Microsoft.VisualStudio.Debugger.Interop.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | Microsoft.VisualStudio.Debugger.Interop.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB |
                            Microsoft.VisualStudio.Debugger.Interop.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_TYPE | Microsoft.VisualStudio.Debugger.Interop.enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
                    }
                };

      // Self always comes first, followed by the locals ordered by name without index and then by
      // index, so the elements of one indexed variable stay together.
      return raw.Concat(rslt);
    }
  }
}
