/*
 * Backs a settings dialog that edits server and site names, a vault path and the display language.
 * The values are kept in a Web.config one folder above the startup folder and in a
 * Settings\ServerSettings.xml copy beside it. The constructor builds the commands, then loads
 * values only when that Web.config exists: from the XML copy if present, otherwise from
 * Web.config's appSettings. Ok writes changed values back into Web.config, refreshes the XML copy
 * and closes the windows. When a QDas or data server value changed, Ok also rewrites web service
 * endpoint addresses in Web.config and in a second Web.config under an SPF folder. Other commands
 * pick a vault folder, empty the Uploads folder and restart the application in another language.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Forms;

using RENVATEC;
using WaiMvvmToolkit.Commands;
using WaiMvvmToolkit.Base;
using WaiMvvmToolkit.Mediator;


namespace Net.DalbeTor.WAI.RENVATECServerSettings
{
    /// <summary>
    /// All state lives in plain string fields that start empty, so a missing file or key leaves a
    /// setting as an empty string, never null, unless a loader assigns null.
    /// </summary>
    public class ServerSettingsViewModel : MvvmViewModelBase
    {
        #region Command properties

        /// <summary>
        /// The five commands are assigned once in InitCommands. Their setters are public, and
        /// Ok_Executed runs CancelCommand through this property, so replacing CancelCommand also
        /// changes what Ok does after a successful save.
        /// </summary>
        public RelayCommand BrowserVaultPathCommand { get; set; }
        public RelayCommand OkCommand { get; set; }
        public RelayCommand CancelCommand { get; set; }
        public RelayCommand DeleteUploadFilesCommand { get; set; }
        public RelayCommand LanguageChangeCommand { get; set; }

        #endregion

        #region Public properties

        // To get / set other setting
        public string ServerName
        {
            get { return _serverName; }
            set
            {
                // Ordinal string comparison, so notifications fire only on a real change; loading
                // a value equal to the current one raises nothing.
                if (_serverName != value)
                {
                    _serverName = value;
                    RaisePropertyChanged(() => ServerName);
                }
            }
        }
        public string SiteName
        {
            get { return _siteName; }
            set
            {
                if (_siteName != value)
                {
                    _siteName = value;
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }
        public string FileServerName
        {
            get { return _fileServerName; }
            set
            {
                if (_fileServerName != value)
                {
                    _fileServerName = value;
                    RaisePropertyChanged(() => FileServerName);
                }
            }
        }
        public string FileSiteName
        {
            get { return _fileSiteName; }
            set
            {
                if (_fileSiteName != value)
                {
                    _fileSiteName = value;
                    RaisePropertyChanged(() => FileSiteName);
                }
            }
        }
        /// <summary>
        /// Set by the folder picker in BrowserVaultPath_Executed, which also opens at this path
        /// when it is not empty.
        /// </summary>
        public string VaultPath
        {
            get { return _vaultPath; }
            set
            {
                if (_vaultPath != value)
                {
                    _vaultPath = value;
                    RaisePropertyChanged(() => VaultPath);
                }
            }
        }
        /// <summary>
        /// A change to this, QDasSiteName or DataServerName makes SaveConfigParameters rewrite
        /// endpoint addresses, unlike the other settings.
        /// </summary>
        public string QDasServerName
        {
            get { return _qdasServerName; }
            set
            {
                if (_qdasServerName != value)
                {
                    _qdasServerName = value;
                    RaisePropertyChanged(() => QDasServerName);
                }
            }
        }
        public string QDasSiteName
        {
            get { return _qdasSiteName; }
            set
            {
                if (_qdasSiteName != value)
                {
                    _qdasSiteName = value;
                    RaisePropertyChanged(() => QDasSiteName);
                }
            }
        }
        public string DataServerName
        {
            get { return _dataServerName; }
            set
            {
                if (_dataServerName != value)
                {
                    _dataServerName = value;
                    RaisePropertyChanged(() => DataServerName);
                }
            }
        }
        /// <summary>
        /// Holds display text rather than a bare path. After loading or deleting, it is the Uploads
        /// folder path, four spaces and the total size in whole megabytes, e.g. C:\App\Uploads
        /// 12MB.
        /// </summary>
        public string UploadFolderInfo
        {
            get { return _uploadFolderInfo; }
            set
            {
                if (_uploadFolderInfo != value)
                {
                    _uploadFolderInfo = value;
                    RaisePropertyChanged(() => UploadFolderInfo);
                }
            }
        }
        /// <summary>
        /// Relative name of the XML copy; XMLFileFullName joins it to the parent of the startup
        /// folder.
        /// </summary>
        public string XMLFileName
        {
            get { return "Settings\\" + _xmlFileName; }
        }
        public string XMLFileFullName
        {
            get 
            {
                // LastIndexOf plus one keeps the text up to and including the last backslash,
                // dropping the startup folder's own name. For example, C:\App\bin gives C:\App\
                // and then C:\App\Settings\ServerSettings.xml. With no backslash, end is 0 and
                // only the relative name is returned.
                int end = System.Windows.Forms.Application.StartupPath.LastIndexOf('\\') + 1;
                return System.Windows.Forms.Application.StartupPath.Substring(0, end) + XMLFileName; 
            }
        }
        /// <summary>
        /// Bound to the language choice; setting it only stores the selection, and
        /// LanguageChange_Executed decides whether to act on it.
        /// </summary>
        public AppLanguage CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    RaisePropertyChanged(() => CurrentLanguage);
                }
            }
        }
        /// <summary>
        /// Read-only property; the constructor swaps the backing collection for a copy of the
        /// application's available languages after the settings load.
        /// </summary>
        public ObservableCollection<AppLanguage> Languages
        {
            get { return _languages; }
        }

        #endregion

        #region Private fields

        // To save the tool setting
        private string _serverName = string.Empty;
        private string _siteName = string.Empty;
        private string _fileServerName = string.Empty;
        private string _fileSiteName = string.Empty;
        private string _vaultPath = string.Empty;
        private string _qdasServerName = string.Empty;
        private string _qdasSiteName = string.Empty;
        private string _dataServerName = string.Empty;
        private string _uploadFolderInfo = string.Empty;

        /// <summary>
        /// Holds a bare name until LoadParamsFromFile combines it with the setup folder.
        /// SaveConfigParameters loads this field directly, so without that step the bare name would
        /// resolve against the process's current directory.
        /// </summary>
        private string _configureFileName = "Web.config";
        private string _xmlFileName = "ServerSettings.xml";

        private AppLanguage _currentLanguage;
        /// <summary>
        /// Replaced in the constructor, so this initial empty collection is only seen before
        /// construction finishes.
        /// </summary>
        private ObservableCollection<AppLanguage> _languages = new ObservableCollection<AppLanguage>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerSettingsViewModel"/> class.
        /// </summary>
        public ServerSettingsViewModel()
            : base(Mediator.Instance)
        {
            // Commands are created before InitParams fills the properties. Load errors in
            // LoadParamsFromFile show a message box, while exceptions from LoadFilesInfo propagate
            // out of the constructor.
            InitCommands();
            InitParams();

            // The language fields are set directly rather than through the properties, so no
            // change notification is raised for them here.
            _languages = new ObservableCollection<AppLanguage>(RENVATECApplication.Current.AvailableLanguages);
            _currentLanguage = RENVATECApplication.Current.CurrentLanguage;
        }

        #endregion

        #region Commands' methods

        private void InitCommands()
        {
            BrowserVaultPathCommand = new RelayCommand(BrowserVaultPath_Executed);
            OkCommand = new RelayCommand(Ok_Executed);
            CancelCommand = new RelayCommand(Cancel_Executed);
            DeleteUploadFilesCommand = new RelayCommand(DeleteUploadFiles_Executed);
            LanguageChangeCommand = new RelayCommand(LanguageChange_Executed);
        }
        private void BrowserVaultPath_Executed()
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                // An existing VaultPath becomes the dialog's starting folder; an empty one roots
                // the tree at My Computer instead. Cancelling the dialog leaves VaultPath
                // unchanged.
                if (!string.IsNullOrEmpty(VaultPath))
                {
                    dlg.SelectedPath = VaultPath;
                }
                else
                {
                    dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                }
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    VaultPath = dlg.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, RENVATECApplication.Current.GetAppResource("Common_Failed"));
            }

        }
        private void Ok_Executed()
        {
            try
            {
                // Saving must finish before the windows close. Any exception, such as a missing
                // Web.config making the load fail, is shown, and the windows stay open for another
                // try.
                SaveConfigParameters();
                CancelCommand.Execute(null);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, RENVATECApplication.Current.GetAppResource("Common_Failed"));
            }
        }
        private void Cancel_Executed()
        {
            // Closes every open window of the WPF application, not only the one bound to this view
            // model.
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                window.Close();
            }
        }
        private void DeleteUploadFiles_Executed()
        {
            try
            {
                string uploadPath = System.Windows.Forms.Application.StartupPath;
                // Rebuilds the Uploads path from the startup folder's parent instead of reusing
                // UploadFolderInfo, which may already carry a size suffix.
                UploadFolderInfo = uploadPath.Substring(0, uploadPath.LastIndexOf('\\') + 1) + "Uploads";
                DirectoryInfo onlineFolderInfo = new DirectoryInfo(this.UploadFolderInfo);
                // Only subfolders are deleted, each recursively; files lying directly in Uploads
                // stay and are counted in the size shown afterwards. A missing Uploads folder
                // throws here, leaving UploadFolderInfo as the bare path and showing the error.
                foreach (DirectoryInfo subDirInfo in onlineFolderInfo.GetDirectories())
                {
                    subDirInfo.Delete(true);
                }

                // Integer division by 1048576 truncates. For example, 1,572,864 bytes shows as
                // 1MB, and anything under one mebibyte shows as 0MB.
                UploadFolderInfo = UploadFolderInfo + "    " + GetDirectoryLength(UploadFolderInfo) / (1024 * 1024) + "MB";

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, RENVATECApplication.Current.GetAppResource("Common_Failed"));
            }

        }
        private void LanguageChange_Executed()
        {
            // No action when nothing is selected or the selection equals the language already
            // running.
            if (CurrentLanguage == null || CurrentLanguage == RENVATECApplication.Current.CurrentLanguage)
            {
                return;
            }

            // Passes the selected language's Key under the name CurrentLanguage to
            // RegAction.SetRegValue with null as the first argument, before shutting down, so the
            // value is stored ahead of the restart.
            RegAction.SetRegValue(null, "CurrentLanguage", CurrentLanguage.Key);
            // WPF shutdown is requested first; WinForms Application.Restart then starts a new
            // instance of the executable with the same command line.
            System.Windows.Application.Current.Shutdown();
            System.Windows.Forms.Application.Restart();
        }

        #endregion

        #region Load and save local settings information to file

        // To load parameters from file
        private void InitParams()
        {
            // Settings load before the upload size is measured, and LoadParamsFromFile also turns
            // _configureFileName into a full path that later saves rely on.
            LoadParamsFromFile();
            LoadFilesInfo();
        }
        private void LoadParamsFromFile()
        {
            try
            {
                // GetDirectoryName of the startup folder yields its parent, e.g. C:\App\bin gives
                // C:\App, so Web.config is looked for one level up, beside the Settings folder.
                string setupFolderName = Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath);
                _configureFileName = Path.Combine(setupFolderName, _configureFileName);
                // Without Web.config nothing is loaded, even if the XML copy exists, and every
                // setting stays an empty string.
                if (!File.Exists(_configureFileName))
                {
                    return;
                }

                // The XML copy takes precedence; Web.config's appSettings are read only when no
                // copy has been written yet.
                if (File.Exists(XMLFileFullName))
                {
                    LoadParamsFromXMLFile();
                }
                else
                {
                    LoadParamsFromConfigureFile();
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, RENVATECApplication.Current.GetAppResource("Common_Failed"));
            }
        }
        /// <summary>
        /// Scans only appSettings elements directly under the root. Each element with a key
        /// attribute matching one of the eight names sets that property, other keys are skipped,
        /// and a repeated key leaves its last value.
        /// </summary>
        private void LoadParamsFromConfigureFile()
        {
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the parser from fetching external resources, such as a
            // referenced DTD, while loading.
            doc.XmlResolver = null;
            doc.Load(_configureFileName);

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name != "appSettings")
                {
                    continue;
                }

                XmlNodeList childList = node.ChildNodes;
                if (childList.Count <= 0)
                {
                    continue;
                }
                foreach (XmlNode varNode in childList)
                {
                    if (!(varNode is XmlElement) || varNode.Attributes["key"] == null)
                    {
                        continue;
                    }

                    string strValue = varNode.Attributes["value"].Value;
                    switch (varNode.Attributes["key"].Value)
                    {
                        case "SiteName":
                            SiteName = strValue;
                            break;
                        case "FileSiteName":
                            FileSiteName = strValue;
                            break;
                        case "ServerName":
                            ServerName = strValue;
                            break;
                        case "FileServerName":
                            FileServerName = strValue;
                            break;
                        case "VaultPath":
                            VaultPath = strValue;
                            break;
                        case "QDasServerName":
                            QDasServerName = strValue;
                            break;
                        case "QDasSiteName":
                            QDasSiteName = strValue;
                            break;
                        case "DataServerName":
                            DataServerName = strValue;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the single Settings element that SaveParamsIntoXMLFile writes. GetAttribute
        /// returns an empty string for a missing attribute, so absent values become empty rather
        /// than null.
        /// </summary>
        private void LoadParamsFromXMLFile()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(XMLFileFullName);

            // SelectSingleNode with a bare name matches only a root element named ServerSettings;
            // any other root leaves every setting unchanged.
            XmlNode node = doc.SelectSingleNode("ServerSettings");
            if (node != null)
            {
                XmlNodeList childList = node.ChildNodes;
                if (childList.Count == 0)
                {
                    return;
                }

                // Only the first child is used; if that is not an element, such as a comment, the
                // method returns with nothing set.
                XmlElement varNode = childList[0] as XmlElement;
                if (varNode == null)
                {
                    return;
                }

                ServerName = varNode.GetAttribute("ServerName");
                SiteName = varNode.GetAttribute("SiteName");
                FileServerName = varNode.GetAttribute("FileServerName");
                FileSiteName = varNode.GetAttribute("FileSiteName");
                VaultPath = varNode.GetAttribute("VaultPath");
                QDasServerName = varNode.GetAttribute("QDasServerName");
                QDasSiteName = varNode.GetAttribute("QDasSiteName");
                DataServerName = varNode.GetAttribute("DataServerName");
            }
        }

        /// <summary>
        /// Reloads Web.config from disk and changes only keys already present in appSettings; a
        /// setting with no key in the file is never added there. It tracks two flags: any changed
        /// value needs the XML copy rewritten, and a changed QDas or data server value also needs
        /// endpoint addresses rewritten.
        /// </summary>
        private void SaveConfigParameters()
        {
            bool bNeedSaveFile = false;
            bool bNeedUpdateServiceLocation = false;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_configureFileName);

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "appSettings")
                {
                    XmlNodeList childList = node.ChildNodes;
                    if (childList.Count <= 0)
                    {
                        continue;
                    }
                    foreach (XmlNode varNode in childList)
                    {
                        if (!(varNode is XmlElement) || varNode.Attributes["key"] == null)
                        {
                            continue;
                        }

                        // The stored value is compared with the property using ordinal equality,
                        // so a change in letter case alone counts as a change and is written.
                        string strValue = varNode.Attributes["value"].Value;
                        switch (varNode.Attributes["key"].Value)
                        {
                            case "ServerName":
                                if (!String.Equals(strValue, ServerName))
                                {
                                    varNode.Attributes["value"].Value = ServerName;
                                    bNeedSaveFile = true;
                                }
                                break;
                            case "FileServerName":
                                if (!String.Equals(strValue, FileServerName))
                                {
                                    varNode.Attributes["value"].Value = FileServerName;
                                    bNeedSaveFile = true;
                                }
                                break;
                            case "SiteName":
                                if (!String.Equals(strValue, SiteName))
                                {
                                    varNode.Attributes["value"].Value = SiteName;
                                    bNeedSaveFile = true;
                                }
                                break;
                            case "FileSiteName":
                                if (!String.Equals(strValue, FileSiteName))
                                {
                                    varNode.Attributes["value"].Value = FileSiteName;
                                    bNeedSaveFile = true;
                                }
                                break;
                            case "VaultPath":
                                if (!String.Equals(strValue, VaultPath))
                                {
                                    varNode.Attributes["value"].Value = VaultPath;
                                    bNeedSaveFile = true;
                                }
                                break;
                            case "QDasServerName":
                                if (!String.Equals(strValue, QDasServerName))
                                {
                                    varNode.Attributes["value"].Value = QDasServerName;
                                    bNeedSaveFile = true;
                                    bNeedUpdateServiceLocation = true;
                                }
                                break;
                            case "QDasSiteName":
                                if (!String.Equals(strValue, QDasSiteName))
                                {
                                    varNode.Attributes["value"].Value = QDasSiteName;
                                    bNeedSaveFile = true;
                                    bNeedUpdateServiceLocation = true;
                                }
                                break;
                            case "DataServerName":
                                if (!String.Equals(strValue, DataServerName))
                                {
                                    varNode.Attributes["value"].Value = DataServerName;
                                    bNeedSaveFile = true;
                                    bNeedUpdateServiceLocation = true;
                                }
                                break;
                        }
                    }
                }
                else if (bNeedUpdateServiceLocation && node.Name == "system.serviceModel")
                {
                    UpdateRENVATECWebServiceAddress(node);
                }
            }

            // Web.config is written back even when no value changed.
            doc.Save(_configureFileName);

            if (bNeedUpdateServiceLocation)
            {
                // Runs only after the main Web.config has been saved; a failure here still
                // propagates to Ok_Executed and keeps the windows open.
                UpdateSPFLSWebServiceAddress();
            }

            // Save parameters into xml file
            if (bNeedSaveFile || !File.Exists(XMLFileFullName))
            {
                // Also runs when the copy is missing, so the first successful Ok creates it, after
                // which it takes precedence when loading.
                SaveParamsIntoXMLFile(XMLFileFullName);
            }
        }
        private void SaveParamsIntoXMLFile(string xmlFile)
        {
            int lastPos = xmlFile.LastIndexOf('\\');
            // The directory part is the text before the last backslash; the Settings folder is
            // created when absent so the first save can write the file.
            string dirName = xmlFile.Substring(0, lastPos);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            XmlDocument doc = new XmlDocument();
            // Writes an XML declaration, a ServerSettings root and one Settings element carrying
            // all eight values as attributes, replacing any earlier file at that path.
            XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(xmlDecl);

            XmlElement root = doc.CreateElement("ServerSettings");
            doc.AppendChild(root);

            XmlElement settings = doc.CreateElement("Settings");
            root.AppendChild(settings);
            settings.SetAttribute("ServerName", ServerName);
            settings.SetAttribute("SiteName", SiteName); 
            settings.SetAttribute("FileServerName", FileServerName);
            settings.SetAttribute("FileSiteName", FileSiteName);
            settings.SetAttribute("VaultPath", VaultPath);
            settings.SetAttribute("QDasServerName", QDasServerName);
            settings.SetAttribute("QDasSiteName", QDasSiteName);
            settings.SetAttribute("DataServerName", DataServerName);

            doc.Save(xmlFile);
        }

        // To get uploaded file information
        private void LoadFilesInfo()
        {
            try
            {
                string uploadPath = System.Windows.Forms.Application.StartupPath;
                // Same Uploads path and size format as DeleteUploadFiles_Executed; a missing
                // folder gives a size of 0MB instead of an error, because GetDirectoryLength
                // checks existence first.
                UploadFolderInfo = uploadPath.Substring(0, uploadPath.LastIndexOf('\\') + 1) + "Uploads";
                UploadFolderInfo = UploadFolderInfo + "    " + GetDirectoryLength(UploadFolderInfo) / (1024 * 1024) + "MB";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Recursively sums the byte length of every file below dirPath. A missing folder counts as
        /// 0, while a folder that cannot be listed throws out to the caller.
        /// </summary>
        private long GetDirectoryLength(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                return 0;

            long len = 0;

            //定义一个DirectoryInfo对象
            DirectoryInfo di = new DirectoryInfo(dirPath);

            //通过GetFiles方法，获取di目录中的所有文件的大小
            foreach (FileInfo fi in di.GetFiles())
            {
                len += fi.Length;
            }

            //获取di中所有的文件夹，并存到一个新的对象数组中，以进行递归
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }
            return len;
        }

        /// <summary>
        /// Rewrites endpoint elements that have name and address attributes inside each client
        /// element. IQdas_Web_ServicePort gets QDasServerName and QDasSiteName, basic and wsHttp
        /// get DataServerName only, and other endpoints are untouched.
        /// </summary>
        private void UpdateRENVATECWebServiceAddress(XmlNode serviceModelElement)
        {
            XmlNodeList childList = serviceModelElement.ChildNodes;
            if (childList.Count == 0)
            {
                return;
            }

            foreach (XmlNode child in childList)
            {
                if (child.Name != "client")
                {
                    continue;
                }

                XmlNodeList endpoints = child.ChildNodes;
                if (endpoints.Count == 0)
                {
                    // An empty client element returns from the whole method, so any later client
                    // elements in the same section are not visited.
                    return;
                }

                string strNewAddress = string.Empty;
                foreach (XmlNode endpoint in endpoints)
                {
                    if (!(endpoint.Name == "endpoint" && endpoint is XmlElement && endpoint.Attributes["name"] != null && endpoint.Attributes["address"] != null))
                    {
                        continue;
                    }

                    switch (endpoint.Attributes["name"].Value)
                    {
                        case "IQdas_Web_ServicePort":
                            strNewAddress = ReplaceUrlWithServerSiteName(endpoint.Attributes["address"].Value, QDasServerName, QDasSiteName);
                            // An empty result means the old address was empty; the address is then
                            // left as it was.
                            if (string.IsNullOrEmpty(strNewAddress))
                            {
                                break;
                            }
                            endpoint.Attributes["address"].Value = strNewAddress;
                            break;

                        case "basic":
                            strNewAddress = ReplaceUrlWithServerSiteName(endpoint.Attributes["address"].Value, DataServerName);
                            if (string.IsNullOrEmpty(strNewAddress))
                            {
                                break;
                            }
                            endpoint.Attributes["address"].Value = strNewAddress;
                            break;

                        case "wsHttp":
                            strNewAddress = ReplaceUrlWithServerSiteName(endpoint.Attributes["address"].Value, DataServerName);
                            if (string.IsNullOrEmpty(strNewAddress))
                            {
                                break;
                            }
                            endpoint.Attributes["address"].Value = strNewAddress;
                            break;
                    }
                }
            }
        }
        private string ReplaceUrlWithServerSiteName(string url, string serverName, string siteName = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            // An empty server name returns the address unchanged, even when siteName is set.
            if (string.IsNullOrEmpty(serverName))
            {
                return url;
            }

            string strServerSiteName = url;
            string strScheme = "http://";
            if (url.ToLower().StartsWith("http"))
            {
                strScheme = url.Substring(0, url.IndexOf("//", StringComparison.Ordinal) + 2);
                strServerSiteName = url.Substring(strScheme.Length);
            }
            strServerSiteName = strServerSiteName.Substring(strServerSiteName.IndexOf("/", StringComparison.Ordinal) + 1);
            if (!string.IsNullOrEmpty(siteName))
            {
                strServerSiteName = strServerSiteName.Substring(strServerSiteName.IndexOf("/", StringComparison.Ordinal) + 1);
            }

            if (string.IsNullOrEmpty(siteName))
            {
                return strScheme + serverName + "/" + strServerSiteName;
            }

            return strScheme + serverName + "/" + siteName + "/" + strServerSiteName;
        }
        /// <summary>
        /// Finds a second Web.config under SPFFiles\Server Files\LicenseServers\SPFLS, below the
        /// setup folder or below a sibling SPF folder when the setup folder name ends with
        /// RENVATEC.Spa, e.g. C:\P\RENVATEC.Spa gives C:\P\SPF. Each system.serviceModel section
        /// there gets the same endpoint rewrite, and the file is saved.
        /// </summary>
        private void UpdateSPFLSWebServiceAddress()
        {
            string setupFolderName = Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath);
            // GetDirectoryName returns null for a root path, which ends the method here.
            if (string.IsNullOrEmpty(setupFolderName))
            {
                return;
            }
            string spfFolderName = setupFolderName;
            //如果是EA平台，SPFLS安装在SPF文件夹下
            if (setupFolderName.EndsWith("RENVATEC.Spa"))
            {
                int lastPos = setupFolderName.LastIndexOf('\\');
                spfFolderName = Path.Combine(setupFolderName.Substring(0, lastPos), "SPF");
            }

            string spflsFolderName = "SPFFiles\\Server Files\\LicenseServers\\SPFLS\\Web.config";

            string spflsConfigurFileName = Path.Combine(spfFolderName, spflsFolderName);
            // A missing file is skipped silently, so saving still succeeds where that folder is
            // not installed.
            if (!File.Exists(spflsConfigurFileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(spflsConfigurFileName);

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "system.serviceModel")
                {
                    UpdateRENVATECWebServiceAddress(node);
                }
            }
            doc.Save(spflsConfigurFileName);
        }
        #endregion

        #region override methods

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public override void Load()
        {
        }

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        public override void UnLoad()
        {
        }
        #endregion
    }

    /// <summary>
    /// Event data with plain public fields: the value being checked, its text, a message and a
    /// Cancel flag.
    /// </summary>
    public class InputBoxValidatingArgs : EventArgs
    {
        public object Data;
        public string Text;
        public string Message;
        public bool Cancel;
    }
}
