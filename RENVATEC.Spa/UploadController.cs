/*
 * Accepts a multipart upload and saves its parts under ~/Uploads. It then moves each file into a
 * new GUID-named subfolder and returns that folder's relative path. The body is a single-quoted
 * JSON-like text/html string. Failures after the media-type check produce 400 Bad Request.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

public class UploadController : ApiController
{

    public HttpResponseMessage PostFile()
    {

        // Check if the request contains multipart/form-data.
        

        if (!Request.Content.IsMimeMultipartContent())
        {
            // This check is outside the try, so a non-multipart request gets 415 and no folder is
            // created.
            throw new HttpResponseException(HttpStatusCode.UnsupportedMediaType);
        }

        // Directory path for this file
        string rel_filePath = "/Uploads/" + Guid.NewGuid().ToString() + "/";
        string filePath = HttpContext.Current.Server.MapPath("~" + rel_filePath);

        try
        {
            string root = HttpContext.Current.Server.MapPath("~/Uploads");
            // The provider first writes every file part directly into ~/Uploads under names it
            // generates itself.
            var provider = new MultipartFormDataStreamProvider(root);
            Directory.CreateDirectory(filePath);
            

            // Wait blocks until all parts are saved and moved. A fault thrown inside the
            // continuation surfaces as an AggregateException, which the catch below turns into
            // 400.
            Request.Content.ReadAsMultipartAsync(provider)
             .ContinueWith(t =>
             {
                 if (t.IsFaulted || t.IsCanceled)
                     throw new HttpResponseException(HttpStatusCode.InternalServerError);

                 // ToList forces the lazy Select to run; without it no file would be moved.
                 var fileInfo = provider.FileData.Select(i =>
                 {
                     var info = new FileInfo(i.LocalFileName);

                     try
                     {
                         // If a file with the same name already exists, the move is skipped. An
                         // IOException during the move is ignored, so that file stays in
                         // ~/Uploads.
                         if (!File.Exists(filePath +info.Name))
                         {
                             info.MoveTo(filePath + info.Name);
                         }

                     }
                     catch (IOException e)
                     {

                     }
                     

                     return "File uploaded as " + filePath;
                 }).ToList();


             }).Wait();


            // Uses single quotes, so strict JSON parsers will reject the body. The client receives
            // "/Uploads/<guid>/" as FilePath.
            string ret = "{'Success': true, 'FilePath': '" + rel_filePath + "'}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(ret, System.Text.Encoding.UTF8, "text/html") };
        }
        catch (System.Exception e)
        {
            return Request.CreateResponse(HttpStatusCode.BadRequest, new MediaTypeHeaderValue("text/html"));
        }
        
    }
}
