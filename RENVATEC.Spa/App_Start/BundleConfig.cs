/*
 * Builds the client bundles at startup: one script bundle at ~/scripts/vendor and one style bundle
 * at ~/Content/css. RegisterBundles first replaces the collection's ignore list with the two
 * patterns from AddDefaultIgnorePatterns, then adds both bundles. The script bundle gets
 * NonOrderingBundleOrderer, so its files are served in exactly the order they are included, which
 * matters because later libraries build on earlier ones. The style bundle keeps the framework's
 * default orderer.
 */
using System.Web;
using System.Web.Optimization;

namespace RENVATEC.Spa.App_Start
{
    /// <summary>
    /// Holds only static members; HotTowelConfig.PreStart calls RegisterBundles with the global
    /// bundle table.
    /// </summary>
    public class BundleConfig
    {
        // For more information visit http://go.microsoft.com/fwlink/?LinkId=254726 
        public static void RegisterBundles(BundleCollection i_Bundles)
        {
            // Clearing removes the framework's default ignore patterns, which can skip .min.js and
            // .min.css files when optimizations are off; many includes below exist only as .min
            // files and would otherwise be missing from debug pages.
            i_Bundles.IgnoreList.Clear();
            // Re-adds only the editor helper patterns, so those files stay out while every listed
            // .min file is kept.
            AddDefaultIgnorePatterns(i_Bundles.IgnoreList);

            // A ScriptBundle concatenates the listed files and minifies them when bundle
            // optimizations are enabled; pages render it through this virtual path.
            var buildVendorScripts = new ScriptBundle("~/scripts/vendor");

            // Include order is load order: jQuery before jQuery UI and its plugins, Knockout
            // before its validation plugin, Q before Breeze and Breeze before its save queuing
            // add-on, three.js before its OBJ loader and orbit controls. The {version} token lets
            // the sammy include match whichever versioned file is on disk, and an Include with
            // several paths adds them in argument order.
            buildVendorScripts.Include(
                        "~/scripts/JQuery/jquery-2.1.0.min.js")
                          .Include("~/scripts/JQuery/jquery-ui.min.js")
                          .Include("~/scripts/JQuery/jquery.slimscroll.min.js")
                          .Include("~/scripts/JQuery/jquery.placeholder.js")
                          .Include("~/scripts/JQueryAddOn/jquery-ui-timepicker-addon-hexagon-modified.js")
                          .Include("~/scripts/Durandal/knockout-2.2.1.js")
                          .Include("~/scripts/Durandal/knockout.validation.min.js")
                          .Include("~/scripts/sammy-{version}.js")
                          .Include("~/scripts/toastr.js")
                          .Include("~/scripts/Q.js")
                          .Include("~/scripts/breeze.min.js")
                          .Include("~/scripts/breeze.savequeuing.js")
                          .Include("~/scripts/bootstrap.js")
                          .Include("~/scripts/bootstrap-select.js")
                          .Include("~/scripts/moment.js")
                          .Include("~/scripts/bootstrap-datetimepicker.js")
                          .Include("~/scripts/uploadifive/jquery.uploadifive.js")
                          .Include("~/scripts/AcidJs.Lokalizr.js")
                          .Include("~/scripts/html5.js")
                          .Include("~/scripts/respond.min.js")
                          .Include("~/scripts/d3.v3.min.js")
                          .Include("~/scripts/toggles.min.js")
                          .Include("~/scripts/JQuery/jquery.dataTables.js")
                          .Include("~/scripts/JQuery/jquery.table.js")
                          .Include("~/scripts/kendo.all.min.js")
                          .Include("~/Scripts/bootstrap-table/bootstrap-table.min.js")
                          .Include("~/Scripts/bootstrap-table/bootstrap-table-locale-all.min.js")
                          .Include("~/scripts/CADView/threeJS/three.js")
                          .Include("~/scripts/CADView/threeJS/ObjLoader.js")
                          .Include("~/scripts/CADView/threeJS/OrbitControls.js")
                          .Include("~/scripts/CADView/axisDisplay.js")
                          .Include("~/scripts/CADView/cadInfo.js")
                          .Include("~/scripts/CADView/cadFeatureInfo.js")
                          .Include("~/scripts/CADView/cadView.js")
                          .Include("~/scripts/CADView/threeJSWrapper.js")
                          .Include("~/scripts/CADView/featureMarker.js")
                          .Include("~/scripts/CADView/featureMarkerInfo.js")
                          .Include("~/scripts/CADView/featureInfo.js")
                          .Include("~/scripts/CADView/webCAD.js")
                          .Include("~/scripts/CADView/webCamera.js")
                          .Include("~/scripts/CADView/webCameraState.js")
                          .Include("~/scripts/CADView/webGLManager.js")
                          .Include("~/scripts/CADView/webGraphics.js")
                          .Include("~/scripts/CADView/webImage.js")
                          .Include("~/scripts/CADView/cadScreenshot.js")
                          .Include("~/scripts/CADView/webInput.js") 
                          .Include("~/scripts/CADView/vod/vod.js")
                          .Include("~/scripts/CADView/vod/vodFrame.js")
                          .Include("~/scripts/CADView/vod/vodFrameMetaData.js")
                          .Include("~/scripts/CADView/vod/vodManager.js")
                          .Include("~/scripts/CADView/vod/vodMetaData.js")
                          .Include("~/scripts/FileSaver/Blob/Blob.js")
                          .Include("~/scripts/FileSaver/canvas-toBlob/canvas-toBlob.js")
                          .Include("~/scripts/FileSaver/FileSaver.js")
                          .Include("~/scripts/JSZip/JSZip.js")
                          .Include("~/scripts/JSZip/JSZip-Utils.js")
                          .Include("~/scripts/lightbox.js")
                          .Include("~/scripts/jspdf.min.js")
                          .Include("~/scripts/jspdf.plugin.autotable.min.js")
                          .Include("~/scripts/highcharts/highcharts.js", "~/scripts/highcharts/highcharts-more.js")
                          .Include("~/scripts/highcharts/exporting.js", "~/scripts/highcharts/offline-exporting.js", "~/scripts/highcharts/canvas-tools.js");
            // The default orderer may move files it recognizes, such as jQuery, ahead of the rest;
            // returning the list unchanged keeps the load order written above.
            buildVendorScripts.Orderer = new NonOrderingBundleOrderer();
            i_Bundles.Add(buildVendorScripts);


            // This bundle keeps the default orderer, so any file matching its built-in ordering
            // rules may be moved ahead; the others keep their include order, which sets the CSS
            // cascade.
            i_Bundles.Add(new StyleBundle("~/Content/css")
                          .Include("~/Content/ie10mobile.css")
                          .Include("~/Content/bootstrap-responsive.css")
                          .Include("~/Content/bootstrap-select.css")
                          .Include("~/Content/durandal.css")
                          .Include("~/Content/toastr.css")
                          .Include("~/Content/datetimepicker.css")
                          .Include("~/Content/font-awesome.css")
                          .Include("~/Content/toggles.css")
                          .Include("~/Content/jquery-1.11/css/jquery-ui.css")
                          .Include("~/Content/jquery-1.11/css/jquery-ui.structure.css")
                          .Include("~/Content/jquery-1.11/css/jquery-ui.theme.css")
                          .Include("~/Content/JQueryAddOn/jquery-ui-timepicker-addon.css")
                          .Include("~/Content/uploadifive.css")
                          .Include("~/Content/kendo.common.min.css")
                          .Include("~/Content/kendo.default.min.css")
                          .Include("~/Content/kendo.dataviz.min.css")
                          .Include("~/Content/kendo.dataviz.default.min.css")
                          .Include("~/Content/lightbox.css")
                          .Include("~/Content/renvatecIcons.css")
                          .Include("~/Scripts/bootstrap-table/bootstrap-table.min.css")
                    );
        }

        /// <summary>
        /// Rejects a null list with ArgumentNullException before adding anything; otherwise appends
        /// two wildcard patterns and leaves entries already in the list.
        /// </summary>
        public static void AddDefaultIgnorePatterns(IgnoreList i_IgnoreList)
        {
            if (i_IgnoreList == null)
            {
                throw new System.ArgumentNullException("i_IgnoreList");
            }
            // Patterns match on the file name, e.g. a file named jquery-2.1.0-vsdoc.js matches the
            // second pattern because its name ends in -vsdoc.js.
            i_IgnoreList.Ignore("*.intellisense.js");
            i_IgnoreList.Ignore("*-vsdoc.js");
        }
    }

    /// <summary>
    /// Keeps bundle files in the order in which they were included in the bundle.
    /// </summary>
    internal class NonOrderingBundleOrderer : IBundleOrderer
    {
        /// <summary>
        /// Returns the sequence it was given, so files keep their Include order; an empty sequence
        /// stays empty and the context is never read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.IO.FileInfo> OrderFiles(BundleContext context, System.Collections.Generic.IEnumerable<System.IO.FileInfo> files)
        {
            return files;
        }
    }
}
