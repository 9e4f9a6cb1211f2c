using System;

namespace RENVATEC.Unity.Attributes
{
    /// <summary>How UnityFactory registers a class.</summary>
    public enum IocBehavior
    {
        /// <summary>Registered as itself and as each interface it implements outside the System namespaces.</summary>
        Enable,
        /// <summary>Registered as itself only.</summary>
        Instance
    }

    /// <summary>How long one resolved instance lives.</summary>
    public enum IocLifetime
    {
        /// <summary>A new instance on every resolve.</summary>
        Transient,
        /// <summary>One instance per request (the request's child container).</summary>
        PerRequest,
        /// <summary>One instance per ASP.NET session, kept among the session's values.</summary>
        PerSession,
        /// <summary>One instance for the application.</summary>
        PerApplication
    }

    /// <summary>Marks a class that UnityFactory registers in the container.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class IoCAttribute : Attribute
    {
        public IoCAttribute()
        {
        }

        public IoCAttribute(IocBehavior autoWire)
        {
            this.autoWire = autoWire;
        }

        public IocBehavior autoWire { get; set; }

        public IocLifetime Lifetime { get; set; }
    }
}
