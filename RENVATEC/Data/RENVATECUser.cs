using System;
using System.Collections.Generic;
using System.Linq;

namespace RENVATEC.Data
{
    /// <summary>A user of the site, as the SPF store holds it, with what the signed-in session adds.</summary>
    public class RENVATECUser
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string SPFLoginName { get; set; }
        public string Email { get; set; }
        /// <summary>Only read when a user is saved; never answered.</summary>
        public string Password { get; set; }
        public bool IsLocked { get; set; }
        public bool IsDomainAccount { get; set; }
        public string Note { get; set; }
        public DateTime LoginTime { get; set; }
        public IList<string> Permissions { get; set; }
        public bool IsPlantView { get; private set; }
        public bool HasProductViewLicense { get; set; }
        public bool HasPulseViewLicense { get; set; }
        public int FactoryCountLic { get; set; }

        public bool CanProductView
        {
            get { return HasPermission(RENVATECPermissions.ProductView); }
        }

        public bool CanPulseView
        {
            get { return HasPermission(RENVATECPermissions.PulseView); }
        }

        public bool CanFactoryView
        {
            get { return HasPermission(RENVATECPermissions.FactoryView); }
        }

        public void SetPlantView(bool isPlantView)
        {
            IsPlantView = isPlantView;
        }

        private bool HasPermission(string permission)
        {
            return Permissions != null && Permissions.Contains(permission);
        }
    }

    /// <summary>The permissions a role grants (its IMMSRole Permissions property, separated by ';').</summary>
    public static class RENVATECPermissions
    {
        public const string ProductView = "ProductView";
        public const string PulseView = "PulseView";
        public const string FactoryView = "FactoryView";
    }

    /// <summary>What a sign-in needs: the account and the site's Web.config settings.</summary>
    public class RENVATECParameters
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerName { get; set; }
        public string SiteName { get; set; }
        public string VaultPath { get; set; }
        public string FileServerName { get; set; }
        public string FileSiteName { get; set; }
        public string DebugLevel { get; set; }
        public string DebugLogDirectory { get; set; }
        public string HostName { get; set; }
        public bool IsDomainAccount { get; set; }
        public string Culture { get; set; }
    }

    /// <summary>The two licences a user checks out at sign-in, and the factory count.</summary>
    public enum RENVATECLicType
    {
        RENVATECProductLic,
        RENVATECPulseLic,
        RENVATECFactoryLic
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source.ToList())
            {
                action(item);
            }
        }
    }
}
