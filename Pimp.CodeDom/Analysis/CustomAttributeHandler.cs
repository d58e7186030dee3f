/*
 * Two base classes for visiting a custom attribute: the generic one returns a T and the other
 * returns nothing. Both send a null attribute to an overridable HandleNullCustomAttribute, which
 * gives default(T) or does nothing, and pass any other attribute to the abstract
 * OnCustomAttribute.
 */
namespace Pimp.CodeDom.Analysis {
    public abstract class CustomAttributeHandler<T> : ICustomAttributeHandler {
        protected abstract T OnCustomAttribute(ICustomAttribute attribute);
        public T HandleCustomAttribute(ICustomAttribute attribute) {
            if (attribute == null)
                return HandleNullCustomAttribute();
            return OnCustomAttribute(attribute);
        }
        protected virtual T HandleNullCustomAttribute() {
            return default(T);
        }
        /// <summary>
        /// Lets the generic handler be used as an ICustomAttributeHandler by running the same null
        /// check and dispatch and then dropping the T result.
        /// </summary>
        void ICustomAttributeHandler.HandleCustomAttribute(ICustomAttribute attribute) => HandleCustomAttribute(attribute);
    }
    public abstract class CustomAttributeHandler : ICustomAttributeHandler {
        protected abstract void OnCustomAttribute(ICustomAttribute attribute);
        public void HandleCustomAttribute(ICustomAttribute attribute) {
            if (attribute == null)
                HandleNullCustomAttribute();
            else
                OnCustomAttribute(attribute);
        }
        protected virtual void HandleNullCustomAttribute() {
        }
    }
}
