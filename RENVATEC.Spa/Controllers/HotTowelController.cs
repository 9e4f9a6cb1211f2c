/*
 * Serves the single-page shell view and saves posted files under ~/Uploads, replying with JSON.
 * Both upload actions choose a folder and file name and pass them to processFile, which copies the
 * stream to disk and reports the saved name and folder, or logs and reports the exception message.
 * If no file is posted, the reply carries a localized error resource.
 */
#region Using Directives
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using RENVATEC.Service;
using RENVATECStrings.Properties;
using RENVATEC.Unity.Attributes;
#endregion

namespace RENVATEC.Spa.Controllers
{
    [IoC(autoWire = IocBehavior.Enable, Lifetime = IocLifetime.Transient)]
    public class HotTowelController : Controller
    {
        #region Members
        private readonly RENVATECLogger logger = new RENVATECLogger();
        #endregion


        #region Methods

        //GET: /HotTowel
        public ActionResult Index()
        {
            // Return the standard Layout view
            return View();
        }

        /// <summary>
        /// path must end with a separator, because name is appended to it directly; CreateDirectory
        /// also makes any missing parent folders.
        /// </summary>
        private JsonResult processFile(HttpPostedFileBase formDataHeader, string path, string name)
        {
            try
            {
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                Stream input = formDataHeader.InputStream;
                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream output = new FileStream(path + name, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] buf = new byte[4096];
                    int bytes;
                    // Read returns 0 only at end of stream, and each pass writes just the bytes
                    // read, e.g. 10000 bytes arrive as 4096, 4096 and 1808.
                    while ((bytes = input.Read(buf, 0, buf.Length)) > 0)
                    {
                        output.Write(buf, 0, bytes);
                    }
                }
                input.Close();
                input.Dispose();

                // Success is sent as text/html; failures are reported only in the body, with
                // Success false.
                return Json(new
                {
                    Success = true,
                    Filename = name,
                    UploadPath = path
                }, "text/html");
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);

                return Json(new
                {
                    Success = false,
                    Error = ex.Message
                },
                JsonRequestBehavior.AllowGet);
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public JsonResult Upload(HttpPostedFileBase Filedata)
        {
            if (Filedata != null)
            {
                try
                {
                    // Each upload gets a new GUID folder, so equal client names never collide;
                    // GetFileName keeps only the last segment of the client's path.
                    string path = Server.MapPath("~/Uploads/" + Guid.NewGuid() + "/");
                    return processFile(Filedata, path, System.IO.Path.GetFileName(Filedata.FileName));
                }
                catch (Exception ex)
                {
                    logger.LogError(ex.Message, ex);

                    return Json(new
                    {
                        Success = false,
                        Error = ex.Message
                    },
                    JsonRequestBehavior.AllowGet);
                }
            }

            // Reached when no file is bound to Filedata; the session culture goes to
            // SetCurrentLanguage before the resource string is read.
            string uiCulture = Session["UICulture"] as string;
            RENVATECApplication.Current.SetCurrentLanguage(uiCulture);
            return Json(new
            {
                Success = false,
                Error = Resources.Controller_FileUploadError
            },
            JsonRequestBehavior.AllowGet);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public JsonResult QDASDFQUpload(HttpPostedFileBase Filename)
        {
            if (Filename != null)
            {
                try
                {
                    // All QDAS files share one folder; the GUID name with a .dfq extension keeps
                    // them apart and drops the client's name.
                    string path = Server.MapPath("~/Uploads/QDAS/");
                    string fileName = Guid.NewGuid() + ".dfq";
                    return processFile(Filename, path, fileName);
                }
                catch (Exception ex)
                {
                    logger.LogError(ex.Message, ex);

                    return Json(new
                    {
                        Success = false,
                        Error = ex.Message
                    },
                    JsonRequestBehavior.AllowGet);
                }
            }

            string uiCulture = Session["UICulture"] as string;
            RENVATECApplication.Current.SetCurrentLanguage(uiCulture);
            return Json(new
            {
                Success = false,
                Error = Resources.Controller_FileUploadError
            },
            JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
