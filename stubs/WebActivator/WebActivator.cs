// Stand-in for the WebActivator package (not served by any registry here): runs, before the
// application starts, every method that an assembly of the site names with its attribute.
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;

[assembly: PreApplicationStartMethod(typeof(WebActivator.ActivationManager), "Run")]

namespace WebActivator
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }

        public void InvokeMethod()
        {
            Type.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            foreach (Assembly assembly in BuildManager.GetReferencedAssemblies().Cast<Assembly>())
            {
                foreach (PreApplicationStartMethodAttribute attribute in assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
                {
                    attribute.InvokeMethod();
                }
            }
        }
    }
}
