/*
 * Names attach failure kinds; Success shares the value of None.
 */
namespace DebugBase {
	public enum AttachError {
		None,
		AlreadyAttached,
		SecurityViolation,
		CannotAttachToDesktop,
		Other,
		DebugConnectionEstablishmentException,
		Success = None,
	};
}
