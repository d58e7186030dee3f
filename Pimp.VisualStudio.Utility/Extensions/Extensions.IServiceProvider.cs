using System;

namespace Pimp.VisualStudio.Utility.Extensions {
    
    public static class IServiceProviderExtensions {

        /// <summary>
        /// Retrieves a service by type from the service provider.
        /// </summary>
        public static TService GetService<TService>(this IServiceProvider serviceProvider) where TService : class {
            // Returns null both when the service is absent and when it is not of type TService.
            return serviceProvider.GetService(typeof(TService)) as TService;
        }

        /// <summary>
        /// Retrieves a service by its type, cast to its interface type.
        /// </summary>
        public static TServiceInterface GetService<TServiceClass, TServiceInterface>(this IServiceProvider serviceProvider) where TServiceInterface : class {
            // For services registered under a class type but used through an interface; null if
            // the cast fails.
            return serviceProvider.GetService(typeof(TServiceClass)) as TServiceInterface;
        }
    }
}
