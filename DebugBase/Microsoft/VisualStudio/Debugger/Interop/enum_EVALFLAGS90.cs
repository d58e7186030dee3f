/*
 * Evaluation options, each a separate bit that can be combined with OR; the enum lacks the Flags
 * attribute, so ToString shows a combination as a number, not names.
 */
namespace Microsoft.VisualStudio.Debugger.Interop
{
    public enum enum_EVALFLAGS90
    {
        EVAL90_RETURNVALUE = 0x00000002,
        EVAL90_NOSIDEEFFECTS = 0x00000004,
        EVAL90_ALLOWBPS = 0x00000008,
        EVAL90_ALLOWERRORREPORT = 0x00000010,
        EVAL90_FUNCTION_AS_ADDRESS = 0x00000040,
        EVAL90_NOFUNCEVAL = 0x00000080,
        EVAL90_NOEVENTS = 0x00001000,
        EVAL90_DESIGN_TIME_EXPR_EVAL = 0x00002000,
        EVAL90_ALLOW_IMPLICIT_VARS = 0x00004000,
        EVAL90_FORCE_EVALUATION_NOW = 0x00008000,
    }
}
