/*
 * Wraps ISelectionContainer counting and fetching, for either all objects or only the selected
 * ones. Each getter first counts with the matching GETOBJS flag, then sizes an array to that count
 * and fetches into it. A failed count gives -1, and a failed count or fetch makes the getters
 * return null instead of throwing. SelectObjects, by contrast, throws on failure.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class ISelectionContainerExtensions {

        private const uint GetObjectsAll = (uint)Constants.GETOBJS_ALL;
        private const uint GetObjectsSelected = (uint)Constants.GETOBJS_SELECTED;

        public static int GetObjectCount(this ISelectionContainer container) {
            uint count;
            if (ErrorHandler.Succeeded(container.CountObjects(GetObjectsAll, out count))) {
                return (int)count;
            }

            // -1 marks failure, distinct from a real count of zero.
            return -1;
        }

        public static int GetSelectedObjectCount(this ISelectionContainer container) {
            uint count;
            if (ErrorHandler.Succeeded(container.CountObjects(GetObjectsSelected, out count))) {
                return (int)count;
            }

            return -1;
        }

        public static object[] GetObjects(this ISelectionContainer container) {
            int count = GetObjectCount(container);
            if (count < 0) {
                return null;
            }

            // A count of 0 gives an empty array, which is still passed to GetObjects.
            object[] objects = new object[count];
            if (ErrorHandler.Succeeded(container.GetObjects(GetObjectsAll, (uint)count, objects))) {
                return objects;
            }

            return null;
        }

        public static object[] GetSelectedObjects(this ISelectionContainer container) {
            int count = GetSelectedObjectCount(container);
            if (count < 0) {
                return null;
            }

            object[] objects = new object[count];
            if (ErrorHandler.Succeeded(container.GetObjects(GetObjectsSelected, (uint)count, objects))) {
                return objects;
            }

            return null;
        }

        public static void SelectObjects(this ISelectionContainer container, object[] objects, bool activateWindow) {
            // SELOBJS_ACTIVATE_WINDOW also asks the container to activate its window.
            uint selectionFlags = activateWindow ? (uint)Constants.SELOBJS_ACTIVATE_WINDOW : 0u;

            // The whole array length is passed as the count, so every element is offered for
            // selection.
            ErrorHandler.ThrowOnFailure(
                container.SelectObjects((uint)objects.Length, objects, selectionFlags));
        }
    }
}
