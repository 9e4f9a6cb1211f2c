/*
 * Adapts a Unity container to Web API's IDependencyResolver. It resolves only registered types and
 * otherwise returns null or an empty list, so Web API falls back to its own defaults. Dispose
 * disposes the wrapped container. IoCContainer supplies BeginScope for the root resolver.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http.Dependencies;
using Unity;

namespace RENVATEC.Spa
{
    internal class ScopeContainer : IDependencyResolver
    {
        protected readonly IUnityContainer Container;

        public ScopeContainer(IUnityContainer i_Container)
        {
            if (i_Container == null)
            {
                throw new ArgumentNullException("i_Container");
            }
            this.Container = i_Container;
        }

        public object GetService(Type i_ServiceType)
        {
            if (Container.IsRegistered(i_ServiceType))
            {
                return Container.Resolve(i_ServiceType);
            }

            return null;
        }

        public IEnumerable<object> GetServices(Type i_ServiceType)
        {
            if (Container.IsRegistered(i_ServiceType))
            {
                return Container.ResolveAll(i_ServiceType);
            }
            return new List<object>();
        }

        public virtual IDependencyScope BeginScope()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For a request scope this disposes the child container. For the root IoCContainer it
        /// disposes the application container itself.
        /// </summary>
        public void Dispose()
        {
            Container.Dispose();
        }
    }
}
