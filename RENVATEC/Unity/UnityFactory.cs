/*
 * Scans the DLLs in a folder and registers each non-abstract class marked with IoCAttribute in a
 * Unity container under its own type, with a lifetime manager chosen from the attribute. When
 * autoWire is Enable, each of the class's non-System interfaces resolves to that class's
 * registration. SessionLifetimeManager keeps PerSession instances in the ASP.NET session, and
 * RENVATECControllerFactory lets MVC take registered controllers from the container.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using global::Unity;
using global::Unity.Lifetime;
using RENVATEC.Unity.Attributes;

namespace RENVATEC.Unity
{
    /// <summary>
    /// Registers in the container every class of the bin folder's assemblies that carries IoCAttribute.
    /// </summary>
    public static class UnityFactory
    {
        public static void Initialize(IUnityContainer container, string binPath)
        {
            foreach (string file in Directory.GetFiles(binPath, "*.dll"))
            {
                Type[] types;
                // Other load errors, such as a FileLoadException, are not caught and end the whole
                // scan.
                try
                {
                    // Loading by name reuses the assembly the site already loaded.
                    types = Assembly.Load(AssemblyName.GetAssemblyName(file)).GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    // Types that failed to load are null here; the ones that loaded are still
                    // registered.
                    types = exception.Types.Where(t => t != null).ToArray();
                }
                catch (BadImageFormatException)
                {
                    // A file that is not a .NET assembly, such as a native DLL, is skipped.
                    continue;
                }

                foreach (Type type in types)
                {
                    // IoCAttribute is not inherited, so a subclass of a marked class is registered
                    // only if it carries the attribute itself.
                    var attribute = (IoCAttribute)Attribute.GetCustomAttribute(type, typeof(IoCAttribute));
                    if (attribute == null || type.IsAbstract)
                    {
                        continue;
                    }
                    // A bare [IoC] leaves both properties at their first members, autoWire Enable
                    // and Lifetime Transient.
                    LifetimeManager lifetime = CreateLifetimeManager(attribute.Lifetime, type);
                    container.RegisterType(type, type, null, (ITypeLifetimeManager)lifetime);
                    if (attribute.autoWire != IocBehavior.Enable)
                    {
                        continue;
                    }
                    // The match is on the prefix, so System.IDisposable and a namespace named
                    // SystemX are both skipped, while an interface with no namespace is kept. If
                    // two classes share an interface, the later registration replaces the earlier
                    // one.
                    foreach (Type contract in type.GetInterfaces().Where(i => i.Namespace == null || !i.Namespace.StartsWith("System")))
                    {
                        // The interface resolves to the class's own registration, so both share one lifetime.
                        container.RegisterFactory(contract, c => c.Resolve(type));
                    }
                }
            }
        }

        private static LifetimeManager CreateLifetimeManager(IocLifetime lifetime, Type type)
        {
            switch (lifetime)
            {
                case IocLifetime.PerRequest:
                    return new HierarchicalLifetimeManager();
                case IocLifetime.PerSession:
                    return new SessionLifetimeManager(type.FullName);
                case IocLifetime.PerApplication:
                    return new ContainerControlledLifetimeManager();
                // Transient, and any value outside the enum such as (IocLifetime)7, gives a new
                // instance on every resolve.
                default:
                    return new TransientLifetimeManager();
            }
        }
    }

    /// <summary>Keeps one instance in the current ASP.NET session, under the class's full name.</summary>
    public class SessionLifetimeManager : LifetimeManager, ITypeLifetimeManager
    {
        private readonly string key;

        public SessionLifetimeManager(string key)
        {
            this.key = key;
        }

        public override object GetValue(ILifetimeContainer container = null)
        {
            // Needs a request thread with session state; otherwise HttpContext.Current or Session
            // is null and this throws. A missing key reads as null, which becomes NoValue, so
            // Unity builds a new instance and stores it.
            return HttpContext.Current.Session[key] ?? NoValue;
        }

        public override void SetValue(object newValue, ILifetimeContainer container = null)
        {
            HttpContext.Current.Session[key] = newValue;
        }

        public override void RemoveValue(ILifetimeContainer container = null)
        {
            HttpContext.Current.Session.Remove(key);
        }

        protected override LifetimeManager OnCreateLifetimeManager()
        {
            // The copy keeps the same key, so every manager Unity derives from this one uses the
            // same session slot.
            return new SessionLifetimeManager(key);
        }
    }

    /// <summary>Builds MVC controllers from the container when it has them registered.</summary>
    public class RENVATECControllerFactory : DefaultControllerFactory
    {
        private readonly IUnityContainer container;

        public RENVATECControllerFactory(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// A null controllerType, meaning no controller matched the route, goes to the base, which
        /// answers with a 404 HttpException.
        /// </summary>
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            if (controllerType != null && container.IsRegistered(controllerType))
            {
                return (IController)container.Resolve(controllerType);
            }
            return base.GetControllerInstance(requestContext, controllerType);
        }
    }
}
