namespace RENVATEC.Service.SPF
{
    #region NAMESPACE USINGS
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Web;
    using RENVATEC.Data;
    using RENVATEC.Data.Models;
    using RENVATEC.Data.SPFHelper;
    using global::SPF.Client;
    using global::SPF.Client.Administration;
    using global::SPF.Client.Schema;
    using global::SPF.Client.Schema.Collection;
    using global::SPF.Client.Schema.Interface;
    using global::SPF.Client.Schema.Model;
    #endregion NAMESPACE USINGS

    #region Part Repository SPF Class
    /// <summary>
    /// Implements the Repository interface for Parts using SPF.
    /// </summary>
    public class PartRepositorySPF
    {
        #region PRIVATE PROPERTIES

        /// <summary>
        /// RENVATEC Service Logger
        /// </summary>
        private readonly RENVATECLogger logger;

        /// <summary>
        /// Used to connect to the CIM DB Server for SPF queries.
        /// </summary>
        private ServerConnect spfServerConnect;

        /// <summary>
        /// Flag indicating if revisions should be copied into the assembly object
        /// </summary>
        private Boolean getRevisions;

        /// <summary>
        /// Dicitonary of all the characteristic results passed in from qdas.
        /// </summary>
        private IDictionary<string, QDASCharacteristic> qdasCharacteristics;

        /// <summary>
        /// Dicitonary of all the part objects from qdas.
        /// </summary>
        private IDictionary<string, QDASPart> qdasPartsDictionary;

        #endregion PRIVATE PROPERTIES

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="PartRepositorySPF"/> class.
        /// </summary>
        /// <param name="spfSession">Open SPF Session.</param>
        public PartRepositorySPF(SPFSession spfSession)
        {
            this.logger = new RENVATECLogger();
            this.spfServerConnect = new ServerConnect(spfSession);
        }

        #endregion CONSTRUCTOR

        #region PUBLIC METHODS

        /// <summary>
        /// Gets all the products from SPF.
        /// </summary>
        /// <returns>RENVATECPart List</returns>
        public IList<RENVATECPart> GetAllProducts()
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECPart> products = new List<RENVATECPart>();

                if (this.spfServerConnect != null)
                {
                    // Connect to the CIM DB Server to query the database.
                    this.spfServerConnect.GetDefaultProducts();
                    // If the server response is null, getProductRoots returns null and this method
                    // returns null rather than the empty list created above.
                    products = this.getProductRoots(this.spfServerConnect.ServerResponse);
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return products;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Gets a specific product from SPF
        /// </summary>
        /// <param name="productID">ID of the product</param>
        /// <param name="revisionsFlag">True or false for wheather or not to pull the revisions for each part.</param>
        /// <returns>RENVATECPart Assembly</returns>
        public RENVATECPart GetProduct(string productID, bool revisionsFlag)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                if (this.spfServerConnect != null)
                {
                    this.spfServerConnect.GetProductAssembly(productID);
                    var assembly = this.spfServerConnect.ServerResponse;
                    // The flag is read and then cleared by buildPart, so it must be set before
                    // getAssembly runs; only the root part will receive full revisions.
                    this.getRevisions = revisionsFlag;

                    var renvatecAssembly = this.getAssembly(assembly);

                    // Write the exit log
                    this.logger.LogExit(methodName);
                    
                    return renvatecAssembly;
                }

                // Write the exit log
                this.logger.LogExit(methodName);
                
                // Returns null only when no server connection exists; a connection with an empty
                // structure yields a blank part instead.
                return null;            
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Get the list of mmspart versions from the qdas list of part ids and get the spf attributes.
        /// </summary>
        /// <param name="qdasParts">Qdas dictionary of parts.</param>
        /// <returns>IList Parts</returns>
        public IList<RENVATECPart> GetQdasParts(IDictionary<string, QDASPart> qdasParts)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECPart> partModel = new List<RENVATECPart>();

                if (qdasParts == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);
                    
                    return partModel;
                }

                this.qdasPartsDictionary = qdasParts;

                List<string> spfProductIds = new List<string>();
                foreach (var qdasPart in this.qdasPartsDictionary)
                {
                    // The QDAS dictionary keys are passed as revision UIDs; findQdasPart later
                    // looks up the same keys by the part UID.
                    spfProductIds.Add(qdasPart.Key);
                }

                // Get all the parts based on product ids.
                var spfPartList = this.GetAllParts(spfProductIds);
                if (spfPartList != null)
                {
                    // Go through each qdas part.
                    foreach (var spfPart in spfPartList)
                    {
                        if (spfPart != null)
                        {
                            // Look for the qdaspart in the dictionary and pull out the QDASPart for it to append to the bottom.
                            var qdasPartId = this.findQdasPart(spfPart.UID);
                            if (qdasPartId != 0)
                            {
                                // Append the qdas results to the end (need this when it comes back.)
                                spfPart.QDASPartId = qdasPartId;
                                partModel.Add(spfPart);
                            }
                        }
                    }
                }

                // When nothing matches, a single placeholder part carrying a localised message is
                // returned, so callers never get an empty list; QDASPartId 1 marks it as a
                // non-zero entry.
                if (partModel.Count == 0)
                {
                    RENVATECPart temp = new RENVATECPart();
                    // Depends on an active HTTP session; outside a request HttpContext.Current is
                    // null and this throws.
                    RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                    temp.Name = RENVATECStrings.Properties.Resources.Client_NoMatchingQdasPartsFound;
                    temp.QDASPartId = 1;
                    partModel.Add(temp);
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return partModel;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Build the products that are at the top of the database.
        /// </summary>
        /// <param name="serverResponse">Parsed Server Response.</param>
        /// <returns>List of Products.</returns>
        private List<RENVATECPart> getProductRoots(XmlDocument serverResponse)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                List<RENVATECPart> partList = null;

                if (serverResponse != null)
                {
                    var productNodes = serverResponse.SelectNodes(".//Product");

                    foreach (XmlNode node in productNodes)
                    {
                        // A Product node without a Name or ID attribute makes GetNamedItem return
                        // null and the .Value access throws; the exception is rethrown after the
                        // exit log.
                        RENVATECPart part = new RENVATECPart { Name = node.Attributes.GetNamedItem("Name").Value, UID = node.Attributes.GetNamedItem("ID").Value };
                        if (partList == null)
                        {
                            partList = new List<RENVATECPart>();
                        }

                        partList.Add(part);
                    }
                }
                else
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);
                    
