/*
 * Picks the kind of each brace block from the text of the statement before it, for outlining of
 * UnrealScript code. Words are matched without regard to case. The checks run in a fixed order and
 * the first group that matches decides. If nothing matches, the block's kind is Unknown.
 */
#region --- Using Directives ---

using System;

using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

using Microsoft.VisualStudio.Extensions.BlockTagger;

#endregion

namespace Pimp.UnrealScript.BlockTagger {

    /// <summary>
    /// Only the block kind is chosen here. Finding the braces and passing each statement in comes
    /// from BraceParser.
    /// </summary>
    public class UnrealScriptParser : BraceParser {
        /// <summary>
        /// The order of the groups settles statements that hold words from more than one group. For
        /// example, "function bool IfValid()" contains "function", so it returns FunctionBlock
        /// before the "if" check is reached. "simulated state Firing" has no function keyword, so
        /// it returns ClassBlock. The parent block is not used in the choice.
        /// </summary>
        protected override BlockType FindType(CodeBlock parent, string statement) {
            // definitely contains a function?
            if (ContainsWord(statement, "function", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "event", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "operator", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "preoperator", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "postoperator", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "replication", StringComparison.OrdinalIgnoreCase))
                return BlockType.FunctionBlock;

            // contains a definition?
            if (ContainsWord(statement, "class", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "struct", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "interface", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "state", StringComparison.OrdinalIgnoreCase))
                return BlockType.ClassBlock;

            // does it have a loop?
            if (ContainsWord(statement, "foreach", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "for", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "while", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "do", StringComparison.OrdinalIgnoreCase))
                return BlockType.Loop;

            // does it have a condition/switch?
            if (ContainsWord(statement, "if", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "else", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "switch", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "filtereditoronly", StringComparison.OrdinalIgnoreCase))
                return BlockType.Condition;

            // global specials
            if (ContainsWord(statement, "cpptext", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "structcpptext", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "defaultproperties", StringComparison.OrdinalIgnoreCase)
                || ContainsWord(statement, "structdefaultproperties", StringComparison.OrdinalIgnoreCase))
                return BlockType.Special;

            // Unknown
            return BlockType.Unknown;
        }
    }

}
