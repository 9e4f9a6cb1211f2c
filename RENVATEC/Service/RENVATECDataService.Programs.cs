/*
 * Keeps machine programs and their versioned files in the SPF store. It reads a factory's programs
 * or one program, records uploads as new vault versions, switches which versions are current,
 * links programs to factories and machines, and copies current files to each machine's download
 * path. Each upload is copied to VaultFolder()/programUID/version/fileName. The relative part is
 * stored as VaultFile, and FileUrl and DownloadProgram both read it back. The IsCurrent flag that
 * SetProgramData maintains decides what CurrentFiles, DownloadProgram and DownloadProgramFiles
 * return. GetFactoryPrograms keeps its last raw query in instance fields that later cached calls
 * share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RENVATEC.Data.Models;
using RENVATECStrings.Properties;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Service
{
    /// <summary>
    /// Programs: their files are RENVATECFile objects (IMMSFile: FileName, Version, VaultFile,
    /// IsCurrent, IsPicture) whose content lies in the vault at VaultFile, served by the file server.
    /// </summary>
    public partial class RENVATECDataService
    {
        /// <summary>
        /// IsPicture lowercases the extension before comparing, so "A.PNG" counts as a picture,
        /// while a name with no extension never does.
        /// </summary>
        private static readonly string[] PictureExtensions = { ".bmp", ".gif", ".jpeg", ".jpg", ".png" };
        /// <summary>
        /// This holds the raw store objects, not converted programs, for the factory in
        /// lastProgramsFactory. A null value means "read again".
        /// </summary>
        private IList<IObject> lastPrograms;
        private string lastProgramsFactory;

        /// <summary>The factory's programs; with isCacheData those of the list read last for it, when there is one.</summary>
        public IList<RENVATECProgram> GetFactoryPrograms(string factoryUID, bool isCacheData)
        {
            // Example: (A, true) reads the store, a second (A, true) reuses that list, and (B,
            // true) or (A, false) reads again and replaces it.
            if (!isCacheData || lastPrograms == null || lastProgramsFactory != factoryUID)
            {
                IObject factory = session.GetObjectByUID(factoryUID);
                // An unknown factory stores null, so the caller gets null rather than an empty
                // list, and the next cached call reads the store again.
                lastPrograms = factory == null ? null : Related(factory, FactoryProgramRel).ToList();
                lastProgramsFactory = factoryUID;
            }
            // The conversion runs on every call, so each caller receives new RENVATECProgram
            // objects even when the store objects are reused.
            return lastPrograms == null ? null : lastPrograms.Select(ToProgram).ToList();
        }

        /// <summary>The program of that UID, or of that name (and version, when given), with its files and picture.</summary>
        public RENVATECProgram GetProgramData(string programUidOrName, string programVersion)
        {
            // The UID lookup comes first. If no object has that UID, the first program in query
            // order with that name is taken, and an empty version accepts any version.
            IObject program = session.GetObjectByUID(programUidOrName) ?? session.QueryObjects(ProgramClass).FirstOrDefault(p =>
                p.Name == programUidOrName && (string.IsNullOrEmpty(programVersion) || Property(p, "IMMSProgram", "Version") == programVersion));
            if (program == null)
            {
                return null;
            }
            RENVATECProgram result = ToProgram(program);
            List<IObject> files = Related(program, ProgramFileRel).ToList();
            // The list holds every version of the non-picture files, old and current, ordered by
            // name and then newest first, for example a.nc v3, a.nc v2, b.nc v1.
            result.RENVATECFiles = files.Where(f => !IsTrue(f, "IMMSFile", "IsPicture")).Select(ToFile)
                .OrderBy(f => f.Name).ThenByDescending(f => f.RENVATECFileVersion).ToList();
            // When no picture is marked current, the picture name and URL stay unset.
            IObject picture = files.FirstOrDefault(f => IsTrue(f, "IMMSFile", "IsPicture") && IsTrue(f, "IMMSFile", "IsCurrent"));
            if (picture != null)
            {
                result.RENVATECProgramPictureFile = Property(picture, "IMMSFile", "FileName");
                result.RENVATECFilePictureURL = FileUrl(picture);
            }
            return result;
        }

        /// <summary>
        /// The uploaded files become the program's current files (an image its picture), each a new
        /// version in the vault, the earlier ones kept as older versions; the restore files become
        /// current again in place of the current ones of their name; the factories become the program's.
        /// The store changes only once every upload is in the vault and every file and factory is found.
        /// </summary>
        public void SetProgramData(string programUID, List<RENVATECFile> programFiles, List<RENVATECFile> restoreFiles, List<RENVATECFactory> factories)
        {
            IObject program = session.GetObjectByUID(programUID);
            List<IObject> files = Related(program, ProgramFileRel).ToList();
            // Restore files and factories are looked up before anything is copied, created or
            // committed.
            List<IObject> restored = (restoreFiles ?? new List<RENVATECFile>()).Select(r => Find(r.UID)).ToList();
            List<IObject> programFactories = factories == null ? null : factories.Select(f => Find(f.UID)).ToList();
            if (programFiles != null && programFiles.Count > 0)
            {
                var uploaded = new List<IObject>();
                foreach (RENVATECFile upload in programFiles)
                {
                    // The new version is the highest Version among the program's files with this
                    // FileName, plus one. Example: a.nc with versions 1 and 2 becomes 3, and a new
                    // name starts at 1.
                    int version = files.Where(f => Property(f, "IMMSFile", "FileName") == upload.Filename)
                        .Select(f => int.Parse(Property(f, "IMMSFile", "Version"), CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max() + 1;
                    // Example: "P1/3/a.nc". The same relative path becomes VaultFile and later
                    // feeds both DownloadProgram's copy and VaultUrl.
                    string vaultFile = programUID + "/" + version + "/" + upload.Filename;
                    string target = Path.Combine(VaultFolder(), vaultFile);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    // The source is UploadPath joined with Filename, and an existing vault file at
                    // the target is overwritten.
                    File.Copy(Path.Combine(upload.UploadPath, upload.Filename), target, true);
                    // New file objects are only created here. They are committed after every copy
                    // has succeeded and the old current files have been unset.
                    IObject file = session.CreateObject("RENVATECFile", upload.Filename);
                    file.SetPropertyValue("IMMSFile", "FileName", upload.Filename);
                    file.SetPropertyValue("IMMSFile", "Version", version.ToString(CultureInfo.InvariantCulture));
                    file.SetPropertyValue("IMMSFile", "VaultFile", vaultFile);
                    file.SetPropertyValue("IMMSFile", "IsPicture", IsPicture(upload.Filename).ToString());
                    file.SetPropertyValue("IMMSFile", "IsCurrent", "True");
                    uploaded.Add(file);
                }
                bool newFiles = programFiles.Any(f => !IsPicture(f.Filename));
                bool newPicture = programFiles.Any(f => IsPicture(f.Filename));
                // Example: uploading only a.png unsets the current picture but leaves the program
                // files current. Uploading b.nc unsets every current non-picture file, whatever
                // its name, so afterwards only the uploaded program files are current.
                foreach (IObject old in files.Where(f => IsTrue(f, "IMMSFile", "IsCurrent") && (IsTrue(f, "IMMSFile", "IsPicture") ? newPicture : newFiles)))
                {
                    SetCurrent(old, false);
                }
                foreach (IObject file in uploaded)
                {
                    // Each new file is committed and then related to the program.
                    session.Commit(file);
                    session.CreateRelationship(ProgramFileRel, program, file);
                }
            }
            // For each restored file, the current files with the same FileName are unset, then the
            // restored file is made current. Only files related to the program when the call began
            // are checked.
            foreach (IObject file in restored)
            {
                string name = Property(file, "IMMSFile", "FileName");
                foreach (IObject current in files.Where(f => Property(f, "IMMSFile", "FileName") == name && IsTrue(f, "IMMSFile", "IsCurrent")))
                {
                    SetCurrent(current, false);
                }
                SetCurrent(file, true);
            }
            // A null factory list leaves the program's factory links untouched, whereas an empty
            // list removes all of them.
            if (factories != null)
            {
                // The program is end 2 of FactoryProgramRel, matching the CreateRelationship call
                // below.
                foreach (var rel in program.GetEnd2Relationships().GetRels(FactoryProgramRel))
                {
                    session.DeleteRelationship(rel);
                }
                foreach (IObject factory in programFactories)
                {
                    session.CreateRelationship(FactoryProgramRel, factory, program);
                }
            }
            Record("Set the files of program " + program.Name);
        }

        /// <summary>Links each program to each machine.</summary>
        public void SetProgramsMachinesRel(List<RENVATECProgram> programs, List<RENVATECMachine> machines)
        {
            // Each pair goes through SetProgramMachineRel, which adds no second link for a pair
            // already linked.
            foreach (RENVATECMachine machine in machines)
            {
                foreach (RENVATECProgram program in programs)
                {
                    SetProgramMachineRel(program.UID, machine.UID, true);
                }
            }
        }

        public void SetProgramMachineRel(string programUID, string machineUID, bool isAddRelationship)
        {
            IObject machine = session.GetObjectByUID(machineUID);
            IObject program = session.GetObjectByUID(programUID);
            // The machine is end 1 of MachineProgramRel; only this program's links to it are kept.
            var rels = machine.GetEnd1Relationships().GetRels(MachineProgramRel).Where(r => r.End2UID == programUID).ToList();
            if (!isAddRelationship)
            {
                // Removing deletes every matching link. Adding creates one only when none exists.
                rels.ForEach(session.DeleteRelationship);
            }
            else if (rels.Count == 0)
            {
                session.CreateRelationship(MachineProgramRel, machine, program);
            }
            // The record is written even when nothing changed.
            Record((isAddRelationship ? "Linked program " : "Unlinked program ") + program.Name + " and machine " + machine.Name);
        }

        /// <summary>The push schedule the options hold.</summary>
        public object GetProgramScheduler()
        {
            string schedule;
            // Returns null when the options have no ProgramScheduler entry.
            return ((Dictionary<string, string>)GetRENVATECOptions()).TryGetValue("ProgramScheduler", out schedule) ? schedule : null;
        }

        /// <summary>Delivers the program's current files to the machine's download path and answers the delivered paths.</summary>
        public IList<string> DownloadProgram(string programUID, string machineUID)
        {
            IObject program = session.GetObjectByUID(programUID);
            IObject machine = session.GetObjectByUID(machineUID);
            string downloadPath = Property(machine, "IMMSMachine", "DownloadPath");
            // This creates the download folder if it is missing; an existing folder is left as it
            // is.
            Directory.CreateDirectory(downloadPath);
            var delivered = new List<string>();
            foreach (IObject file in CurrentFiles(program))
            {
                string target = Path.Combine(downloadPath, Property(file, "IMMSFile", "FileName"));
                // The file is copied from the vault under its VaultFile and written under its
                // plain FileName, overwriting an earlier delivery.
                File.Copy(Path.Combine(VaultFolder(), Property(file, "IMMSFile", "VaultFile")), target, true);
                delivered.Add(target);
            }
            // The paths are joined with ';' so GetProgramTerminatedFiles can split them. Each
            // delivery replaces the previous list.
            program.SetPropertyValue("IMMSProgram", "DeliveredFiles", string.Join(";", delivered));
            session.Commit(program);
            Record("Delivered program " + program.Name + " to machine " + machine.Name);
            return delivered;
        }

        /// <summary>The file server's URLs of the program's current files (not its picture).</summary>
        public IList<string> DownloadProgramFiles(string programUID)
        {
            return CurrentFiles(session.GetObjectByUID(programUID)).Select(FileUrl).ToList();
        }

        /// <summary>Delivers every program (all) or that one to each machine it is linked to that has a download path.</summary>
        public void RunProgramDownloadTask(bool isAllPrograms, string programUID)
        {
            // With isAllPrograms false, only the programUID given is delivered.
            IEnumerable<IObject> programs = isAllPrograms ? session.QueryObjects(ProgramClass) : new[] { session.GetObjectByUID(programUID) };
            foreach (IObject program in programs.ToList())
            {
                // Machines are end 1 of MachineProgramRel. Those with an empty DownloadPath are
                // skipped, so DownloadProgram never creates an empty path.
                foreach (IObject machine in program.GetEnd2Relationships().GetRels(MachineProgramRel).GetEnd1s()
                    .Where(m => !string.IsNullOrEmpty(Property(m, "IMMSMachine", "DownloadPath"))))
                {
                    DownloadProgram(program.UID, machine.UID);
                }
            }
        }

        /// <summary>The files the program's last delivery wrote.</summary>
        public IList<RENVATECFile> GetProgramTerminatedFiles(string programUID)
        {
            string delivered = Property(session.GetObjectByUID(programUID), "IMMSProgram", "DeliveredFiles");
            // A program never delivered gives an empty list. Each entry's Name is the last segment
            // of the delivered path.
            return string.IsNullOrEmpty(delivered) ? new List<RENVATECFile>()
                : delivered.Split(';').Select(p => new RENVATECFile { Name = Path.GetFileName(p), RENVATECFilePath = p }).ToList();
        }

        private RENVATECProgram ToProgram(IObject program)
        {
            return new RENVATECProgram
            {
                UID = program.UID,
                Name = program.Name,
                VersionNumber = Property(program, "IMMSProgram", "Version"),
                Note = Property(program, "IMMSProgram", "Note")
            };
        }

        private string SaveProgram(RENVATECProgram program, string entityState, bool checkOnly)
        {
            // Save is given the Version and Note to write, together with a test that an object's
            // Version equals the program's VersionNumber.
            return Save(ProgramClass, program.UID, program.Name, entityState, checkOnly, Resources.Dao_RoutineNameExist, o =>
            {
                o.SetPropertyValue("IMMSProgram", "Version", program.VersionNumber);
                o.SetPropertyValue("IMMSProgram", "Note", program.Note);
            }, null, null, o => Property(o, "IMMSProgram", "Version") == program.VersionNumber);
        }

        private RENVATECFile ToFile(IObject file)
        {
            return new RENVATECFile
            {
                UID = file.UID,
                Name = Property(file, "IMMSFile", "FileName"),
                RENVATECFileVersion = int.Parse(Property(file, "IMMSFile", "Version"), CultureInfo.InvariantCulture),
                IsCurrent = IsTrue(file, "IMMSFile", "IsCurrent"),
                RENVATECFileURL = FileUrl(file)
            };
        }

        private IEnumerable<IObject> CurrentFiles(IObject program)
        {
            // Only current non-picture files are included, ordered by FileName so that deliveries
            // and URL lists come in a stable order.
            return Related(program, ProgramFileRel).Where(f => IsTrue(f, "IMMSFile", "IsCurrent") && !IsTrue(f, "IMMSFile", "IsPicture"))
                .OrderBy(f => Property(f, "IMMSFile", "FileName"));
        }

        private void SetCurrent(IObject file, bool isCurrent)
        {
            // The flag is stored as the text "True" or "False", which is the form the other
            // IsCurrent writes use. Each change is committed immediately, one commit per file.
            file.SetPropertyValue("IMMSFile", "IsCurrent", isCurrent.ToString());
            session.Commit(file);
        }

        /// <summary>The vault folder (VaultPath; a relative one is under the application's folder).</summary>
        private string VaultFolder()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, parameters.VaultPath);
        }

        private string FileUrl(IObject file)
        {
            return VaultUrl(Property(file, "IMMSFile", "VaultFile"));
        }

        /// <summary>The URL of a file of the vault on the file server: http://FileServerName/FileSiteName/vaultFile.</summary>
        private string VaultUrl(string vaultFile)
        {
            return "http://" + RENVATECApplication.CombineUrl(new[] { parameters.FileServerName, parameters.FileSiteName, vaultFile });
        }

        private static bool IsPicture(string fileName)
        {
            return PictureExtensions.Contains(Path.GetExtension(fileName).ToLowerInvariant());
        }
    }
}
