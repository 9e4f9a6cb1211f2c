/*
 * Serves one signed-in user's view of the SPF store for as long as their web session lasts. Login
 * opens the SPF session and sets currentUser, and almost every other method needs both. Reads turn
 * store objects into model classes through the To… helpers, which follow relationships from end 1
 * to end 2 with Related. Writes go through Save, which refuses duplicate names, commits, and then
 * links relationships. SetRelated and SetRelatedFrom replace whole sets of relationships. Each
 * change is also written as an activity object by Record, which uses the signed-in session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENVATEC.Data;
using RENVATEC.Data.Interfaces;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATECStrings.Properties;
using SPF.Client.Administration;
using SPF.Client.Schema.Collection;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Service
{
    /// <summary>
    /// The site's data over the signed-in SPF session, one per ASP.NET session. The store holds
    /// factories, sub-factories, machines, programs, roles and activities as objects of the class
    /// of the same name, users as SPFUser objects, and links them by relationships.
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public partial class RENVATECDataService : IMMSDataService, IDisposable
    {
        /// <summary>
        /// Class and relationship definition names under which objects are queried and linked.
        /// Related and the set helpers look relationships up by these definitions.
        /// </summary>
        private const string FactoryClass = "RENVATECFactory";
        private const string SubFactoryClass = "RENVATECSubFactory";
        private const string MachineClass = "RENVATECMachine";
        private const string ProgramClass = "RENVATECProgram";
        private const string UserClass = "SPFUser";
        private const string RoleClass = "RENVATECRole";
        private const string ActivityClass = "RENVATECActivity";
        private const string OptionsClass = "RENVATECOptions";
        private const string FactorySubFactoryRel = "RENVATECFactorySubFactory";
        private const string FactoryMachineRel = "RENVATECFactoryMachine";
        private const string SubFactoryMachineRel = "RENVATECSubFactoryMachine";
        private const string MachineProgramRel = "RENVATECMachineProgram";
        private const string UserRoleRel = "RENVATECUserRole";
        private const string UserFactoryRel = "RENVATECUserFactory";
        private const string FactoryProgramRel = "RENVATECFactoryProgram";
        private const string ProgramFileRel = "RENVATECProgramFile";

        private readonly RENVATECLogger logger = new RENVATECLogger();
        /// <summary>
        /// Null until Login succeeds, and again after LogOut. Most methods dereference it without a
        /// check.
        /// </summary>
        private SPFSession session;
        private RENVATECParameters parameters;
        /// <summary>
        /// Set by Login. MayAct and GetLoginUserPermissions read its UID, so they need a signed-in
        /// user.
        /// </summary>
        private RENVATECUser currentUser;
        /// <summary>
        /// Set by SetCurrentFactory, and null when no factory has that name.
        /// </summary>
        private RENVATECFactory currentFactory;

        #region Sign-in

        /// <summary>The store's user, or null when SPF refuses the sign-in.</summary>
        public RENVATECUser Login(RENVATECParameters parameters)
        {
            // A failed sign-in returns before any field changes, so an earlier sign-in in this
            // service stays in place.
            var spfSession = new SPFSession(parameters.ServerName, parameters.SiteName);
            if (!spfSession.Login(parameters.UserName, parameters.Password, parameters.IsDomainAccount))
            {
                return null;
            }
            // The session and parameters are stored first, because ToUser, GetLoginUserPermissions
            // and Record all read from them.
            session = spfSession;
            this.parameters = parameters;
            currentUser = ToUser(session.LoginUser);
            currentUser.Permissions = GetLoginUserPermissions();
            Record("Signed in");
            return currentUser;
        }

        public void LogOut()
        {
            // A second LogOut, or a Dispose after LogOut, does nothing.
            if (session == null)
            {
                return;
            }
            // The sign-out is recorded before Logout, because Record needs session.LoginUser and
            // commits through the session.
            Record("Signed out");
            session.Logout();
            session = null;
            currentUser = null;
        }

        public RENVATECUser GetCurrentUser()
        {
            return currentUser;
        }

        /// <summary>The permissions of all the signed-in user's roles.</summary>
        public IList<string> GetLoginUserPermissions()
        {
            // Permissions are merged across roles. For example, "A;B" and "B;;C" give A, B and C,
            // and a null Permissions counts as none.
            return GetUserRENVATECRoles(currentUser.UID).SelectMany(r => (r.Permissions ?? string.Empty).Split(';'))
                .Where(p => p.Length > 0).Distinct().ToList();
        }

        public SPFSession GetSPFSession()
        {
            return session;
        }

        public void Dispose()
        {
            // Disposing the per-session service signs its user out.
            LogOut();
        }

        #endregion

        #region Factories and machines

        /// <summary>The factories with their machines; only those of the user's factory restriction when there is one.</summary>
        public IList<RENVATECFactory> GetFactories()
        {
            // The signed-in user is end 1 of the user-factory relationship. With no such
            // relationships, every factory is listed.
            var allowed = Related(session.LoginUser, UserFactoryRel).Select(f => f.UID).ToList();
            return session.QueryObjects(FactoryClass).Where(f => allowed.Count == 0 || allowed.Contains(f.UID))
                .Select(f => ToFactory(f, false)).OrderBy(f => f.Name).ToList();
        }

        public void SetCurrentFactory(string factoryName)
        {
            // The name must match exactly, including case. Machines are built without their
            // programs.
            IObject factory = session.QueryObjects(FactoryClass).FirstOrDefault(f => f.Name == factoryName);
            currentFactory = factory == null ? null : ToFactory(factory, false);
        }

        public IList<RENVATECSubFactory> GetSubFactories(string factoryUid)
        {
            IObject factory = session.GetObjectByUID(factoryUid);
            // An unknown UID gives null rather than an empty list.
            return factory == null ? null : Related(factory, FactorySubFactoryRel).Select(s => ToSubFactory(s, factoryUid)).OrderBy(s => s.Name).ToList();
        }

        /// <summary>The factory with its machines and each machine's programs.</summary>
        public RENVATECFactory RefreshFactoryData(string factoryUID, bool isRefreshStatus)
        {
            IObject factory = session.GetObjectByUID(factoryUID);
            // The factory's machines are built with their programs here, unlike GetFactories.
            return factory == null ? null : ToFactory(factory, true);
        }

        /// <summary>The user may see only these factories from now on; none lifts the restriction.</summary>
        public void SetUserFactoryRestrict(string userUID, List<RENVATECFactory> factories)
        {
            IObject user = session.GetObjectByUID(userUID);
            // An empty list removes every restriction relationship, which lifts the restriction.
            // An unknown UID throws before any relationship is removed.
            SetRelated(user, UserFactoryRel, factories.Select(f => f.UID));
            Record("Set the factory restriction of " + user.Name);
        }

        /// <summary>The ISO codes of the currencies of .NET's regions.</summary>
        public IList<string> GetFactoryProductionCurrencyList()
        {
            // Each distinct ISO code appears once, even when many regions share it.
            return Regions().Select(r => r.ISOCurrencySymbol).Distinct().OrderBy(c => c).ToList();
        }

        /// <summary>The symbol most regions of that currency write, or null for an unknown code.</summary>
        public string CurrencyCodeMapper(string currencyCode)
        {
            // Among the regions using that ISO code, the currency symbol written by the most
            // regions wins. Ties keep the first group found. No matching region gives null.
            return Regions().Where(r => string.Equals(r.ISOCurrencySymbol, currencyCode, StringComparison.OrdinalIgnoreCase))
                .GroupBy(r => r.CurrencySymbol).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
        }

        public RENVATECMachine GetMachineData(string factoryUID, string machineUID)
        {
            IObject machine = session.GetObjectByUID(machineUID);
            // The machine carries the given factory UID and its programs.
            return machine == null ? null : ToMachine(machine, factoryUID, true);
        }

        public IList<string> GetMachineCategories()
        {
            // Every machine in the store is read, without programs, and empty categories are
            // dropped.
            return Machines().Select(m => m.RENVATECMachineCategory).Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(c => c).ToList();
        }

        public IList<string> GetMachineCategoryTypes(string categoryName)
        {
            return Machines().Where(m => m.RENVATECMachineCategory == categoryName).Select(m => m.RENVATECMachineType)
                .Where(t => !string.IsNullOrEmpty(t)).Distinct().OrderBy(t => t).ToList();
        }

        #endregion

        #region Users and roles

        public IList<RENVATECUser> GetUsers()
        {
            return session.QueryObjects(UserClass).Select(ToUser).OrderBy(u => u.SPFLoginName).ToList();
        }

        public RENVATECUser GetUserData(string userUidOrName)
        {
            // The first user whose UID matches exactly or whose name matches in any case is
            // returned, so one argument serves as either.
            IObject user = session.QueryObjects(UserClass).FirstOrDefault(u => u.UID == userUidOrName
                || string.Equals(u.Name, userUidOrName, StringComparison.OrdinalIgnoreCase));
            return user == null ? null : ToUser(user);
        }

        public IList<RENVATECRole> GetRENVATECRoles()
        {
            return session.QueryObjects(RoleClass).Select(ToRole).OrderBy(r => r.Name).ToList();
        }

        public IList<RENVATECRole> GetUserRENVATECRoles(string userUid)
        {
            // The user is end 1 of the user-role relationship, and roles come back sorted by name.
            return Related(session.GetObjectByUID(userUid), UserRoleRel).Select(ToRole).OrderBy(r => r.Name).ToList();
        }

        public void SetUserRoles(string userUid, List<RENVATECRole> roles)
        {
            IObject user = session.GetObjectByUID(userUid);
            // The given roles replace every earlier role of the user.
            SetRelated(user, UserRoleRel, roles.Select(r => r.UID));
            Record("Set the roles of " + user.Name);
        }

        /// <summary>The account can't sign in afterwards; recorded when someone is signed in.</summary>
        public void LockUser(string userName, string serverName, string siteName)
        {
            // The lock goes through a separate session for the given server and site, so it works
            // before anyone signs in. Record needs the signed-in session, so the lock is recorded
            // only when there is one.
            new SPFSession(serverName, siteName).LockUser(userName);
            if (session != null)
            {
                Record("Locked user " + userName);
            }
        }

        /// <summary>The properties of the store's options object by name; none before sign-in.</summary>
        public object GetRENVATECOptions()
        {
            var options = new Dictionary<string, string>();
            // Only the first options object found is read. A property name appearing on more than
            // one interface keeps the last value seen.
            IObject optionsObject = session == null ? null : session.QueryObjects(OptionsClass).FirstOrDefault();
            if (optionsObject != null)
            {
                foreach (IProperty property in optionsObject.Interfaces.SelectMany(i => i.Properties))
                {
                    options[property.Name] = property.Value;
                }
            }
            return options;
        }

        #endregion

        #region Saving entities

        /// <summary>
        /// Saves one entity of a save bundle (entityState Added, Modified or Deleted) and answers its UID;
        /// with checkOnly it refuses the entity as a save would, writing nothing.
        /// </summary>
        public string SaveEntity(object entity, string entityState, bool checkOnly = false)
        {
            // The type tests run in order. Anything that is not a factory, sub-factory, machine or
            // user is cast to a program, and any other type fails that cast.
            var factory = entity as RENVATECFactory;
            var subFactory = entity as RENVATECSubFactory;
            var machine = entity as RENVATECMachine;
            var user = entity as RENVATECUser;
            if (factory != null)
            {
                return Save(FactoryClass, factory.UID, factory.Name, entityState, checkOnly, Resources.Dao_FactoryNameExist, o =>
                {
                    o.SetPropertyValue("IMMSFactory", "Note", factory.Note);
                    o.SetPropertyValue("IMMSFactory", "ProductionCurrency", factory.RENVATECFactoryProductionCurrency);
                }, null, o =>
                {
                    // A factory's sub-factories and machines go with it.
                    foreach (IObject part in Related(o, FactorySubFactoryRel).Concat(Related(o, FactoryMachineRel)).ToList())
                    {
                        session.DeleteObject(part);
                    }
                });
            }
            if (subFactory != null)
            {
                return Save(SubFactoryClass, subFactory.UID, subFactory.Name, entityState, checkOnly, Resources.Dao_NameExist,
                    o => o.SetPropertyValue("IMMSSubFactory", "Note", subFactory.Note),
                    o => SetRelatedFrom(o, FactorySubFactoryRel, subFactory.RENVATECFactoryUID), null);
            }
            if (machine != null)
            {
                return Save(MachineClass, machine.UID, machine.Name, entityState, checkOnly, Resources.Dao_MachineNameExist, o =>
                {
                    o.SetPropertyValue("IMMSMachine", "Note", machine.Note);
                    o.SetPropertyValue("IMMSMachine", "Category", machine.RENVATECMachineCategory);
                    o.SetPropertyValue("IMMSMachine", "Type", machine.RENVATECMachineType);
                    // Written in invariant culture so ToMachine's invariant-culture double.Parse
                    // reads it back, for example 1.5 as "1.5" on every server.
                    o.SetPropertyValue("IMMSMachine", "StandardTime", machine.RENVATECMachineStandardTime.ToString(CultureInfo.InvariantCulture));
                    o.SetPropertyValue("IMMSMachine", "PictureFile", machine.RENVATECMachinePictureFile);
                    o.SetPropertyValue("IMMSMachine", "DownloadPath", machine.RENVATECMachineDownloadPath);
                }, o =>
                {
                    SetRelatedFrom(o, FactoryMachineRel, machine.RENVATECFactoryUID);
                    // A null or empty sub-factory UID removes any sub-factory link without making
                    // a new one.
                    SetRelatedFrom(o, SubFactoryMachineRel, machine.RENVATECSubFactoryUID);
                }, null);
            }
            if (user != null)
            {
                return Save(UserClass, user.UID, user.SPFLoginName, entityState, checkOnly, Resources.Dao_UserNameExist, o =>
                {
                    o.SetPropertyValue("IMMSUser", "Email", user.Email);
                    // bool.ToString gives "True" or "False", which IsTrue reads without regard to
                    // case.
                    o.SetPropertyValue("ISPFUser", "Locked", user.IsLocked.ToString());
                    o.SetPropertyValue("ISPFUser", "DomainAccount", user.IsDomainAccount.ToString());
                    // A null password leaves the stored one as it is.
                    if (user.Password != null)
                    {
                        o.SetPropertyValue("ISPFUser", "Password", user.Password);
                    }
                }, null, null);
            }
            return SaveProgram((RENVATECProgram)entity, entityState, checkOnly);
        }

        /// <summary>
        /// Adds, modifies or deletes an object of the class; a name that another object of the class
        /// has (with the same sameKey, when given) is refused with nameExists. setProperties and
        /// relate run before and after the commit; checkOnly stops before the first write.
        /// </summary>
        private string Save(string classDef, string uid, string name, string entityState, bool checkOnly, string nameExists,
            Action<IObject> setProperties, Action<IObject> relate, Action<IObject> deleteParts, Func<IObject, bool> sameKey = null)
        {
            // Added creates an object; any other state looks one up by UID and throws when none
            // exists.
            IObject obj = entityState == "Added" ? session.CreateObject(classDef, name) : session.GetObjectByUID(uid);
            if (obj == null)
            {
                throw new InvalidOperationException("No " + classDef + " " + uid);
            }
            // Names are compared without regard to case against every other object of the class,
            // so "Press" is refused when "PRESS" exists. A deletion skips this check.
            if (entityState != "Deleted" && session.QueryObjects(classDef).Any(o => o.UID != obj.UID && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)
                && (sameKey == null || sameKey(o))))
            {
                throw new InvalidOperationException(nameExists);
            }
            // A check-only call returns here, after the lookup and the name check.
            if (checkOnly)
            {
                return obj.UID;
            }
            if (entityState == "Deleted")
            {
                // Parts are removed before the object they hang on.
                if (deleteParts != null)
                {
                    deleteParts(obj);
                }
                session.DeleteObject(obj);
                Record("Deleted " + classDef + " " + obj.Name);
                return obj.UID;
            }
            // The name is set for Modified as well, so a save can rename an object after the
            // duplicate check above.
            obj.Name = name;
            setProperties(obj);
            session.Commit(obj);
            // relate runs only after Commit, so its relationships are made on the committed
            // object.
            if (relate != null)
            {
                relate(obj);
            }
            Record((entityState == "Added" ? "Added " : "Modified ") + classDef + " " + name);
            return obj.UID;
        }

        #endregion

        #region Store helpers

        private void Record(string operation)
        {
            // The activity is named after the operation itself and is stamped with the signing-in
            // user's name and a round-trip UTC time.
            IObject activity = session.CreateObject(ActivityClass, operation);
            activity.SetPropertyValue("IMMSActivity", "UserName", session.LoginUser.Name);
            activity.SetPropertyValue("IMMSActivity", "Operation", operation);
            activity.SetPropertyValue("IMMSActivity", "OperationDate", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            session.Commit(activity);
        }

        /// <summary>End 2 of the object's relationships of that definition.</summary>
        private static IEnumerable<IObject> Related(IObject obj, string relDef)
        {
            // The object is end 1 here, and the objects at end 2 are returned.
            return obj.GetEnd1Relationships().GetRels(relDef).GetEnd2s();
        }

        /// <summary>Makes exactly these objects end 2 of the object's relationships of that definition; an unknown one changes nothing.</summary>
        private void SetRelated(IObject obj, string relDef, IEnumerable<string> uids)
        {
            // Every UID is resolved through Find before any removal, so an unknown one throws with
            // the old relationships intact. Distinct keeps a repeated UID from making two
            // relationships.
            List<IObject> ends = uids.Distinct().Select(Find).ToList();
            foreach (var rel in obj.GetEnd1Relationships().GetRels(relDef))
            {
                session.DeleteRelationship(rel);
            }
            foreach (IObject end in ends)
            {
                session.CreateRelationship(relDef, obj, end);
            }
        }

        /// <summary>The object of that UID; one the store lacks is refused.</summary>
        private IObject Find(string uid)
        {
            return session.GetObjectByUID(uid) ?? throw new InvalidOperationException("No object " + uid);
        }

        /// <summary>Makes the object end 2 of one relationship of that definition, from the object of that UID (none for null).</summary>
        private void SetRelatedFrom(IObject obj, string relDef, string end1UID)
        {
            // Every relationship of the definition arriving at the object is removed, so
            // afterwards it has at most one.
            foreach (var rel in obj.GetEnd2Relationships().GetRels(relDef))
            {
                session.DeleteRelationship(rel);
            }
            if (!string.IsNullOrEmpty(end1UID))
            {
                session.CreateRelationship(relDef, session.GetObjectByUID(end1UID), obj);
            }
        }

        private static string Property(IObject obj, string interfaceName, string propertyName)
        {
            // The object must carry the interface and the property, and the value is read as
            // display text.
            return obj.Interfaces[interfaceName].Properties[propertyName].ToDisplayString();
        }

        private static bool IsTrue(IObject obj, string interfaceName, string propertyName)
        {
            // "true", "TRUE" and "True" all count, and any other text, or null, counts as false.
            return string.Equals(Property(obj, interfaceName, propertyName), "True", StringComparison.OrdinalIgnoreCase);
        }

        private IEnumerable<RENVATECMachine> Machines()
        {
            return session.QueryObjects(MachineClass).Select(m => ToMachine(m, null, false));
        }

        private static IEnumerable<RegionInfo> Regions()
        {
            // Cultures whose name RegionInfo rejects with ArgumentException are skipped, and so
            // are regions with no ISO currency code.
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c =>
            {
                try
                {
                    return new RegionInfo(c.Name);
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }).Where(r => r != null && !string.IsNullOrEmpty(r.ISOCurrencySymbol));
        }

        private RENVATECUser ToUser(IObject user)
        {
            return new RENVATECUser
            {
                UID = user.UID,
                Name = user.Name,
                SPFLoginName = user.Name,
                Email = Property(user, "IMMSUser", "Email"),
                IsLocked = IsTrue(user, "ISPFUser", "Locked"),
                IsDomainAccount = IsTrue(user, "ISPFUser", "DomainAccount")
            };
        }

        private static RENVATECRole ToRole(IObject role)
        {
            return new RENVATECRole { UID = role.UID, Name = role.Name, Permissions = Property(role, "IMMSRole", "Permissions") };
        }

        private RENVATECFactory ToFactory(IObject factory, bool withPrograms)
        {
            return new RENVATECFactory
            {
                UID = factory.UID,
                Name = factory.Name,
                Note = Property(factory, "IMMSFactory", "Note"),
                RENVATECFactoryProductionCurrency = Property(factory, "IMMSFactory", "ProductionCurrency"),
                RENVATECMachines = Related(factory, FactoryMachineRel).Select(m => ToMachine(m, factory.UID, withPrograms)).OrderBy(m => m.Name).ToList()
            };
        }

        private static RENVATECSubFactory ToSubFactory(IObject subFactory, string factoryUID)
        {
            return new RENVATECSubFactory { UID = subFactory.UID, Name = subFactory.Name, Note = Property(subFactory, "IMMSSubFactory", "Note"), RENVATECFactoryUID = factoryUID };
        }

        private RENVATECMachine ToMachine(IObject machine, string factoryUID, bool withPrograms)
        {
            string standardTime = Property(machine, "IMMSMachine", "StandardTime");
            return new RENVATECMachine
            {
                UID = machine.UID,
                Name = machine.Name,
                Note = Property(machine, "IMMSMachine", "Note"),
                RENVATECFactoryUID = factoryUID,
                RENVATECSubFactoryUID = machine.GetEnd2Relationships().GetRels(SubFactoryMachineRel).Select(r => r.End1UID).FirstOrDefault(),
                RENVATECMachineCategory = Property(machine, "IMMSMachine", "Category"),
                RENVATECMachineType = Property(machine, "IMMSMachine", "Type"),
                RENVATECMachineStandardTime = string.IsNullOrEmpty(standardTime) ? 0 : double.Parse(standardTime, CultureInfo.InvariantCulture),
                RENVATECMachinePictureFile = Property(machine, "IMMSMachine", "PictureFile"),
                RENVATECMachineDownloadPath = Property(machine, "IMMSMachine", "DownloadPath"),
                RENVATECMachineProgramRels = withPrograms
                    ? Related(machine, MachineProgramRel).Select(p => new RENVATECMachineProgramRel { RENVATECProgram = ToProgram(p) }).ToList()
                    : null
            };
        }

        #endregion
    }
}
