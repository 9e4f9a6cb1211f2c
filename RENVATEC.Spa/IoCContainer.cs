/*
 * Acts as the root Web API resolver. Each request scope wraps a child container, and disposing
 * that scope disposes only the child.
 */
using System.Web;
using System.Web.Http.Dependencies;
using Unity;

namespace RENVATEC.Spa
{
    internal class IoCContainer : ScopeContainer
    {
        public IoCContainer(IUnityContainer i_Container) : base(i_Container)
        {
        }

        public override IDependencyScope BeginScope()
        {
            return new ScopeContainer(Container.CreateChildContainer());
        }
    }
}
