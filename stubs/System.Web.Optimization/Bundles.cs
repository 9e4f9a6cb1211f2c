// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization is not served here):
// the bundle types BundleConfig uses, and BundleModule, which answers a bundle's URL with its
// included files that exist, less the ignored patterns, in the order its Orderer gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public interface IBundleOrderer
    {
        IEnumerable<FileInfo> OrderFiles(BundleContext context, IEnumerable<FileInfo> files);
    }

    public class BundleContext
    {
        public BundleContext(HttpContextBase httpContext, BundleCollection bundles)
        {
            HttpContext = httpContext;
            BundleCollection = bundles;
        }

        public HttpContextBase HttpContext { get; private set; }
        public BundleCollection BundleCollection { get; private set; }
    }

    public class IgnoreList
    {
        private readonly List<Regex> patterns = new List<Regex>();

        public void Clear()
        {
            patterns.Clear();
        }

        public void Ignore(string pattern)
        {
            patterns.Add(Wildcard(pattern, "*", ".*"));
        }

        public bool IsIgnored(FileInfo file)
        {
            return patterns.Any(p => p.IsMatch(file.Name));
        }

        internal static Regex Wildcard(string pattern, string wildcard, string replacement)
        {
            return new Regex("^" + Regex.Escape(pattern).Replace(Regex.Escape(wildcard), replacement) + "$", RegexOptions.IgnoreCase);
        }
    }

    public class Bundle
    {
        private readonly List<string> includes = new List<string>();

        public Bundle(string virtualPath, string contentType)
        {
            Path = virtualPath;
            ContentType = contentType;
        }

        public string Path { get; private set; }
        public string ContentType { get; private set; }
        public IBundleOrderer Orderer { get; set; }

        public Bundle Include(params string[] virtualPaths)
        {
            includes.AddRange(virtualPaths);
            return this;
        }

        /// <summary>The included files that exist ({version} standing for a version number), not ignored, ordered.</summary>
        public IEnumerable<FileInfo> EnumerateFiles(BundleContext context)
        {
            var files = new List<FileInfo>();
            foreach (string include in includes)
            {
                var directory = new DirectoryInfo(HostingEnvironment.MapPath(VirtualPathUtility.GetDirectory(include)));
                if (!directory.Exists)
                {
                    continue;
                }
                Regex name = IgnoreList.Wildcard(VirtualPathUtility.GetFileName(include), "{version}", @"\d+(\.\d+)*");
                files.AddRange(directory.GetFiles().Where(f => name.IsMatch(f.Name) && !context.BundleCollection.IgnoreList.IsIgnored(f)));
            }
            return Orderer == null ? files : Orderer.OrderFiles(context, files);
        }
    }

    public class ScriptBundle : Bundle
    {
        /// <summary>
        /// The library's ScriptBundle minifies its output with a JavaScript transform; this stub
        /// sets no transform, so BundleModule writes each script exactly as it is on disk.
        /// </summary>
        public ScriptBundle(string virtualPath) : base(virtualPath, "text/javascript") { }
    }

    public class StyleBundle : Bundle
    {
        /// <summary>
        /// Likewise the library's StyleBundle minifies CSS, while this stub passes each stylesheet
        /// through unchanged.
        /// </summary>
        public StyleBundle(string virtualPath) : base(virtualPath, "text/css") { }
    }

    public class BundleCollection : List<Bundle>
    {
        private readonly IgnoreList ignoreList = new IgnoreList();

        public IgnoreList IgnoreList
        {
            get { return ignoreList; }
        }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }

    /// <summary>Answers a request for a bundle's URL with its files, one after another.</summary>
    public class BundleModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) =>
            {
                HttpContext context = application.Context;
                string path = context.Request.AppRelativeCurrentExecutionFilePath;
                Bundle bundle = BundleTable.Bundles.FirstOrDefault(b => string.Equals(b.Path, path, StringComparison.OrdinalIgnoreCase));
                if (bundle == null)
                {
                    return;
                }
                context.Response.ContentType = bundle.ContentType;
                foreach (FileInfo file in bundle.EnumerateFiles(new BundleContext(new HttpContextWrapper(context), BundleTable.Bundles)))
                {
                    context.Response.Write(File.ReadAllText(file.FullName));
                    context.Response.Write("\n");
                }
                application.CompleteRequest();
            };
        }

        public void Dispose()
        {
        }
    }
}