                    return null;
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return partList;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Convert the return XML from the DB server into an Assembly object.
        /// </summary>
        /// <param name="responseXmlDocument">Server Response Document.</param>
        /// <returns>Part Assembly.</returns>
        private RENVATECPart getAssembly(XmlDocument responseXmlDocument)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                RENVATECPart renvatecPart = new RENVATECPart();

                // Assumes the response holds at least one Container element; if there is none,
                // Item(0) returns null and InstantiateContainer receives null.
                var container = this.spfServerConnect.SPFSession.InstantiateContainer(responseXmlDocument.GetElementsByTagName("Container").Item(0));

                var structure = container.GetStructure();

                // If the structure is empty, a blank RENVATECPart with no UID or children is returned
                // rather than null.
                if (structure != null && structure.Count > 0)
                {
                    renvatecPart = this.convertAssembly(structure[0]);
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return renvatecPart;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Convert the structured object model into an RENVATEC Assembly.
        /// </summary>
        /// <param name="productStruct">Structured Object.</param>
        /// <returns>RENVATEC Part Assembly.</returns>
        private RENVATECPart convertAssembly(StructuredObject productStruct)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                RENVATECPart renvatecPart = this.buildPart(productStruct);

                // Children of type RENVATECFile are skipped. Any child that has its own design-document
                // children is treated as a sub-assembly and converted recursively; all other
                // children become leaf parts.
                if (productStruct.Children.Count > 0)
                {
                    foreach (StructuredObject child in productStruct.Children)
                    {
                        // Don't process file objects.
                        if (!(child.IObject.ClassDefinitionUID == "RENVATECFile"))
                        {
                            if (!this.isAssembly(child))
                            {
                                if (renvatecPart.PartChildren == null)
                                {
                                    renvatecPart.PartChildren = new List<RENVATECPart>();
                                }

                                RENVATECPart singlePart = this.buildPart(child);
                                renvatecPart.PartChildren.Add(singlePart);
                            }
                            else
                            {
                                if (renvatecPart.PartChildren == null)
                                {
                                    renvatecPart.PartChildren = new List<RENVATECPart>();
                                }

                                RENVATECPart childPart = this.convertAssembly(child);
                                renvatecPart.PartChildren.Add(childPart);
                            }
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return renvatecPart;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Build the RENVATEC Part.
        /// </summary>
        /// <param name="pobjStructuredObject">Structured Object Instance.</param>
        /// <returns>RENVATEC Part.</returns>
        private RENVATECPart buildPart(StructuredObject pobjStructuredObject)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                SPFComplexDocument document = new SPFComplexDocument(pobjStructuredObject.IObject);
                RENVATECPart part = new RENVATECPart() { RENVATECProductId = document.ProductID, UID = document.ProductID, Name = pobjStructuredObject.IObject.Name };
                // getRevisions acts as a one-shot flag: only the first part built after GetProduct
                // sets it gets real revisions, because it is cleared immediately below.
                if (this.getRevisions)
                {
                    part.CadRevisions = this.buildRevisions(document.ProductID);
                    // Clearing the flag here means children built later in the same
                    // convertAssembly walk receive placeholder revisions instead of querying the
                    // server again for each part.
                    this.getRevisions = false;
                }
                else
                {
                    // Every part that did not get real revisions still carries one revision
                    // holding one empty inspection plan, so consumers can index [0] without a null
                    // check.
                    part.CadRevisions = this.buildEmptyListCadRevisions(); //// To be used later for parts browser
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return part;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        ///  Build the RENVATEC revisions.
        /// </summary>
        /// <param name="productID">Product ID.</param>
        /// <returns>RENVATEC Revisions.</returns>
        public IList<MMSCADRevision> buildRevisions(string productID)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);
                /// This method returns the same type of inpsection import information that the import service does.
                /// Therefore most of the logic is similar.
                IList<MMSCADRevision> cadRevisions = new List<MMSCADRevision>();

                this.spfServerConnect.GetPartInfoForProductView(productID);

                // Uses the same Container parsing as getAssembly; the ServerResponse is replaced
                // by each spfServerConnect call, so it must be read before getCadFileUrl issues
                // another request.
                StructuredObjectCollection partInfoObjects = this.spfServerConnect.SPFSession.InstantiateContainer(this.spfServerConnect.ServerResponse.GetElementsByTagName("Container").Item(0)).GetStructure();
                
                if (partInfoObjects == null || partInfoObjects.Count == 0)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return cadRevisions;
                }

                string serverURL = string.Empty;
                // If the response has no ViewURL, serverURL stays empty and the CAD file URLs
                // below become just the remote file names.
                if (this.spfServerConnect.ServerResponse.GetElementsByTagName("ViewURL").Count > 0)
                {
                    serverURL = this.spfServerConnect.ServerResponse.GetElementsByTagName("ViewURL").Item(0).InnerText;
                }

                /// The server will return a document object with two tree elements.  One is the CadFileUrl (CAD Asset - VR_Workflow).  
                /// The other is RENVATECPlannerRevision Object and a ColorMap(optional). Some of the lower level plan info is already linked in the reverse direction.
                IObject revisionObject = null;
                foreach (StructuredObject partInfoObject in partInfoObjects)
                {
                    revisionObject = partInfoObject.IObject;

                    // Only SPFDesignDocVersion objects produce a revision; any other top-level
                    // object in the response is ignored.
                    if (revisionObject.ClassDefinitionUID != "SPFDesignDocVersion")
                    {
                        continue;
                    }

                    // Throws if the version object does not expose ISPFDocumentVersion or the
                    // revision lacks IMMSExternalProductRevision; these interfaces are required
                    // here, not checked.
                    ISPFDocumentRevision docRevision = ((ISPFDocumentVersion)revisionObject.Interfaces["ISPFDocumentVersion"]).GetDocumentRevision();

                    MMSCADRevision cadRevision = new MMSCADRevision();
                    cadRevision.RevisionNumber = docRevision.IObject.Interfaces["IMMSExternalProductRevision"].Properties["ProductRevisionRevision"].ToDisplayString();
                    cadRevision.RevisionState = docRevision.SPFRevState;
                    cadRevision.CreationDate = docRevision.IObject.LastUpdatedDate.LocalDate();
                    // getCadFileUrl may overwrite spfServerConnect.ServerResponse with a new
                    // query, so ServerResponse must not be read again in this loop after this
                    // call.
                    cadRevision.CadFileUrl = this.getCadFileUrl(partInfoObject, serverURL, productID, cadRevision.RevisionNumber);
                    cadRevision.InspectionPlans = this.buildInspectionPlan(partInfoObject);
                    cadRevision.UID = docRevision.IObject.UID;
                    cadRevision.QdasDataLoaded = false;
                    cadRevision.QdasCharacteristicIds = string.Empty;

                    // add it to the return list.
                    cadRevisions.Add(cadRevision);
                }

                // before returning, make sure we have an MPI prepped even though we do not have the revision number.
                if (cadRevisions.Count > 0 && cadRevisions[0].InspectionPlans.Count == 0)
                {
                    cadRevisions[0].InspectionPlans = this.buildEmptyListInspectionPlans();
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return cadRevisions;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Get the CAD file URL by viewing the children of the revisionObject.
        /// </summary>
        /// <returns>URL.</returns>
        private string getCadFileUrl(StructuredObject revisionObject, string serverURL, string productID, string revisionNumber)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // Stays null when no myVR view is found either on the CAD file or from the
                // fallback query.
                string cadFileUrl = null;

                if (revisionObject.Children != null && revisionObject.Children.Count > 0)
                {
                    foreach (StructuredObject plansObject in revisionObject.Children)
                    {
                        if (plansObject.IObject.ClassDefinitionUID == "SPFDesignDocVersion")
                        {
                            // loop through all the different children looking for myVR.
                            foreach (StructuredObject assetChild in plansObject.Children)
                            {
                                if (assetChild.IObject.Interfaces.Contains("IMMSCADFile"))
                                {
                                    foreach (StructuredObject myVRViewObject in assetChild.Children)
                                    {
                                        if (myVRViewObject.IObject.ClassDefinitionUID == "MMSmyVRView")
                                        {
                                            string remoteFileName = this.getStringProperty(myVRViewObject, "IMMSmyVRView", "MMSmyVRViewRemoteFileName");
                                            // When several myVR views are present the last one
                                            // wins, because the loop keeps assigning without
                                            // breaking.
                                            cadFileUrl = serverURL + remoteFileName;
                                        }
                                    }
                                }
                            }

                            // If myVR was not found on the CAD file object, query the server for the view data.
                            if (cadFileUrl == null)
                            {
                                this.spfServerConnect.GetmyVRViewData(productID, revisionNumber);

                                if (this.spfServerConnect.ServerResponse != null)
                                {
                                    var plannerRevisionNodes = this.spfServerConnect.ServerResponse.SelectNodes(".//MMSmyVRView");
                                    foreach (XmlNode node in plannerRevisionNodes)
                                    {
                                        var cadNode = node.SelectSingleNode("IMMSmyVRView");
                                        if (cadNode != null && cadNode.Attributes != null)
                                        {
                                            // Assumes each IMMSmyVRView node carries the remote
                                            // file name attribute; if it is absent, GetNamedItem
                                            // returns null and this line throws.
                                            string remoteFileName = cadNode.Attributes.GetNamedItem("MMSmyVRViewRemoteFileName").Value;
                                            cadFileUrl = serverURL + remoteFileName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return cadFileUrl;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Build a list of the inspection plans
        /// </summary>
        /// <param name="inspectionPlans">Server Response of inspection plans.</param>
        /// <returns>List of inspection plans.</returns>
        private IList<RENVATECInspectionPlan> buildInspectionPlan(StructuredObject inspectionPlans)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECInspectionPlan> inspectionPlanList = new List<RENVATECInspectionPlan>();

                if (inspectionPlans.Children != null && inspectionPlans.Children.Count > 0)
                {
                    // Loop through each inspection plan object
                    foreach (StructuredObject plan in inspectionPlans.Children)
                    {
                        // Both classic plans and programs are accepted; getDataType maps them to
                        // CIM and Python respectively, and any other class gives an empty data
                        // type.
                        if (plan.IObject.ClassDefinitionUID == "RENVATECInspectionPlan" || plan.IObject.ClassDefinitionUID == "RENVATECProgram")
                        {
                            RENVATECInspectionPlan renvatecInspectionPlan = new RENVATECInspectionPlan()
                            {
                                Name = plan.IObject.Name,
                                UID = plan.IObject.UID,
                                DataType = this.getDataType(plan.IObject.ClassDefinitionUID),
                                Features = this.buildFeatures(plan)
                            };

                            // The planner revision takes priority over the program version; if
                            // neither exists, Version keeps the model's default.
                            if (this.doesPropertyExist(plan, "IMMSInspectionPlan", "RENVATECPlannerRevision"))
                            {
                                renvatecInspectionPlan.Version = this.getStringProperty(plan, "IMMSInspectionPlan", "RENVATECPlannerRevision");
                            }
                            else if (this.doesPropertyExist(plan, "IMMSProgram", "RENVATECProgramVersion"))
                            {
                                renvatecInspectionPlan.Version = this.getStringProperty(plan, "IMMSProgram", "RENVATECProgramVersion");
                            }

                            inspectionPlanList.Add(renvatecInspectionPlan);
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return inspectionPlanList;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Get the type of the data being passed in.  Needs to be python or CIM.
        /// </summary>
        /// <param name="classDefinition">The Class Definition UID.</param>
        /// <returns>String representation of data type.</returns>
        private string getDataType(string classDefinition)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // An unknown class definition returns an empty string rather than throwing.
                string dataType = string.Empty;

                if (classDefinition == "RENVATECInspectionPlan")
                {
                    dataType = RENVATECPlanDataTypes.CIM.ToString();
                }
                else if (classDefinition == "RENVATECProgram")
                {
                    dataType = RENVATECPlanDataTypes.Python.ToString();
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return dataType;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Convert XML into the model list of features
        /// </summary>
        /// <param name="inspectionPlanObject">Server Response of Features.</param>
        /// <returns>List of Features</returns>
        private IList<RENVATECFeature> buildFeatures(StructuredObject inspectionPlanObject)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECFeature> featureList = new List<RENVATECFeature>();
                if (inspectionPlanObject.Children != null && inspectionPlanObject.Children.Count > 0)
                {
                    foreach (StructuredObject feature in inspectionPlanObject.Children)
                    {
                        if (feature.IObject.ClassDefinitionUID == "RENVATECFeature")
                        {
                            RENVATECFeature renvatecFeature = new RENVATECFeature() 
                            {
                                Name = feature.IObject.Name,
                                UID = feature.IObject.UID,
                                Location = new RENVATEC3DPoint(),
                                Direction = new RENVATEC3DVector(),
                                Dimensions = this.buildDimensions(feature)
                            };

                            if (this.doesPropertyExist(feature, "IMMSFeature", "RENVATECFeatureFeatureType"))
                            {
                                renvatecFeature.FeatureType = this.getStringProperty(feature, "IMMSFeature", "RENVATECFeatureFeatureType").ToUpper();
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_X"))
                            {
                                renvatecFeature.Location.X = this.getDoubleProperty(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_X");
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_Y"))
                            {
                                renvatecFeature.Location.Y = this.getDoubleProperty(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_Y");
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_Z"))
                            {
                                renvatecFeature.Location.Z = this.getDoubleProperty(feature, "IMMSFeaturePoint1", "RENVATECFeaturePoint1_Z");
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_I"))
                            {
                                renvatecFeature.Direction.I = this.getDoubleProperty(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_I");
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_J"))
                            {
                                renvatecFeature.Direction.J = this.getDoubleProperty(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_J");
                            }

                            if (this.doesPropertyExist(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_K"))
                            {
                                renvatecFeature.Direction.K = this.getDoubleProperty(feature, "IMMSFeatureVector1", "RENVATECFeatureVector1_K");
                            }

                            // Go through each dimension to determine the feature status.
                            this.setFeatureStatus(renvatecFeature);

                            featureList.Add(renvatecFeature);
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                // Features and dimensions are sorted by name so the tree order stays stable
                // regardless of the order the server returns.
                return featureList.OrderBy(f => f.Name).ToList();
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Get the overall status of a feature by getting each dimensions qdas status.
        /// 0 = Failure.
        /// 1 = Warning.
        /// Default empty.
        /// </summary>
        /// <param name="feature">Feature.</param>
        private void setFeatureStatus(RENVATECFeature feature)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // Status is written before the null check on feature, so a null feature throws
                // here rather than being skipped.
                feature.Status = string.Empty;

                if (feature != null && feature.Dimensions != null)
                {
                    foreach (RENVATECDimension dimension in feature.Dimensions)
                    {
                        if (dimension.Characteristic != null && dimension.Characteristic.status != null)
                        {
                            // Feature has failures.
                            if (dimension.Characteristic.status.Equals("0"))
                            {
                                feature.Status = "0";
                                break;
                            }

                            // Feature has warnings.
                            if (dimension.Characteristic.status.Equals("1"))
                            {
                                feature.Status = "1";
                            }
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Convert XML to the dimension list.
        /// </summary>
        /// <param name="featureObject">Server Response of Dimensions.</param>
        /// <returns>List of dimensions.</returns>
        private IList<RENVATECDimension> buildDimensions(StructuredObject featureObject)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECDimension> dimensionList = new List<RENVATECDimension>();

                if (featureObject.Children != null && featureObject.Children.Count > 0)
                {
                    string featureName = featureObject.IObject.Name;

                    foreach (StructuredObject child in featureObject.Children)
                    {
                        string dimensionName = string.Empty;
                        string dimensionUID = string.Empty;
                        string dimensionType = string.Empty;

                        // Children that are not RENVATECDimension are ignored. When
                        // IMMSDimension/RENVATECDimensionUID is absent, name, UID and type stay empty
                        // but a dimension is still created.
                        if (child.IObject.ClassDefinitionUID == "RENVATECDimension")
                        {
                            // Check if the dimension has the property of type IMMSDimension.
                            if (this.doesPropertyExist(child, "IMMSDimension", "RENVATECDimensionUID"))
                            {
                                dimensionName = child.IObject.Name;
                                dimensionUID = this.getStringProperty(child, "IMMSDimension", "RENVATECDimensionUID");

                                if (this.doesPropertyExist(child, "IMMSDimension", "RENVATECDimensionDimensionType"))
                                {
                                    dimensionType = this.getStringProperty(child, "IMMSDimension", "RENVATECDimensionDimensionType").ToUpper();
                                }
                            }

                            // Interface checks are tried in order, so an object exposing both
                            // Location and Angle is treated only as a location dimension.
                            if (this.doesInterfaceExist(child, "IMMSDimensionLocation"))
                            {
                                if (this.doesPropertyExist(child, "IMMSDimensionLocation", "RENVATECDimensionLocationAdditionalAxis"))
                                {
                                    string extraAxis = this.getStringProperty(child, "IMMSDimensionLocation", "RENVATECDimensionLocationAdditionalAxis");
                                    if (extraAxis != null)
                                    {
                                        // Each ';'-separated entry is "axis,..." and yields one
                                        // dimension per axis, except "v". For example
                                        // "X,1;flatness,2;v,3" gives Name.X and Name.FL.
                                        string[] additionalAxis = extraAxis.Split(';');
                                        // Split always returns at least one element, so this check
                                        // never skips; an empty property string yields one
                                        // dimension with the suffix "." and an empty axis.
                                        if (additionalAxis.Length != 0)
                                        {
                                            foreach (string additionalAxi in additionalAxis)
                                            {
                                                if (additionalAxi != null)
                                                {
                                                    string axisName = additionalAxi.Split(',')[0];
                                                    if (axisName.ToLower().Equals("flatness"))
                                                    {
                                                        axisName = "FL";
                                                    }
                                                    else if (axisName.ToLower().Equals("roundness"))
                                                    {
                                                        axisName = "RN";
                                                    }
                                                    else if (axisName.ToLower().Equals("straightness"))
                                                    {
                                                        axisName = "ST";
                                                    }
                                                    else if (axisName.ToLower().Equals("v"))
                                                    {
                                                        continue;
                                                    }

                                                    // The name suffix (axis, ".A", ".M") is what
                                                    // findQdasCharacteristic uses as the dimension part
                                                    // of the lookup key.
                                                    RENVATECDimension renvatecDimension = this.createDimension(dimensionName + "." + axisName, dimensionType, dimensionUID, featureName);
                                                    dimensionList.Add(renvatecDimension);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (this.doesInterfaceExist(child, "IMMSDimensionAngle"))
                            {
                                RENVATECDimension renvatecDimension = this.createDimension(dimensionName + ".A", dimensionType, dimensionUID, featureName);
                                dimensionList.Add(renvatecDimension);
                            }
                            else if (this.doesInterfaceExist(child, "IMMSDimensionDistance"))
                            {
                                RENVATECDimension renvatecDimension = this.createDimension(dimensionName + ".M", dimensionType, dimensionUID, featureName);
                                dimensionList.Add(renvatecDimension);
                            }
                            else
                            {
                                RENVATECDimension renvatecDimension = this.createDimension(dimensionName, dimensionType, dimensionUID, featureName);
                                dimensionList.Add(renvatecDimension);
                            }
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return dimensionList.OrderBy(d => d.Name).ToList();
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Create a new dimension without extra complex attributes.
        /// </summary>
        /// <param name="name">Display Name.</param>
        /// <param name="type">Type of Dimension.</param>
        /// <param name="uid">ID.</param>
        /// <param name="featureName">Name of the feature.</param>
        /// <returns>RENVATECDimension.</returns>
        private RENVATECDimension createDimension(string name, string type, string uid, string featureName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                RENVATECDimension renvatecDimension = new RENVATECDimension()
                {
                    Name = name,
                    Type = type,
                    UID = uid,
                    Characteristic = new QDASCharacteristic() { status = string.Empty }
                };

                // Write the exit log
                this.logger.LogExit(methodName);

                return renvatecDimension;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Match the values in the qdas data with the dimensions on the inspection planes.
        /// </summary>
        /// <param name="revision">RENVATEC Revision to procces.</param>
        /// <param name="qdasData">Qdas Response Model.</param>
        /// <returns>Updated set of revisions.</returns>
        public MMSCADRevision matchQdasData(MMSCADRevision revision, IDictionary<string, QDASCharacteristic> qdasData)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // The dictionary is stored on the instance before the null check on revision, so
                // getQdasCharacteristicIds and findQdasCharacteristic later read whatever was
                // passed to the most recent call.
                this.qdasCharacteristics = qdasData; 

                if (revision == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return null;
                }

                // Go through each inspection plan and the features and their dimensions to find the matching field.
                if (revision.InspectionPlans != null)
                {
                    foreach (RENVATECInspectionPlan plan in revision.InspectionPlans)
                    {
                        // Assumes every plan has a non-null Features list and every feature a
                        // non-null Dimensions list; both are always set by the builders and the
                        // empty placeholders in this class.
                        foreach (RENVATECFeature feature in plan.Features)
                        {
                            foreach (RENVATECDimension dimension in feature.Dimensions)
                            {
                                dimension.Characteristic = this.findQdasCharacteristic(dimension.Name, feature.Name);
                            }

                            /// For each feature, determine if it has any qdas failures and attach the color to the features.
                            /// This will be used on the 3D parts browser tree view.  
                            this.setFeatureStatus(feature);
                        }
                    }
                }

                // Attach the qdas keys for all characteristics of the inspection plans so we can find them on part render.
                string characteristicIds = this.getQdasCharacteristicIds();
                revision.QdasCharacteristicIds = characteristicIds;

                // Write the exit log
                this.logger.LogExit(methodName);

                return revision;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Find the qdas characteristic.
        /// </summary>
        /// <param name="dimensionName">Dimension Name.</param>
        /// <param name="featureName">Feature Name.</param>
        /// <returns>Characteristic Type.</returns>
        private QDASCharacteristic findQdasCharacteristic(string dimensionName, string featureName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // If the dictionary of characteristics is not set.
                if (this.qdasCharacteristics == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    // Without QDAS data every dimension receives an empty-status characteristic,
                    // never null.
                    return new QDASCharacteristic() { status = string.Empty };
                }

                QDASCharacteristic characteristic = null;

                // Search by looking for the direct qdas ID
                this.qdasCharacteristics.TryGetValue(dimensionName + "." + featureName, out characteristic);

                // if not found, search by the dimension name.
                if (characteristic == null)
                {
                    characteristic = new QDASCharacteristic() { status = string.Empty };

                    // Query the dictionary based on the dimension.  Note the feature intentially not used at this time.
                    List<string> qdasResult = this.qdasCharacteristics.Keys.Where(key => key.StartsWith(dimensionName)).ToList();

                    // If there is ANY value from the qdas list that is found.
                    if (qdasResult.Count > 0)
                    {
                        // set it to the first one in the list for now.
                        characteristic = this.qdasCharacteristics[qdasResult[0]];
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return characteristic;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Find the qdas part and return its qdas part id.
        /// </summary>
        /// <param name="partName">Part Name.</param>
        /// <returns>ID.</returns>
        private int findQdasPart(string partName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // If the dictionary of Parts is not set.
                if (this.qdasPartsDictionary == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    // Zero means "not found"; GetQdasParts relies on that, so a QDAS part whose
                    // real id is 0 is treated as unmatched.
                    return 0;
                }

                QDASPart qdasPart = null;

                // Search by looking for the direct value of the revision UID.
                this.qdasPartsDictionary.TryGetValue(partName, out qdasPart);
                if (qdasPart == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return 0;
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return qdasPart.id;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Concatenate all the characteristic IDs for console calls to get data for the 
        /// corrisponding characteristic IDs.
        /// </summary>
        /// <returns>Characteristic IDs.</returns>
        private string getQdasCharacteristicIds()
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // Seperate the items by ;
                if (this.qdasCharacteristics == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return string.Empty;
                }

                // Build the keys list.
                string keys = string.Empty;
                foreach (var characteristic in this.qdasCharacteristics)
                {
                    // Every stored characteristic is included, not only the matched ones, and each
                    // id is followed by ';', so a non-empty result always ends with a trailing
                    // ';'.
                    keys += characteristic.Value.charId + ";";
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return keys;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Determine if the WCSO is an assembly or a single part.
        /// </summary>
        /// <param name="partStruct">Part Structure</param>
        /// <returns>True/False if it's an Assembly</returns>
        private bool isAssembly(StructuredObject partStruct)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // A structured object counts as an assembly as soon as any one of its direct
                // children is a design document version, revision or master.
                if (partStruct.Children.Count > 0)
                {
                    foreach (StructuredObject child in partStruct.Children)
                    {
                        if (child.IObject.ClassDefinitionUID == "SPFDesignDocVersion" || child.IObject.ClassDefinitionUID == "SPFDesignDocRevision" || child.IObject.ClassDefinitionUID == "SPFDesignDocMaster")
                        {
                            // Write the exit log
                            this.logger.LogExit(methodName);

                            return true;
                        }
                    }
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return false;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Build a list of blank inspection plans.
        /// </summary>
        /// <returns>List of Inspection Plans</returns>
        private IList<RENVATECInspectionPlan> buildEmptyListInspectionPlans()
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                IList<RENVATECFeature> features = new List<RENVATECFeature>();

                List<RENVATECInspectionPlan> inspections = new List<RENVATECInspectionPlan>();
                RENVATECInspectionPlan emptyPlan = new RENVATECInspectionPlan();
                emptyPlan.Features = features;
                inspections.Add(emptyPlan);

                // Write the exit log
                this.logger.LogExit(methodName);

                return inspections;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Builds an empty list of CAD revisions.  To be used until logic is written to find the right inspection plan.
        /// </summary>
        /// <returns>List of CAD Revisions.</returns>
        private IList<MMSCADRevision> buildEmptyListCadRevisions()
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                MMSCADRevision part = new MMSCADRevision();

                part.InspectionPlans = this.buildEmptyListInspectionPlans();

                List<MMSCADRevision> cadRevisions = new List<MMSCADRevision>();
                cadRevisions.Add(part);

                // Write the exit log
                this.logger.LogExit(methodName);

                return cadRevisions;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        #region !!!! COLORMAPS

        /// <summary>
        /// Checks if the dataObject has the interface of the passed in name.
        /// </summary>
        /// <param name="dataObject">Structured Data Object</param>
        /// <param name="interfaceName">Interface Name</param>
        /// <returns>Bool if it has it or not.</returns>
        private bool doesInterfaceExist(StructuredObject dataObject, string interfaceName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                bool result = false;

                // Determine if the interface exists.
                if (dataObject != null && dataObject.IObject != null && dataObject.IObject.Interfaces != null && dataObject.IObject.Interfaces.Count > 0)
                {
                    result = dataObject.IObject.Interfaces.Contains(interfaceName);
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return result;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Checks if the interface of the passed in name on the dataObject has the property.
        /// </summary>
        /// <param name="dataObject">Structured Data Object</param>
        /// <param name="interfaceName">Interface Name</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Bool if it has it or not.</returns>
        private bool doesPropertyExist(StructuredObject dataObject, string interfaceName, string propertyName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                bool result = false;

                // Determine if the property exists.
                if (dataObject != null && dataObject.IObject != null && dataObject.IObject.Interfaces != null && dataObject.IObject.Interfaces[interfaceName].Properties != null)
                {
                    result = dataObject.IObject.Interfaces[interfaceName].Properties.Contains(propertyName);
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return result;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Gets the string property of a data object.
        /// </summary>
        /// <param name="dataObject">Structured Data Object</param>
        /// <param name="interfaceName">Interface Name</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns>String value</returns>
        private string getStringProperty(StructuredObject dataObject, string interfaceName, string propertyName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                string result = "";

                // An absent property yields an empty string, not null, so the null checks on
                // extraAxis, dates and camera state in callers only trigger when ToDisplayString
                // itself returns null.
                if (dataObject != null && this.doesPropertyExist(dataObject, interfaceName, propertyName))
                {
                    result = dataObject.IObject.Interfaces[interfaceName].Properties[propertyName].ToDisplayString();
                }

                // This return skips the exit log, unlike the other methods, so enter and exit
                // entries do not pair up on the success path.
                return result;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Gets the double property of the data object.
        /// </summary>
        /// <param name="dataObject">Structured Data Object</param>
        /// <param name="interfaceName">Interface Name</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Double Value</returns>
        private double getDoubleProperty(StructuredObject dataObject, string interfaceName, string propertyName)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                double result = 0.0;

                // A missing property yields 0.0, which cannot be told apart from a real zero.
                if (dataObject != null && this.doesPropertyExist(dataObject, interfaceName, propertyName))
                {
                    result = dataObject.IObject.Interfaces[interfaceName].Properties[propertyName].ToDouble();
                }

                // Like getStringProperty, the success path returns without writing the exit log.
                return result;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Gets all the parts for the qdas response.
        /// </summary>
        /// <param name="qdasPartUids">Part uids coming from qdas response.</param>
        /// <returns>All qdas revisions.</returns>
        private IList<RENVATECPart> GetAllParts(List<string> qdasPartUids)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // Include the whole parent chain in the part name.
                IList<RENVATECPart> part = new List<RENVATECPart>();

                if (this.spfServerConnect != null)
                {
                    // Make call for each product
                    XmlNode revisionsNode = this.spfServerConnect.GetPartsInfoWithRevisionUIDs(qdasPartUids);

                    if (revisionsNode == null)
                    {
                        // Write the exit log
                        this.logger.LogExit(methodName);

                        return part;
                    }

                    // Each child node is one revision entry; entries without a Revision child node
                    // are silently skipped.
                    foreach (XmlNode revisionNode in revisionsNode)
                    {
                        if (revisionNode.Attributes != null)
                        {
                            var productsNode = revisionNode.SelectSingleNode("Revision");
                            if (productsNode != null && productsNode.Attributes != null)
                            {
                                var uid = productsNode.Attributes.GetNamedItem("UID").Value;
                                var revisionNumber = productsNode.Attributes.GetNamedItem("Number").Value;

                                string partName = revisionNode.Attributes.GetNamedItem("Name").Value;
                                string qdasPathName = string.Empty;

                                // Follows only the first child node at each level, so the path is
                                // a single chain. For example Products A then B with part P at
                                // revision 3 gives "A > B > P.3".
                                XmlNode currentNode = revisionNode.SelectSingleNode("Product");

                                while (currentNode != null)
                                {
                                    string displayName = currentNode.Attributes.GetNamedItem("Name").InnerText;
                                    if (string.IsNullOrEmpty(qdasPathName))
                                    {
                                        qdasPathName = displayName;
                                    }
                                    else
                                    {
                                        qdasPathName = qdasPathName + " > " + displayName;
                                    }

                                    if (currentNode.ChildNodes.Count > 0)
                                    {
                                        // ChildNodes also includes text or comment nodes; if one
                                        // comes first, reading its Name attribute throws because
                                        // Attributes is null for such nodes.
                                        currentNode = currentNode.ChildNodes[0];
                                    }
                                    else
                                    {
                                        currentNode = null;
                                    }
                                }

                                RENVATECPart partA = new RENVATECPart
                                {
                                    UID = uid,
                                    Name = qdasPathName + " > " + partName + "." + revisionNumber,
                                };

                                part.Add(partA);
                            }
                        }
                    }
                }
                else
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return part;
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                // The result is sorted by the display path so the parts list appears in
                // hierarchical order.
                return part.OrderBy(p => p.Name).ToList();
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }
  
        /// <summary>
        /// Get a color map criteria for a certain ID.
        /// </summary>
        /// <param name="colorMapId">ColorMap ID</param>
        /// <returns>ColorMapCriteria</returns>
        public ColorMapCriteria getColorMapCriteria(string colorMapId)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                if (this.spfServerConnect != null)
                {
                    IObject colorMap = this.spfServerConnect.GetColorMapCriteria(colorMapId);
                    ColorMapCriteria colorMapCriteria = null;

                    if (colorMap != null)
                    {
                        colorMapCriteria = new ColorMapCriteria();
                        // The criteria id is taken from the object's Name, because
                        // setColorMapCriteria stores the generated GUID there.
                        colorMapCriteria.colorMapId = colorMap.Name; // Convert corrected for the way model store it at the moment.
                        colorMapCriteria.colorMapType = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapType"].ToDisplayString();
                        colorMapCriteria.numberCycles = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapNumberCycles"].ToInteger();
                        colorMapCriteria.cyclesPerSecond = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorCyclesPerSecond"].ToInteger();

                        string startDate = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapStartDate"].ToDisplayString();
                        string endDate = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapEndDate"].ToDisplayString();

                        // Convert the dates.
                        if (startDate != null)
                        {
                            // The stored format is "yyyy/MM/dd-HH:mm:ss:fff", read in the
                            // invariant culture; for example "2020/01/02-13:05:00:000" becomes
                            // "2020-01-02 01:05 PM". An empty stored value makes ParseExact throw.
                            var formattedTime = DateTime.ParseExact(startDate, "yyyy/MM/dd-HH:mm:ss:fff", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd hh:mm tt");
                            colorMapCriteria.startDate = formattedTime;
                        }

                        if (endDate != null)
                        {
                            var formattedTime = DateTime.ParseExact(endDate, "yyyy/MM/dd-HH:mm:ss:fff", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd hh:mm tt");
                            colorMapCriteria.endDate = formattedTime;
                        }

                        double parsedDouble;

                        // add color changes.
                        if (double.TryParse(colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapNegativeLowerValue"].ToString(), out parsedDouble))
                        {
                            colorMapCriteria.negativeLowerValue = parsedDouble;
                        }

                        if (double.TryParse(colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapPositiveLowerValue"].ToString(), out parsedDouble))
                        {
                            colorMapCriteria.positiveLowerValue = parsedDouble;
                        }

                        // add steps
                        int parsedInt = 0;
                        // parsedInt is reused between the two fields; TryParse resets it on
                        // failure, so a failed first parse cannot leak into the second field.
                        if (int.TryParse(colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapNegativeStepCount"].ToString(), out parsedInt))
                        {
                            colorMapCriteria.negativeStepCount = parsedInt;
                        }

                        // add steps
                        if (int.TryParse(colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapPositiveStepCount"].ToString(), out parsedInt))
                        {
                            colorMapCriteria.positiveStepCount = parsedInt;
                        }

                        // GetEnd2Relationships
                        // Get Part Revision UID
                        var secondaryLinks = colorMap.GetEnd2Relationships().GetRels("RENVATECPartRevisionColorMap").GetEnd1s().GetEnumerator();
                        // Only the first linked revision that exposes IMMSExternalProductRevision
                        // is used; the part and product ids needed for the deep link are taken
                        // from its document master.
                        while (secondaryLinks.MoveNext())
                        {
                            if (secondaryLinks.Value.Interfaces.Contains("IMMSExternalProductRevision"))
                            {
                                colorMapCriteria.revisionId = secondaryLinks.Value.UID;

                                // need the part uid too for our deep link.
                                ISPFDocumentRevision partRevision = (ISPFDocumentRevision)secondaryLinks.Value.Interfaces["ISPFDocumentRevision"];
                                colorMapCriteria.partId = partRevision.GetDocumentMaster().IObject.UID;
                                colorMapCriteria.productId = partRevision.GetDocumentMaster().IObject.Interfaces["IMMSExternalProduct"].Properties["RENVATECProductProductID"].ToDisplayString();
                                break;
                            }
                        }

                        // We need: Position, Target, and Orientation.  Here the string is encoded (we would have to encode on the client)
                        string webCamState = colorMap.Interfaces["IMMSColorMap"].Properties["RENVATECColorMapWebCamState"].ToDisplayString();

                        // create a dom so we can access the properties.
                        XmlDocument webCameraState = new XmlDocument();
                        // A null resolver stops LoadXml from fetching external DTDs or entities
                        // referenced in the stored string.
                        webCameraState.XmlResolver = null;
                        if (webCamState != null)
                        {
                            // We need the attributes from WebCameraState
                            webCameraState.LoadXml(webCamState);
                            var cameraStateNode = webCameraState.SelectSingleNode(".//WebCameraState");

                            // Just set the values if we find them.
                            if (cameraStateNode != null && cameraStateNode.Attributes != null && cameraStateNode.Attributes.Count > 0)
                            {
                                // Each camera attribute must be present; a missing one makes
                                // GetNamedItem return null and .Value throws, while an unparsable
                                // value simply leaves the default.
                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("pX").Value, out parsedDouble))
                                {
                                    colorMapCriteria.positionX = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("pY").Value, out parsedDouble))
                                {
                                    colorMapCriteria.positionY = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("pZ").Value, out parsedDouble))
                                {
                                    colorMapCriteria.positionZ = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("tX").Value, out parsedDouble))
                                {
                                    colorMapCriteria.targetX = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("tY").Value, out parsedDouble))
                                {
                                    colorMapCriteria.targetY = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("tZ").Value, out parsedDouble))
                                {
                                    colorMapCriteria.targetZ = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("oW").Value, out parsedDouble))
                                {
                                    colorMapCriteria.orientationW = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("oX").Value, out parsedDouble))
                                {
                                    colorMapCriteria.orientationX = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("oY").Value, out parsedDouble))
                                {
                                    colorMapCriteria.orientationY = parsedDouble;
                                }

                                if (double.TryParse(cameraStateNode.Attributes.GetNamedItem("oZ").Value, out parsedDouble))
                                {
                                    colorMapCriteria.orientationZ = parsedDouble;
                                }
                            }
                        }
                    }

                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return colorMapCriteria;
                }
                else
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return null;
                }
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Saves the color map criteria and returns a deep link to it for the browser.
        /// </summary>
        /// <param name="colorMapCriteria">colormap Critiera from deserialized object.</param>
        /// <returns>colormap id for deep link.</returns>
        public string setColorMapCriteria(ColorMapCriteria colorMapCriteria)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                if (colorMapCriteria == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return null;
                }

                // Add a new guid for a deeplink.
                colorMapCriteria.colorMapId = Guid.NewGuid().ToString("N");

                // Create the object
                this.spfServerConnect.SetColorMap(colorMapCriteria);

                // Send back the deep link to the colormap
                string serverUrl = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority);
                string applicationPath = HttpContext.Current.Request.ApplicationPath;

                // A root application path "/" is used as is; a virtual directory such as "/App"
                // becomes "/app/" so that the hash route follows a slash.
                if (applicationPath != null && !applicationPath.Equals("/"))
                {
                    applicationPath = applicationPath.ToLower() + "/";
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return serverUrl + applicationPath + "#/colormap/" + colorMapCriteria.colorMapId;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }
        #endregion

        #region !!!!DASHBOARD

        /// <summary>
        /// Gets the machine hub information from an enumeration of machines on a factory.
        /// </summary>
        /// <param name="factory">RENVATEC Factory.</param>
        /// <returns>RENVATEC Factory.</returns>
        public RENVATECFactory getMachineHubData(RENVATECFactory factory)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try 
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                if (factory == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return factory;
                }

                // Get a list of all powerpad machines in the factory and load the pulser data.
                IList<PulseMachine> powerMachines = this.spfServerConnect.GetHubSensorsForFactory(factory.UID);

                // Loop through all the machines to append the hubs to them.
                foreach (RENVATECMachine machine in factory.RENVATECMachines)
                {
                    machine.HasPulseData = false;

                    // Find the machine by UID.
                    PulseMachine matchedPM = powerMachines.SingleOrDefault(m => m.UID == machine.UID);
                    if (matchedPM != null)
                    {
                        // attach hub data.
                        IList<PulseHub> matchedHubs = matchedPM.PulseHubs;
                        if (matchedHubs != null)
                        {
                            // check if this hub has any sensors
                            if (matchedHubs.Count > 0)
                            {
                                machine.HasPulseData = true;
                            }
                        }

                        // The hub list is assigned even when it is null or empty; HasPulseData is
                        // true only when it holds at least one hub.
                        machine.PulseHubs = matchedHubs;
                    }    
                }

                // Write the exit log
                this.logger.LogExit(methodName);

                return factory;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Sets a machines Hub and sensor data.
        /// </summary>
        /// <param name="machineUID">UID of the machine.</param>
        /// <param name="hubList">List of the hubs and sensors.</param>
        public void setMachineHubData(string machineUID, IList<PulseHub> hubList)
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                // A null list is skipped without any server call; an empty list is still sent to
                // the server.
                if (hubList == null)
                {
                    // Write the exit log
                    this.logger.LogExit(methodName);

                    return;
                }

                // Update the data in the SPF Server.
                this.spfServerConnect.SetMachineHubData(machineUID, hubList);

                // Write the exit log
                this.logger.LogExit(methodName);
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        /// <summary>
        /// Gets all the assigend hubs, useful for create operations (ie: get a single part of a list of parts.)
        /// </summary>
        /// <returns>List of PulseHubs.</returns>
        public IList<PulseHub> GetAllAssignedHubs()
        {
            string methodName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType?.FullName ?? string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                // Write the enter log
                this.logger.LogEnter(methodName);

                var hubs = this.spfServerConnect.GetAllAssignedHubs();
                
                // Write the exit log
                this.logger.LogExit(methodName);
                return hubs;
            }
            catch (Exception)
            {
                // Write the exit log
                this.logger.LogExit(methodName);

                throw;
            }
        }

        #endregion

        #endregion PRIVATE METHODS

    }

    #endregion Part Repository SPF Class
}
